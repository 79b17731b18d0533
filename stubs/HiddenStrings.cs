// Stand-in for the sealed string store that the program's texts are kept in.
// The store itself is not part of this project and its contents cannot be had, so this stand-in
// returns no real text: a numbered string comes back as the placeholder "hidden-<id>", and a sealed
// token comes back unchanged, still sealed. The four names the callers use all lead here.
using System;

namespace fXd5Kh80G2MWN7xp2C
{
	public static class eHyvMNvdMsUZA7pnfS
	{
		public static string FXeYcXjvGd(int id)
		{
			return "hidden-" + id;
		}

		public static string FXeYcXjvGd(string token)
		{
			return token;
		}
	}
}

namespace Zallarex.iPhoneBE
{
	public static class StringTable
	{
		public static string Get(int id)
		{
			return fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(id);
		}
	}

	public static class StringEncryption
	{
		public static class StringDecoder
		{
			public static string Decode(int id)
			{
				return fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(id);
			}
		}
	}
}

namespace Zallarex.iPhoneBE.Strings
{
	public static class StringStore
	{
		public static string Get(int id)
		{
			return fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(id);
		}
	}
}
