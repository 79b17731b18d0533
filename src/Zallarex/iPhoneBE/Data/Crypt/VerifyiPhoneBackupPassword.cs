using System;
using System.Security.Cryptography;

namespace Zallarex.iPhoneBE.Data.Crypt
{
	public static class VerifyiPhoneBackupPassword
	{
		/// <summary>
		/// True when the password opens the backup's key bag: PBKDF2-SHA1 of the password with the
		/// bag's salt and iteration count gives a key that unwraps (RFC 3394) the class key's WPKY
		/// with a sound integrity check.
		/// </summary>
		public static bool Verify(BackupCatalogue catalogue, string password)
		{
			if (catalogue.Wpky == null || catalogue.Salt == null)
				return false;

			byte[] key;
			using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, catalogue.Salt, catalogue.IterationCount))
				key = pbkdf2.GetBytes(32);

			int n = catalogue.Wpky.Length / 8 - 1;
			byte[] block = new byte[16];
			byte[] r = new byte[n * 8];
			Array.Copy(catalogue.Wpky, 0, block, 0, 8);
			Array.Copy(catalogue.Wpky, 8, r, 0, n * 8);

			using (Aes aes = Aes.Create())
			{
				aes.Mode = CipherMode.ECB;
				aes.Padding = PaddingMode.None;
				aes.Key = key;
				using (ICryptoTransform decryptor = aes.CreateDecryptor())
				{
					for (int j = 5; j >= 0; j--)
					{
						for (int i = n; i >= 1; i--)
						{
							// A ^= t (as a big-endian 64-bit number), then A | R[i] is decrypted.
							long t = (long)n * j + i;
							for (int b = 0; b < 8; b++)
								block[7 - b] ^= (byte)(t >> (8 * b));
							Array.Copy(r, (i - 1) * 8, block, 8, 8);
							block = decryptor.TransformFinalBlock(block, 0, 16);
							Array.Copy(block, 8, r, (i - 1) * 8, 8);
						}
					}
				}
			}

			for (int b = 0; b < 8; b++)
			{
				if (block[b] != 0xA6)
					return false;
			}
			return true;
		}
	}
}
