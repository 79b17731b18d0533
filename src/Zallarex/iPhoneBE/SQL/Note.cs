using System;
using System.Collections.Generic;

namespace Zallarex.iPhoneBE.SQL {
	/// <summary>A single note.</summary>
	public class Note {
		/// <summary>Note title</summary>
		public string Title;

		/// <summary>Last modification date.</summary>
		public DateTime Modified;

		/// <summary>Note summary.</summary>
		public string Summary;

		/// <summary>Note text.</summary>
		public string Body;
	}

	/// <summary>Note serialisation.</summary>
	public static class NoteSerialiser {
		/// <summary>Parses notes from a database.</summary>
		/// <param name="db">Notes database file (normally "NotesV7.sqlite").</param>
		/// <param name="deviceFirmware">iOS version, e.g. "6.1.2" for iPhone 4S.</param>
		/// <returns>Array of notes.</returns>
		public static Note[] GetNotes (string db, string deviceFirmware) {
			// Notes keep the row order returned by the query; no sorting is applied.
			List<Note> notes = new List<Note>();


			// Only the first character of the firmware string is compared, so "4.x" to "9.x" take
			// the first query, while "10.x" and later take the second because '1' is below '4'; an
			// empty string throws here.
			Dictionary<int, string[]> rows = AppleSqliteHelper.QuickQuery(db, deviceFirmware[0] >= '4' ? "SELECT Z.ZMODIFICATIONDATE1, Z.ZTITLE1, Z.ZSNIPPET, ZNOTEBODY.ZCONTENT FROM ZNOTE Z LEFT JOIN ZNOTEBODY ON Z.Z_PK = ZNOTEBODY.ZOWNER" : "SELECT ZNOTE.ZMODIFICATIONDATE, ZNOTE.ZTITLE, ZNOTE.ZSNIPPET, ZNOTEBODY.ZCONTENT FROM ZNOTE LEFT JOIN ZNOTEBODY ON ZNOTE.Z_PK = ZNOTEBODY.ZOWNER");
			foreach (var row in rows.Values) {
				// The left join leaves Body null for notes without a ZNOTEBODY row.
				notes.Add(new Note { Title = row[1], Modified = AppleSqliteHelper.ParseDate(row[0], true), Summary = row[2], Body = row[3] });
			}

			return notes.ToArray();
		}
	}
}
