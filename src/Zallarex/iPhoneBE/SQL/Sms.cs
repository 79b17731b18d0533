using System;
using System.Text;
using System.Collections.Generic;

namespace Zallarex.iPhoneBE.SQL {
	/// <summary>A single SMS.</summary>
	public class Sms {
		/// <summary>Number of other contact.</summary>
		public string Actor;

		/// <summary>Message text.</summary>
		public string Message;

		/// <summary>Date at which received (received <b>or</b> sent).</summary>
		public DateTime Received;

		/// <summary>Whether received (<c>false</c> means the text was sent).</summary>
		public bool Incoming;

		/// <summary>Whether the text failed to arrive (will either be incoming or outgoing).</summary>
		public bool Undelivered;

		/// <summary>Whether it has been archived.</summary>
		public bool Archived;
	}

	/// <summary>SMS serialisation.</summary>
	public static class SmsSerialiser {
		/// <summary>Parses SMS data from a database.</summary>
		/// <param name="db">SMS database file (normally "sms.db").</param>
		/// <returns><c>List</c> of parsed SMSes.</returns>
		public static Sms[] GetSmses (string db) {
			List<Sms> smses = new List<Sms>();

			// The left joins keep messages with no handle; COALESCE then falls back to the
			// identifier of the message's chat for the actor.
			var rows = AppleSqliteHelper.QuickQuery(db, "SELECT COALESCE(handle.id, chat_identifier), date, text, is_from_me, is_delivered, is_archived FROM message LEFT OUTER JOIN chat_handle_join ON message.ROWID = chat_handle_join.message_id LEFT OUTER JOIN handle ON chat_handle_join.handle_id = handle.ROWID LEFT OUTER JOIN chat_message_join ON message.ROWID = chat_message_join.message_id LEFT OUTER JOIN chat ON chat_message_join.chat_id = chat.ROWID");
			foreach (var row in rows.Values) {
				// Only is_from_me values "0" and "1" are kept; any other value is reported on the
				// console and the message is dropped from the result.
				switch (row[3]) {
				case "0": case "1":
					// "0" is a received message, "1" a sent one; is_delivered and is_archived give
					// the other two flags.
					smses.Add(new Sms { Actor = row[0], Message = row[2], Received = AppleSqliteHelper.ParseDate(row[1], true), Incoming = row[3] == "0", Undelivered = row[4] == "0", Archived = row[5] == "1" });
					break;
				default:
					Console.WriteLine(row[3] + ": what's this?");
					break;
				}
			}

			return smses.ToArray();
		}

		/// <summary>Serialises messages to values suitable for a CSV file.</summary>
		/// <param name="smses">SMSes to format for a CSV file.</param>
		/// <returns>CSV file contents.</returns>
		public static string ToCsv (Sms[] smses) {
			StringBuilder ret = new StringBuilder();
			ret.Append("From,To,Date,Message\n");

			foreach (Sms sms in smses) {
				// The sender column holds the other party only for incoming texts; the recipient
				// column gets it otherwise, and the unused side gets the placeholder text.
				AppleSqliteHelper.WriteCsvItem(ret, sms.Incoming ? sms.Actor : AppleSqliteHelper.OMITTED_ADDRESS_TEXT);
				AppleSqliteHelper.WriteCsvItem(ret, sms.Incoming ? AppleSqliteHelper.OMITTED_ADDRESS_TEXT : sms.Actor);
				AppleSqliteHelper.WriteCsvItem(ret, sms.Received);
				AppleSqliteHelper.WriteCsvItem(ret, sms.Message);

				// Each item is assumed to end with a separator; the last one is swapped for a
				// newline to end the row. Length is never zero here because the header was
				// appended first.
				if (ret.Length > 0) {
					ret.Remove(ret.Length - 1, 1).Append('\n');
				}
			}

			return ret.ToString();
		}
	}
}
