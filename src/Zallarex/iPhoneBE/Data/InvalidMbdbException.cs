using System;

namespace Zallarex.iPhoneBE.Data
{
	/// <summary>
	/// Thrown when a backup folder's Manifest.mbdb is missing or cannot be read.
	/// </summary>
	public class InvalidMbdbException : ApplicationException
	{
		public InvalidMbdbException(string message) : base(message) { }
	}
}
