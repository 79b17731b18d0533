using System;

namespace Zallarex.iPhoneBE.Data
{
	/// <summary>
	/// Thrown when a file cannot be restored from a backup to the chosen folder.
	/// </summary>
	public class RestorationException : ApplicationException
	{
		public RestorationException(string message) : base(message) { }

		public RestorationException(string message, Exception innerException) : base(message, innerException) { }
	}
}
