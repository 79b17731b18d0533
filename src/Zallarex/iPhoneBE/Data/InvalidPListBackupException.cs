using System;

namespace Zallarex.iPhoneBE.Data
{
	/// <summary>
	/// Thrown by BackupFile when a backup entry does not hold what a backup file needs.
	/// </summary>
	public class InvalidPListBackupException : ApplicationException
	{
		public InvalidPListBackupException(string message) : base(message) { }
	}
}
