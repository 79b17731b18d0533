using System;
using System.IO;
using System.Net;
using System.Text;
using PelroBex.Util;

namespace Zallarex.iPhoneBE.SQL {
	/// <summary>
	/// Provides high-level serialisation from a database.
	/// </summary>
	public static class SqliteSerialisationHelper {
		/// <summary>
		/// Dumps SMS data to CSV.
		/// </summary>
		/// <param name="csv">File name to write CSV into.</param>
		/// <param name="db">Database to serialise.</param>
		/// <param name="limit">0 for unlimit;ed.</param>
		public static void DumpSmsToCsv (string csv, string db, int limit) {
			Sms[] smses = SmsSerialiser.GetSmses(db);
			// A limit of 0 means no cap; the cap keeps the first records in query order. A
			// negative limit is not a cap either, so it leaves the array unchanged.
			if (smses.Length > limit && limit > 0) {
				Sms[] newSmses = new Sms[limit];
				Array.Copy(smses, newSmses, limit);
				smses = newSmses;
			}

			File.WriteAllText(csv, SmsSerialiser.ToCsv(smses), Encoding.UTF8);
		}

		/// <summary>
		/// Dumps calendar events to CSV.
		/// </summary>
		/// <param name="csv">File name to write CSV into.</param>
		/// <param name="db">Database to serialise.</param>
		/// <param name="limit">0 for unlimit;ed.</param>
		public static void DumpCalendarToCsv (string csv, string db, int limit) {
			Appointment[] appointments = AppointmentSerialiser.GetAppointments(db);
			// Same capping rule as for messages: 0 means all, otherwise the first limit records
			// are kept.
			if (limit > 0 && appointments.Length > limit) {
				Appointment[] newAppointments = new Appointment[limit];
				Array.Copy(appointments, newAppointments, limit);
				appointments = newAppointments;
			}

			File.WriteAllText(csv, AppointmentSerialiser.ToCsv(appointments), Encoding.UTF8);
		}

		/// <summary>
		/// Dumps location data to CSV.
		/// </summary>
		/// <param name="csv">File name to write CSV into.</param>
		/// <param name="db">Database to serialise.</param>
		/// <param name="limit">0 for unlimit;ed.</param>
		public static void DumpLocationDataToCsv (string csv, string db, int limit) {
			Location[] locations = LocationSerialiser.GetLocations(db);
			if (limit > 0 && locations.Length > limit) {
				Location[] newLocations = new Location[limit];
				Array.Copy(locations, newLocations, limit);
				locations = newLocations;
			}

			File.WriteAllText(csv, LocationSerialiser.ToCsv(locations), Encoding.UTF8);
		}

		/// <summary>
		/// Dumps location data to KML.
		/// </summary>
		/// <param name="kml">File name to write KML into.</param>
		/// <param name="db">Database to serialise.</param>
		/// <param name="limit">0 for unlimit;ed.</param>
		public static void DumpLocationDataToKml (string kml, string db, int limit) {
			Location[] locations = LocationSerialiser.GetLocations(db);
			if (limit > 0 && locations.Length > limit) {
				Location[] newLocations = new Location[limit];
				Array.Copy(locations, newLocations, limit);
				locations = newLocations;
			}

			File.WriteAllText(kml, LocationSerialiser.ToKml(locations), Encoding.UTF8);
		}

		/// <summary>
		/// Dumps calendar events to iCal.
		/// </summary>
		/// <param name="csv">File name to write iCal into.</param>
		/// <param name="db">Database to serialise.</param>
		/// <param name="limit">0 for unlimit;ed.</param>
		public static void DumpCalendarToIcal (string csv, string db, int limit) {
			Appointment[] appointments = AppointmentSerialiser.GetAppointments(db);
			if (limit > 0 && appointments.Length > limit) {
				Appointment[] newAppointments = new Appointment[limit];
				Array.Copy(appointments, newAppointments, limit);
				appointments = newAppointments;
			}

			string ical = AppointmentSerialiser.ToIcal(appointments);

			File.WriteAllText(csv, ical, Encoding.UTF8);
		}

		/// <summary>
		/// Dumps notes to a folder containing .txt files.
		/// </summary>
		/// <param name="folder">Folder to write note files into.</param>
		/// <param name="db">Database to serialise.</param>
		/// <param name="deviceFirmware">Device firmware to import from.</param>
		/// <param name="limit">0 for unlimit;ed.</param>
		public static void DumpNotesToFolder (string folder, string db, string deviceFirmware, int limit) {
			Note[] notes = NoteSerialiser.GetNotes(db, deviceFirmware);
			// Same capping rule: 0 means all, otherwise the first limit notes are kept.
			if (notes.Length > limit && limit > 0) {
				Note[] newNotes = new Note[limit];
				Array.Copy(notes, newNotes, limit);
				notes = newNotes;
			}

			// Files are named 1.txt, 2.txt and so on in note order; existing files with those
			// names are overwritten, and the folder is not created here.
			int fileNameGenerator = 0;
			for (int i = 0; i < notes.Length; i++) {
				Note n = notes[i];
				// For folder "out" this gives "out\1.txt" on Windows.
				string path = string.Format(@"{0}{1}{2}.txt", folder, Path.DirectorySeparatorChar, ++fileNameGenerator);
				// Although named .txt, each file holds HTML; title and body are encoded, while the
				// date is inserted with the current culture's default format and no encoding.
				File.WriteAllText(path, string.Format(
						@"<html><head><title>{0}</title></head><body><h1>{1}</h1><p>{2}</p><code>{3}</code></body></html>",
						WebUtility.HtmlEncode(n.Title), WebUtility.HtmlEncode(n.Title), n.Modified, WebUtility.HtmlEncode(n.Body)
					), Encoding.UTF8);
			}
		}

		/// <summary>
		/// Dumps address book data to CSV.
		/// </summary>
		/// <param name="csv">File name to write CSV into.</param>
		/// <param name="db">Database to serialise.</param>
		/// <param name="limit">0 for unlimit;ed.</param>
		public static void DumpContactsToCsv (string csv, string db, int limit) {
			Contact[] contacts = ContactSerialiser.GetContacts(db);
			if (contacts.Length > limit && limit > 0) {
				Contact[] newRecords = new Contact[limit];
				Array.Copy(contacts, newRecords, limit);
				contacts = newRecords;
			}

			File.WriteAllText(csv, ContactSerialiser.ToCsv(contacts), Encoding.UTF8);
		}

		/// <summary>
		/// Dumps address book data to vCard.
		/// </summary>
		/// <param name="csv">File name to write vCard into.</param>
		/// <param name="db">Database to serialise.</param>
		/// <param name="limit">0 for unlimit;ed.</param>
		public static void DumpContactsToVCard (string csv, string db, int limit) {
			Contact[] contacts = ContactSerialiser.GetContacts(db);
			if (contacts.Length > limit && limit > 0) {
				Contact[] newRecords = new Contact[limit];
				Array.Copy(contacts, newRecords, limit);
				contacts = newRecords;
			}

			File.WriteAllText(csv, ContactSerialiser.ToVCard(contacts), StringHelper.ISO88591);
		}

		/// <summary>
		/// Dumps address book data to a folder of VCards.
		/// </summary>
		/// <param name="folder">Folder to write contact files into.</param>
		/// <param name="db">Database to serialise.</param>
		/// <param name="limit">0 for unlimit;ed.</param>
		public static void DumpContactsToVCards (string folder, string db, int limit) {
			Contact[] contacts = ContactSerialiser.GetContacts(db);
			if (contacts.Length > limit && limit > 0) {
				Contact[] newRecords = new Contact[limit];
				Array.Copy(contacts, newRecords, limit);
				contacts = newRecords;
			}

			// A fresh folder path is picked so an existing folder's cards are not mixed in.
			folder = StringHelper.GetUniquePath(folder);
			Directory.CreateDirectory(folder);

			for (int i = 0; i < contacts.Length; i++) {
				Contact x = contacts[i];
				// The file name comes from the contact's display text, cut to 50 characters by the
				// slug helper.
				string name = StringHelper.Slugify(x.ToString().Trim(), 50);
				// Contacts that slug to the same name get distinct paths instead of overwriting
				// one another.
				string path = StringHelper.GetUniquePath(folder + Path.DirectorySeparatorChar + name + ".vcf");

				// Cards are written in ISO-8859-1, matching the combined vCard export.
				File.WriteAllText(path, ContactSerialiser.ToVCard(x), StringHelper.ISO88591);
			}
		}

		/// <summary>
		/// Dumps call history data to CSV.
		/// </summary>
		/// <param name="csv">File name to write CSV into.</param>
		/// <param name="db">Database to serialise.</param>
		/// <param name="limit">0 for unlimit;ed.</param>
		public static void DumpHistoryToCsv (string csv, string db, int limit) {
			Call[] calls = CallSerialiser.GetCalls(db);
			// Same capping rule: 0 means all, otherwise the first limit calls are kept.
			if (calls.Length > limit && limit > 0) {
				Call[] newCalls = new Call[limit];
				Array.Copy(calls, newCalls, limit);
				calls = newCalls;
			}

			File.WriteAllText(csv, CallSerialiser.ToCsv(calls), Encoding.UTF8);
		}
	}

	/// <summary>Exception thrown when Sqlite encounters a problem.</summary>
	public class UnderlyingSqliteException : global::System.ApplicationException {
		public UnderlyingSqliteException(string message) : base(message) {}

		public UnderlyingSqliteException(string message, global::System.Exception innerException) : base(message, innerException) {}
	}
}
