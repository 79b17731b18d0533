namespace Zallarex.iPhoneBE.Helpers
{
	public static class LanguageSettingsHelper
	{
	}
}
