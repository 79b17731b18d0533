/*
 * Tests the exports that BackupCatalogue runs on a backup that Backups.Build writes into a
 * temporary folder, and the ones SqliteSerialisationHelper runs on a single database file. Each
 * test makes a TestFolder, runs one export into it, reads the output back and compares it with the
 * fixed arrays in Backups. Cells splits quoted CSV rows and Csv formats dates the way the CSV
 * exports are expected to. Limits come from Program's static fields, read by reflection.
 * AppleSqliteHelper.ParseDate and StringHelper.Escape are also checked directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using BackupBuilder;
using PelroBex.Util;
using Xunit;
using Zallarex.iPhoneBE.Data;
using Zallarex.iPhoneBE.SQL;

namespace iPhoneBackupExtractor.Tests
{
	/// <summary>Exports from a backup (jobs 7-12) and from a database file (job 15), and the rules they rest on.</summary>
	public class SqlExportTests
	{
		/// <summary>Program's members (Program is internal to the program).</summary>
		static object ProgramField(string name)
		{
			// GetType with throwOnError true makes a renamed Program fail the test with an
			// exception instead of a null. GetValue(null) reads a static field, and a name that
			// isn't a public static field fails with a NullReferenceException.
			return typeof(BackupCatalogue).Assembly.GetType("iPhoneBackupExtractor.Program", true).GetField(name).GetValue(null);
		}

		/// <summary>The limits FormMain passes: none when registered, else the preview counts.</summary>
		static int Limit { get { return (bool)ProgramField("IsRegistered") ? 0 : (int)ProgramField("PreviewCount"); } }
		/// <summary>
		/// A value of 0 means no limit, as DatabaseFileExportKeepsAllOrFirstN shows.
		/// </summary>
		static int LocationLimit { get { return (bool)ProgramField("IsRegistered") ? 0 : (int)ProgramField("MinimumCount"); } }

		static string[] Cells(string line)
		{
			// Only double-quoted fields match, so an unquoted header gives no cells. A doubled
			// quote inside a field is kept and then turned into one quote. For example, "Me","say
			// ""hi""" gives Me and say "hi".
			return Regex.Matches(line, "\"((?:[^\"]|\"\")*)\"").Cast<Match>().Select(m => m.Groups[1].Value.Replace("\"\"", "\"")).ToArray();
		}

		static string Csv(DateTime d)
		{
			// Uses the current culture's long date and short time, so seconds are not part of the
			// compared value.
			return d.ToLongDateString() + " " + d.ToShortTimeString();
		}

		// Job 7: the texts CSV has its header line, then one row a text, the owner's side shown as "Me".
		[Fact]
		public void TextsCsvHasHeaderAndOwnerAsMe()
		{
			using (var t = new TestFolder())
			{
				string csv = t.Sub("texts.csv");
				new BackupCatalogue(Backups.Build(t.Path)).DumpSmsToCsv(csv, Limit);
				string[] lines = File.ReadAllLines(csv);
				Assert.Equal("From,To,Date,Message", lines[0]);
				// One line for the header plus one per text. This holds only while no text
				// contains a line break, because ReadAllLines would split it.
				Assert.Equal(Backups.SmsCount + 1, lines.Length);
				for (int i = 0; i < Backups.SmsCount; i++)
				{
					// For an incoming text the contact is the sender; otherwise the owner is.
					string from = Backups.SmsIncoming[i] ? Backups.SmsActors[i] : "Me", to = Backups.SmsIncoming[i] ? "Me" : Backups.SmsActors[i];
					Assert.Equal(new[] { from, to, Csv(Backups.SmsDates[i]), Backups.SmsTexts[i] }, Cells(lines[i + 1]));
				}
			}
		}

		// Job 8: the calls CSV, direction from the flags and dates from 1970.
		[Fact]
		public void CallsCsvHoldsEachCall()
		{
			using (var t = new TestFolder())
			{
				string csv = t.Sub("calls.csv");
				new BackupCatalogue(Backups.Build(t.Path)).DumpHistoryToCsv(csv, Limit);
				string[] lines = File.ReadAllLines(csv);
				Assert.Equal("From,To,Date,Duration", lines[0]);
				Assert.Equal(Backups.CallsCount + 1, lines.Length);
				for (int i = 0; i < Backups.CallsCount; i++)
				{
					// Bit 0 clear means incoming. For example, flags 0 give the address as From
					// and flags 1 give Me as From.
					bool incoming = (Backups.CallFlags[i] & 1) == 0;
					string from = incoming ? Backups.CallAddresses[i] : "Me", to = incoming ? "Me" : Backups.CallAddresses[i];
					// The duration is expected as a TimeSpan string, so 75 seconds is written as
					// 00:01:15.
					Assert.Equal(new[] { from, to, Csv(Backups.CallDates[i]), TimeSpan.FromSeconds(Backups.CallDurations[i]).ToString() }, Cells(lines[i + 1]));
				}
			}
		}

		// Job 9: the notes of an iOS 6 backup, one file a note.
		[Fact]
		public void NotesWriteOneFileANote()
		{
			using (var t = new TestFolder())
			{
				string folder = t.Sub("notes");
				Directory.CreateDirectory(folder);
				// Limit 0 is passed directly, so every note is expected whatever the registration
				// state.
				new BackupCatalogue(Backups.Build(t.Path)).DumpNotesToFolder(folder, 0);
				for (int i = 0; i < Backups.NotesCount; i++)
				{
					// Notes are expected in files 1.txt, 2.txt and so on, in the same order as
					// Backups' arrays.
					string note = File.ReadAllText(Path.Combine(folder, (i + 1) + ".txt"));
					Assert.Contains(Backups.NoteTitles[i], note);
					Assert.Contains(Backups.NoteBodies[i], note);
					Assert.Contains(Backups.NoteDates[i].ToString(), note);
				}
				// The folder must hold no file besides the notes.
				Assert.Equal(Backups.NotesCount, Directory.GetFiles(folder).Length);
			}
		}

		// Job 10: the contacts CSV, one vCard file and a folder of vCards hold each contact with
		// its number, e-mail, birthday and address.
		[Theory]
		[InlineData("csv")]
		[InlineData("vcard")]
		[InlineData("vcards")]
		public void ContactsExportHoldsNumbersEmailBirthdayAndAddress(string kind)
		{
			using (var t = new TestFolder())
			{
				var c = new BackupCatalogue(Backups.Build(t.Path));
				string output = t.Sub("contacts");
				string[] records;
				if (kind == "csv")
				{
					c.DumpContactsToCsv(output, Limit);
					// Skip(1) drops the header line.
					records = File.ReadAllLines(output).Skip(1).ToArray();
				}
				else if (kind == "vcard")
				{
					c.DumpContactsToVCard(output, Limit);
					// The text after the last END:VCARD is only whitespace, and the Where drops
					// it.
					records = File.ReadAllText(output).Split(new[] { "END:VCARD" }, StringSplitOptions.None).Where(r => r.Trim().Length > 0).ToArray();
				}
				else
				{
					c.DumpContactsToVCards(output, Limit);
					// Sorting by path must match the contact order for the index checks below.
					records = Directory.GetFiles(output).OrderBy(f => f).Select(File.ReadAllText).ToArray();
				}
				Assert.Equal(Backups.ContactsCount, records.Length);
				for (int i = 0; i < Backups.ContactsCount; i++)
				{
					DateTime birthday = Backups.ContactBirthdays[i];
					Assert.Contains(Backups.ContactFirst[i], records[i]);
					Assert.Contains(Backups.ContactPhones[i], records[i]);
					Assert.Contains(Backups.ContactEmails[i], records[i]);
					Assert.Contains(Backups.ContactStreets[i], records[i]);
					Assert.Contains(Backups.ContactCities[i], records[i]);
					// The CSV uses DateTime.ToString() in the current culture, while the vCard
					// uses ISO BDAY:yyyy-MM-dd.
					Assert.Contains(kind == "csv" ? birthday.ToString() : "BDAY:" + birthday.ToString("yyyy-MM-dd"), records[i]);
				}
			}
		}

		// Job 11: the calendar CSV and iCal file hold each event, accented letters kept.
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void CalendarExportHoldsEachEvent(bool ical)
		{
			using (var t = new TestFolder())
			{
				var c = new BackupCatalogue(Backups.Build(t.Path));
				string output = t.Sub("calendar");
				if (ical)
					c.DumpCalendarToIcal(output, Limit);
				else
					c.DumpCalendarToCsv(output, Limit);
				string text = File.ReadAllText(output);
				string[] lines = File.ReadAllLines(output);
				// For iCal, events are counted by BEGIN:VEVENT; for CSV, by lines minus the
				// header.
				Assert.Equal(Backups.CalendarCount, ical ? Regex.Matches(text, "BEGIN:VEVENT").Count : lines.Length - 1);
				for (int i = 0; i < Backups.CalendarCount; i++)
				{
					if (ical)
					{
						// Contains on a string array needs a whole line to match, so each property
						// must be on its own line with accented letters written as they are.
						Assert.Contains("SUMMARY:" + Backups.EventSummaries[i], lines);
						Assert.Contains("LOCATION:" + Backups.EventLocations[i], lines);
						// T and Z are literals, so the stored time is expected with no time-zone
						// conversion.
						Assert.Contains("DTSTART:" + Backups.EventStarts[i].ToString("yyyyMMdd'T'HHmmss'Z'"), lines);
						Assert.Contains("DTEND:" + Backups.EventEnds[i].ToString("yyyyMMdd'T'HHmmss'Z'"), lines);
					}
					else
						Assert.Equal(new[] { Backups.EventSummaries[i], Backups.EventLocations[i], Backups.EventDescriptions[i], Csv(Backups.EventStarts[i]), Csv(Backups.EventEnds[i]) }, Cells(lines[i + 1]));
				}
			}
		}

		// Job 12 and AppleSqliteHelper's rule: a query that cannot run (the location queries) or a
		// file that is no database surfaces as the UnderlyingSqliteException the callers catch,
		// wrapping the engine's exception.
		[Theory]
		[InlineData("locations csv")]
		[InlineData("locations kml")]
		[InlineData("not a database")]
		public void FailingQuerySurfacesAsUnderlyingSqliteException(string job)
		{
			using (var t = new TestFolder())
			{
				var c = new BackupCatalogue(Backups.Build(t.Path));
				string output = t.Sub("out"), junk = t.Sub("junk.db");
				// Text in place of a SQLite header, so opening or querying the file fails in the
				// engine.
				File.WriteAllText(junk, "This is not an SQLite database, just some text long enough to fill a header of a hundred bytes or so.");
				Directory.CreateDirectory(output);
				Action export =
					job == "locations csv" ? () => c.DumpLocationDataToCsv(Path.Combine(output, "l.csv"), LocationLimit) :
					job == "locations kml" ? () => c.DumpLocationDataToKml(Path.Combine(output, "l.kml"), LocationLimit) :
					(Action)(() => SqliteSerialisationHelper.DumpSmsToCsv(Path.Combine(output, "t.csv"), junk, 0));
				var e = Assert.Throws<UnderlyingSqliteException>(export);
				// Comparing by type name keeps the test from referencing the SQLite library's
				// exception type.
				Assert.Equal("SqliteException", e.InnerException.GetType().Name);
			}
		}

		// Job 15 and the unregistered limit: each export from a database file the user picks keeps
		// every record for a limit of 0 and the first N for a limit of N.
		[Theory]
		[InlineData("texts", 0)] [InlineData("texts", 1)]
		[InlineData("calls", 0)] [InlineData("calls", 1)]
		[InlineData("contacts csv", 0)] [InlineData("contacts csv", 1)]
		[InlineData("vcard", 0)] [InlineData("vcard", 1)]
		[InlineData("vcards", 0)] [InlineData("vcards", 1)]
		[InlineData("calendar csv", 0)] [InlineData("calendar csv", 1)]
		[InlineData("ical", 0)] [InlineData("ical", 1)]
		[InlineData("notes", 1)]   // older firmware's query; 0 is NotesWriteOneFileANote's
		public void DatabaseFileExportKeepsAllOrFirstN(string kind, int limit)
		{
			using (var t = new TestFolder())
			{
				string db = t.Sub("db"), output = t.Sub("out"), text;
				string[] keys;
				// total is set only for calls, where keys holds just the first and last address,
				// so the full count has to come from CallsCount.
				int count, total = 0;
				switch (kind)
				{
					case "texts":
						Backups.WriteSmsDb(db); SqliteSerialisationHelper.DumpSmsToCsv(output, db, limit);
						keys = Backups.SmsTexts; count = File.ReadAllLines(output).Length - 1; break;
					case "calls":
						Backups.WriteCallsDb(db); SqliteSerialisationHelper.DumpHistoryToCsv(output, db, limit);
						keys = new[] { Backups.CallAddresses[0], Backups.CallAddresses.Last() }; count = File.ReadAllLines(output).Length - 1; total = Backups.CallsCount; break;
					case "contacts csv":
						Backups.WriteContactsDb(db); SqliteSerialisationHelper.DumpContactsToCsv(output, db, limit);
						keys = Backups.ContactFirst; count = File.ReadAllLines(output).Length - 1; break;
					case "vcard":
						Backups.WriteContactsDb(db); SqliteSerialisationHelper.DumpContactsToVCard(output, db, limit);
						keys = Backups.ContactFirst; count = Regex.Matches(File.ReadAllText(output), "BEGIN:VCARD").Count; break;
					case "calendar csv":
						Backups.WriteCalendarDb(db); SqliteSerialisationHelper.DumpCalendarToCsv(output, db, limit);
						keys = Backups.EventSummaries; count = File.ReadAllLines(output).Length - 1; break;
					case "ical":
						Backups.WriteCalendarDb(db); SqliteSerialisationHelper.DumpCalendarToIcal(output, db, limit);
						keys = Backups.EventSummaries; count = Regex.Matches(File.ReadAllText(output), "BEGIN:VEVENT").Count; break;
					default:
						if (kind == "notes")
						{
							Directory.CreateDirectory(output);
							// The firmware string "3.1.3" selects the older notes query.
							Backups.WriteNotesDb(db); SqliteSerialisationHelper.DumpNotesToFolder(output, db, "3.1.3", limit);
							keys = Backups.NoteTitles;
						}
						else
						{
							Backups.WriteContactsDb(db); SqliteSerialisationHelper.DumpContactsToVCards(output, db, limit);
							keys = Backups.ContactFirst;
						}
						string[] files = Directory.GetFiles(output, "*", SearchOption.AllDirectories);
						count = files.Length;
						// All written files are joined into one file and output is pointed at it,
						// so the shared checks below can read a single text.
						File.WriteAllText(output = t.Sub("all"), string.Concat(files.Select(File.ReadAllText)));
						break;
				}
				text = File.ReadAllText(output);
				// For example, limit 1 needs exactly one record, limit 0 for texts needs
				// SmsTexts.Length records, and limit 0 for calls needs CallsCount.
				Assert.Equal(limit == 0 ? (total > 0 ? total : keys.Length) : limit, count);
				Assert.Contains(keys[0], text);
				// With a limit, the last key must be missing. This assumes it does not also appear
				// in the first record.
				if (limit == 0)
					Assert.Contains(keys.Last(), text);
				else
					Assert.DoesNotContain(keys.Last(), text);
			}
		}

		// Dates: texts, notes and calendar count seconds from 2001, calls from 1970; bad input gives MinValue.
		[Theory]
		[InlineData("100", true, "2001-01-01 00:01:40")]
		[InlineData("100", false, "1970-01-01 00:01:40")]
		[InlineData("1.5E2", true, "2001-01-01 00:02:30")]
		[InlineData("not a date", true, "0001-01-01 00:00:00")]
		public void ParseDateCountsSecondsFromItsEpoch(string value, bool start2001, string expected)
		{
			// Examples: 100 seconds after 2001-01-01 is 00:01:40. "1.5E2" is read in exponent form
			// as 150 seconds, giving 00:02:30. Text that won't parse gives DateTime.MinValue.
			Assert.Equal(expected, AppleSqliteHelper.ParseDate(value, start2001).ToString("yyyy-MM-dd HH:mm:ss"));
		}

		// vCard text escaping: backslash, comma and line breaks; ';' is left for the structured values; null gives "".
		[Theory]
		[InlineData(null, "")]
		[InlineData("Bell;Kate;;;", "Bell;Kate;;;")]
		[InlineData("Smith, Jones", "Smith\\, Jones")]
		[InlineData("C:\\notes", "C:\\\\notes")]
		[InlineData("one\r\ntwo\nthree\rfour", "one\\ntwo\\nthree\\nfour")]
		public void EscapeEscapesVCardText(string value, string expected)
		{
			// A backslash is doubled and a comma gets a backslash. CRLF, LF and CR each become \n,
			// while semicolons pass through unchanged.
			Assert.Equal(expected, StringHelper.Escape(value));
		}
	}
}
