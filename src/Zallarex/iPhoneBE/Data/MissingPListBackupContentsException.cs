/*
 * Raised when a backup entry's data file is missing.
 */
namespace Zallarex.iPhoneBE.Data
{
    public class MissingPListBackupContentsException : InvalidPListException
    {
        public MissingPListBackupContentsException(string message) : base(message) { }
    }
}
