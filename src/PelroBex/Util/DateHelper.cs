using System;

namespace PelroBex.Util
{
	/// <summary>
	/// A class for helping in the manipulation of dates and times.
	/// </summary>
	public class DateHelper
	{
		/// <summary>
		/// Takes a valid System.DateTime and formats it for use in the HTTP
		/// headers, rather than a system-specific culture/language.
		/// </summary>
		public static string FormatForHttp(DateTime date)
		{
			return date.ToString(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(55706));
		}
		
		/// <summary>
		/// Returns the current date/time, but without the time components.
		/// </summary>
		public static DateTime NowNoTimeComponent()
		{
			DateTime now = DateTime.Now;
			// Subtracting each component keeps the date and Kind of DateTime.Now; only the time of
			// day is taken off, so the result is midnight local time.
			now = now.AddHours (0 - now.Hour);
			now = now.AddMinutes (0 - now.Minute);
			now = now.AddSeconds (0 - now.Second);
			now = now.AddMilliseconds (0 - now.Millisecond);
			now = now.AddTicks (0 - now.Ticks % TimeSpan.TicksPerMillisecond);
			
			return now;
		}
		
		/// <summary>
		/// Returns the week number of the given date. Weeks start on a Monday; the first
		/// week of a year is the one holding at least four days of that year, and a year
		/// only has a 53rd week when it starts or ends on a Thursday.
		/// </summary>
		
		public static int GetWeekNumber(DateTime date)
		{
			double dayOfYear = 0;
			int firstDayOfWeek = 0;
			int lastDayOfWeek = 0;
			int firstWeek = 0;
			bool thursday = false;
			int weekNumber = 0;
			DateTime yearStart = default(DateTime);
			DateTime yearEnd = default(DateTime);
			
			
			// week start = monday !=sunday!
			dayOfYear = date.DayOfYear;
			yearStart = new DateTime (date.Year, 1, 1);
			firstDayOfWeek = (int) yearStart.DayOfWeek;
			yearEnd = new DateTime (date.Year, 12, 31);
			lastDayOfWeek = (int) yearEnd.DayOfWeek;
			if (firstDayOfWeek == 0)
			{
				firstDayOfWeek = 7;
			}
			if (lastDayOfWeek == 0)
			{
				lastDayOfWeek = 7;
			}
			firstWeek = 8 - firstDayOfWeek;
			thursday = firstDayOfWeek == 4 || lastDayOfWeek == 4;
			// Days before the first Monday count as week zero before the adjustment below.
			// Example: 1 January on a Friday gives firstDayOfWeek 5, firstWeek 3, so 10 January
			// (day 10) gives ceil(7 / 7) = 1.
			weekNumber = (int) Math.Ceiling ((dayOfYear - firstWeek) / 7);
			// When the year starts Monday to Thursday, the partial opening week holds at least
			// four days and counts as week 1, so every week moves up by one.
			if (firstWeek >= 4)
			{
				weekNumber++;
			}
			// Without a Thursday at either end the year has no week 53, so those days belong to
			// week 1 of the next year.
			if (weekNumber > 52 && !thursday)
			{
				weekNumber = 1;
			}
			if (weekNumber == 0)
			{
				// Days before the first full week belong to the last week of the previous year, so
				// the week number is taken from 31 December of that year.
				return GetWeekNumber (new DateTime(date.Year - 1, 12, 31));
			}
			return weekNumber;
		}
		
		/// <summary>
		/// This function takes a "UTC" value, given in seconds since 1 January 1970,
		/// and will convert it into a valid System.DateTime.
		/// </summary>
		
		public static DateTime UtcToDateTime(long utc)
		{
			// Convert.ToInt32 throws OverflowException when the value is outside the Int32 range,
			// so only dates between about 1901 and 2038 can be produced.
			int seconds = Convert.ToInt32 (utc);
			
			DateTime origin = new DateTime (1970, 1, 1);
			// Seconds times TicksPerSecond gives ticks. Example: 86400 gives 2 January 1970. The
			// result has Kind Unspecified.
			return origin.Add (new TimeSpan (Convert.ToInt64 (seconds) * TimeSpan.TicksPerSecond));
		}
	}
}
