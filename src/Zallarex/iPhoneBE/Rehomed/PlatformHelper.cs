using System;

namespace Zallarex.iPhoneBE.Rehomed
{
	public static class PlatformHelper
	{
		public static bool IsUnix()
		{
			return
				Environment.OSVersion.Platform == PlatformID.Unix ||
				Environment.OSVersion.Platform == PlatformID.MacOSX ||
				(int)Environment.OSVersion.Platform == 128;
		}
	}
}
