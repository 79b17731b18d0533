using System;

namespace Zallarex.iPhoneBE.Data
{
	/// <summary>
	/// Thrown when data cannot be read as a property list.
	/// </summary>
	public class InvalidPListException : ApplicationException
	{
		public InvalidPListException(string message) : base(message) { }

		public InvalidPListException(string message, Exception innerException) : base(message, innerException) { }
	}
}
