using System;
using System.Collections.Generic;
using System.Text;

namespace Zallarex.iPhoneBE.SQL
{
	/// <summary>
	/// Used to convert to and from appointments.  iPhone calendar.sqlitedb.
	/// </summary>
	public static class AppointmentSerialiser
	{
		/// <summary>
		/// Reads every calendar item joined to its calendar; each row yields one appointment, in
		/// the order the helper's dictionary returns them.
		/// </summary>
		public static Appointment[] GetAppointments(string db)
		{
			string s = "SELECT [summary], [location], [description], [start_date], [end_date] FROM [Calendar] INNER JOIN [CalendarItem] ON [Calendar].[ROWID] = [CalendarItem].[calendar_id]";

			Dictionary<int, string[]> data = AppleSqliteHelper.QuickQuery(db, s);
			List<Appointment> appointments = new List<Appointment>();

			foreach (string[] info in data.Values)
			{
				// Column indexes follow the SELECT order: summary 0, location 1, description 2,
				// start 3, end 4.
				appointments.Add(new Appointment { Description = info[2], Location = info[1], Summary = info[0], Start = AppleSqliteHelper.ParseDate(info[3], true), End = AppleSqliteHelper.ParseDate(info[4], true) });
			}

			return appointments.ToArray();
		}

		/// <summary>
		/// Wraps the string up in the xml format required by the iCal file format.
		/// </summary>
		/// <param name="s">The string to add to the ics.</param>
		/// <returns>The string in an iCal formatted text.</returns>
		private static string IcsHelper(string s)
		{
			StringBuilder b = new StringBuilder();
			{
				string substring;
				int i, l;

				// Carriage returns become line breaks, and every break is followed by a space, so
				// each later line is a folded continuation line as iCalendar requires.
				s = String.Join("\n ", s.Replace('\r', '\n').Split('\n'));

				for (i = 0; i < s.Length; i += l)
				{
					// The first chunk is at most 70 characters and later chunks at most 59; a
					// 130-character value gives chunks of 70 and 59, then 1.
					if (i == 0)
						l = Math.Min(s.Length - i, 70);
					else
						l = Math.Min(s.Length - i, 59);

					// Each later chunk starts a folded continuation line.
					if (i != 0)
						b.Append("\n ");
					b.Append(s.Substring(i, l));
				}
				return b.ToString();
			}
		}

		public static string ICalTimestamp(DateTime t)
		{
			// The trailing Z marks the time as UTC, but the fields are written as they stand with
			// no conversion, so a local DateTime is labelled UTC unchanged.
			return string.Format("{0:D4}{1:D2}{2:D2}T{3:D2}{4:D2}{5:D2}Z", t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second);
		}

		public static string ICalEvent(DateTime startDate, DateTime endDate, string summary, string location, string description)
		{
			// The event ends with a line break, so whatever is appended next starts a new line.
			return string.Format(@"BEGIN:VEVENT
DTSTART:{0}
DTEND:{1}
SUMMARY:{2}
LOCATION:{3}
DESCRIPTION:{4}
END:VEVENT
"
, ICalTimestamp(startDate), ICalTimestamp(endDate), IcsHelper(summary), IcsHelper(location), IcsHelper(description));
		}

		/// <summary>
		/// Converts an array of appointments to a string containing iCal formatted text.
		/// </summary>
		/// <param name="appointments">The appointments to convert to iCal format.</param>
		/// <returns>iCal appointment data.</returns>
		public static string ToIcal(Appointment[] appointments)
		{
			StringBuilder b = new StringBuilder();
			int i;
			Appointment a;

			b.Append(@"BEGIN:VCALENDAR
VERSION:2.0
PRODID:Unofficial iPhone Backup Extractor
CALSCALE:GREGORIAN
METHOD:PUBLISH
");

			// An empty array gives a calendar with just the header and END:VCALENDAR.
			for (i = 0; i < appointments.Length; i++)
			{
				a = appointments[i];
				b.Append(ICalEvent(a.Start, a.End, a.Summary, a.Location, a.Description));
			}

			b.Append("END:VCALENDAR\n");

			return b.ToString();
		}

		/// <summary>
		/// Converts an array of appointments to a string containing CSV formatted text.
		/// </summary>
		/// <param name="appointments">The appointments to convert to CSV format.</param>
		/// <returns>CSV appointment data.</returns>
		public static string ToCsv(Appointment[] appointments)
		{
			StringBuilder b = new StringBuilder();
			int i;
			Appointment a;

			b.Append("Summary,Location,Description,Start,End\n");

			for (i = 0; i < appointments.Length; i++)
			{
				a = appointments[i];
				AppleSqliteHelper.WriteCsvItem(b, a.Summary);
				AppleSqliteHelper.WriteCsvItem(b, a.Location);
				AppleSqliteHelper.WriteCsvItem(b, a.Description);
				AppleSqliteHelper.WriteCsvItem(b, a.Start);
				AppleSqliteHelper.WriteCsvItem(b, a.End);

				// Each WriteCsvItem call is expected to leave one trailing character, which is
				// swapped for a newline to end the row.
				if (b.Length > 0)
					b.Remove(b.Length - 1, 1).Append('\n');
			}
			
			return b.ToString();
		}
	}
}
