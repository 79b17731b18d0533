namespace Zallarex.iPhoneBE.Helpers
{
	public static class LanguageSettingsHelper
	{
		public static class LanguageBundle
		{
			/// <summary>
			/// Texts of the main window's summary. Each count format has eight characters before
			/// the linked part and three after it, since the summary links characters 8 to
			/// Length - 3.
			/// </summary>
			public static class Main
			{
				public const string SummaryLastSuccessfulYes = "Complete";
				public const string SummaryLastSuccessfulNo = "Incomplete";
				public const string Extraction = ", ";
				public const string SummaryLastSuccessfulYesEncrypted = "encrypted";
				public const string SummaryLastSuccessfulYesEncryptedNot = "unencrypted";

				public const string SummaryContentVoicemails = "Extract {0} voicemails...";
				public const string SummaryContentVoicemailsNone = "None found";
				public const string SummaryContentVoiceMemos = "Extract {0} voice memos...";
				public const string SummaryContentVoiceMemosNone = "None found";
				public const string SummaryContentPhotos = "Extract {0} photos...";
				public const string SummaryContentPhotosNone = "None found";
				public const string SummaryContentVideos = "Extract {0} videos...";
				public const string SummaryContentVideosNone = "None found";
				public const string SummaryContentSMS = "Extract {0} texts...";
				public const string SummaryContentSMSNone = "None found";
				public const string SummaryContentContacts = "Extract {0} contacts...";
				public const string SummaryContentContactsNone = "None found";
				public const string SummaryContentCallHistory = "Extract {0} calls...";
				public const string SummaryContentCallHistoryNone = "None found";
				public const string SummaryContentCalendar = "Extract {0} events...";
				public const string SummaryContentCalendarNone = "None found";
				public const string SummaryContentNotes = "Extract {0} notes...";
				public const string SummaryContentNotesNone = "None found";
				public const string SummaryContentLocations = "Extract {0} locations...";
				public const string SummaryContentLocationsNone = "None found";

				public const string SummaryInformationFileNotFoundException = "The SQLite library (";
				public const string SummaryInformationFileNotFoundException2 = ") could not be found, so the texts, contacts, calls, calendar, notes and locations in this backup cannot be counted.";
				public const string SummaryInformationBadImageFormatException = "The SQLite library (";
				public const string SummaryInformationBadImageFormatException2 = ") was found but could not be loaded; it may be built for another processor type.";
			}
		}
	}
}
