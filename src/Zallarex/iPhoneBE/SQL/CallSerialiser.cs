/*
 * Reads the call table of an SQLite database into Call objects and writes them out as CSV.
 * GetCalls runs one query through AppleSqliteHelper.QuickQuery and decodes each row's seconds and
 * flag bits. ToCsv then places the actor and "Me" in the From and To columns by direction.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Zallarex.iPhoneBE.SQL
{
	/// <summary>
	/// Reads and writes a call log from and to the call_log.db database.
	/// </summary>
	public static class CallSerialiser
	{
		private const string BLOCKED = "Blocked";

		public static Call[] GetCalls(string db)
		{
			string s = "SELECT [address], [date], [duration], [flags] FROM [call] ORDER BY [ROWID]";

			Dictionary<int, string[]> values = AppleSqliteHelper.QuickQuery(db, s);

			List<Call> calls = new List<Call>();

			TimeSpan duration;
			int flags;
			bool incoming;
			bool connected;
			bool blocked;

			foreach (string[] d in values.Values)
			{
				// An empty address is replaced by "Blocked" before it becomes the Actor.
				if (d[0].Length == 0)
				{
					d[0] = BLOCKED;
				}

				// The duration column holds whole seconds, so "95" gives 00:01:35.
				duration = new TimeSpan(0, 0, int.Parse(d[2]));

				//Add in the direction of the call
				flags = int.Parse(d[3]);

				if (flags >= 2097152)
				{
					Console.WriteLine(string.Format("Invalid or unsupported value: 'Date' column in 'call' table, value: {0}", flags));
				}

				incoming = (flags & 0x1) > 0;
				connected = (flags & 0x4) > 0;
				blocked = (flags & 0x8) > 0;

				if (blocked != (d[0] == "-2"))
				{
					Console.WriteLine("Is blocked");
				}

				// Incoming takes the inverse of bit 0x1, so flags 5 gives Incoming false and
				// Connected true.
				calls.Add(new Call { Actor = d[0], Start = AppleSqliteHelper.ParseDate(d[1], false), Duration = duration, Incoming = !incoming, Connected = connected });

			}

			return calls.ToArray();
		}

		public static string ToCsv(Call[] calls)
		{
			StringBuilder b = new StringBuilder();
			int i;
			Call c;

			b.Append("From,To,Date,Duration\n");

			for (i = 0; i < calls.Length; i++)
			{
				c = calls[i];

				AppleSqliteHelper.WriteCsvItem(b, c.Incoming ? c.Actor : "Me");
				AppleSqliteHelper.WriteCsvItem(b, c.Incoming ? "Me" : c.Actor);
				AppleSqliteHelper.WriteCsvItem(b, c.Start);
				AppleSqliteHelper.WriteCsvItem(b, c.Duration);

				// Replaces the last character written for this row with a line break.
				if (b.Length > 0)
					b.Remove(b.Length - 1, 1).Append('\n');
			}

			return b.ToString();
		}
	}
}
