namespace Zallarex.iPhoneBE.Data.Crypt
{
	public static class VerifyiPhoneBackupPassword
	{
	}
}
