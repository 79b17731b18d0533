/*
 * Marks an encrypted property list; catching InvalidPListException also catches it.
 */
namespace Zallarex.iPhoneBE.Data
{
	public class EncryptedPListException : InvalidPListException
	{
		public EncryptedPListException(string message) : base(message) { }
	}
}
