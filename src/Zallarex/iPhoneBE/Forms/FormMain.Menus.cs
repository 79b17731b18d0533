/*
 * Menu and startup handlers for the main window. The convert and export handlers ask for a source
 * file or use the current catalogue, then ask for an output folder. They call a serialisation
 * routine with a count argument, which is 0 when Program.IsRegistered is true and a fixed Program
 * count otherwise, and they turn each expected exception into a message box. The view handlers
 * either parse a plist into XML for a viewer, or copy databases out of the current catalogue into
 * a temp file and read them. Their results reach other forms through static properties on Program.
 * Shown sets up tree icons, checks for the SQLite library, starts a worker and loads catalogues.
 */
using Zallarex.iPhoneBE.Controls;
using Zallarex.iPhoneBE.Data;
using Zallarex.iPhoneBE.SQL;
using Zallarex.iPhoneBE.Rehomed;
using Zallarex.iPhoneBE.Strings;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Zallarex.iPhoneBE.Forms
{
    public partial class FormMain : Form
	{
		private void convertCalendarFileToolStripMenuItem_Click(
			object sender
			,EventArgs e
		)
		{
			openFileDialog.Filter = CalendarFileFilter;
			// Cancelling either dialog returns before anything is written.
			if (openFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			// The notice does not stop the conversion; an unregistered user still gets output,
			// produced with the PreviewCount argument.
			if (!iPhoneBackupExtractor.Program.IsRegistered)
			{
				MessageBox.Show(iPhoneBackupExtractor.Program.PreviewLimitMessage);
			}
			try
			{
				// The output path is the chosen folder, a separator and a string-table file name;
				// the third argument is 0 when registered.
				SqliteSerialisationHelper.DumpCalendarToIcal(folderBrowserDialog.SelectedPath + Path.DirectorySeparatorChar + StringTable.Get(20564), openFileDialog.FileName, iPhoneBackupExtractor.Program.IsRegistered ? 0 : iPhoneBackupExtractor.Program.PreviewCount);
			}
			catch (UnderlyingSqliteException ex)
			{
				// Only the SQLite failure goes to ReportError; every other handled exception just
				// shows a message.
				iPhoneBackupExtractor.Program.ReportError(ex);
				MessageBox.Show(StringTable.Get(20592));
			}
			catch (MissingPListBackupContentsException ex)
			{
				MessageBox.Show(string.Format(StringTable.Get(20776), ex.Message));
			}
			catch (FileNotFoundException)
			{
				// This handler must come before the IOException one because FileNotFoundException
				// derives from IOException. The message names the DLL reported by GetPertinentDll.
				MessageBox.Show(StringTable.Get(20898) + AppleSqliteHelper.GetPertinentDll() + StringTable.Get(20930));
			}
			catch (IOException ex)
			{
				MessageBox.Show(string.Format(StringTable.Get(21114), ex.Message));
			}
			catch (UnauthorizedAccessException ex)
			{
				MessageBox.Show(string.Format(StringTable.Get(21204), ex.Message));
			}
			catch (BadImageFormatException)
			{
				// The message shown here also names the DLL returned by GetPertinentDll.
				MessageBox.Show(StringTable.Get(21294) + AppleSqliteHelper.GetPertinentDll() + StringTable.Get(21326));
			}
		}

		private void menuExportCalendarIcal_Click(
			object sender
			,EventArgs e
		)
		{
			// Reuses the events link handler with null link arguments, so that handler must not
			// depend on its event args.
			EventslinkLabel_LinkClicked(sender, null);
		}

		private void viewPlistFileToolStripMenuItem_Click(
			object sender
			,EventArgs e
		)
		{
			openFileDialog.Filter = AllFilesFilter;
			if (openFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			BType plist;
			try
			{
				// Only InvalidPListException is caught; any other load failure propagates out of
				// the click handler.
				plist = BType.Load(openFileDialog.FileName);
			}
			catch (InvalidPListException)
			{
				MessageBox.Show(StringTable.Get(21540));
				return;
			}
			PlistViewerForm viewer = new PlistViewerForm();
			// The viewer reads its XML from Program, so the value is set before ShowDialog and
			// cleared after it returns; the parsed file is not kept once the dialog closes.
			iPhoneBackupExtractor.Program.PlistViewerXml = BTypeXmlSerialiser.ToXml(plist);
			viewer.ShowDialog(this);
			viewer.Dispose();
			iPhoneBackupExtractor.Program.PlistViewerXml = null;
		}

		private void viewContactsToolStripMenuItem_Click(
			object sender
			,EventArgs e
		)
		{
			// One GUID-named temp path is reused for all three databases in turn, so each one must
			// be deleted before the next is written.
			string tempFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + StringTable.Get(21606));
			Call[] calls;
			Contact[] contacts;
			Sms[] smses;
			try
			{
				BackupFile historyFile = currentCatalogue.GetHistory();
				historyFile.WriteContents(tempFile);
				calls = CallSerialiser.GetCalls(tempFile);
			}
			finally
			{
				// The delete runs in finally, so the temp copy is removed even when reading fails;
				// the exception still propagates and no form opens.
				File.Delete(tempFile);
			}
			try
			{
				BackupFile contactsFile = currentCatalogue.GetContacts();
				contactsFile.WriteContents(tempFile);
				contacts = ContactSerialiser.GetContacts(tempFile);
			}
			finally
			{
				File.Delete(tempFile);
			}
			try
			{
				BackupFile smsFile = currentCatalogue.GetSms();
				smsFile.WriteContents(tempFile);
				smses = SmsSerialiser.GetSmses(tempFile);
			}
			finally
			{
				File.Delete(tempFile);
			}
			// Builds the contact list shown to the user: the backup's contacts first, then a
			// placeholder contact for each call or SMS actor that no listed contact matches via
			// HasNumber.
			List<Contact> allContacts = new List<Contact>();
			allContacts.AddRange(contacts);
			foreach (Call call in calls)
			{
				bool known = false;
				foreach (Contact existing in allContacts)
				{
					if (existing.HasNumber(call.Actor))
					{
						known = true;
						break;
					}
				}
				if (!known)
				{
					// The placeholder carries the actor as its only populated field and gets one
					// telephone entry. Because it joins the list being searched, a later call or
					// SMS from the same actor can match it instead of adding a duplicate.
					Contact contact = new Contact(null, call.Actor, null, null, null, null, null, null, null, null, null);
					contact.Telephones.Add(new Zallarex.iPhoneBE.SQL.Contacts.Telephone(StringTable.Get(21618), call.Actor));
					allContacts.Add(contact);
				}
			}
			foreach (Sms sms in smses)
			{
				bool known = false;
				foreach (Contact existing in allContacts)
				{
					if (existing.HasNumber(sms.Actor))
					{
						known = true;
						break;
					}
				}
				if (!known)
				{
					// Same placeholder rule as for calls, with a different string-table label on
					// the telephone entry.
					Contact contact = new Contact(null, sms.Actor, null, null, null, null, null, null, null, null, null);
					contact.Telephones.Add(new Zallarex.iPhoneBE.SQL.Contacts.Telephone(StringTable.Get(21636), sms.Actor));
					allContacts.Add(contact);
				}
			}
			// All three Program properties are assigned before ContactForm is created.
			iPhoneBackupExtractor.Program.Messages = smses;
			iPhoneBackupExtractor.Program.Calls = calls;
			iPhoneBackupExtractor.Program.Contacts = allContacts.ToArray();
			new ContactForm().Show();
		}

		#region Menu

		private static void viewCalendarToolStripMenuItem_Click(
			object sender
			,object e
		)
		{
			// Opens the form modelessly; these static handlers keep no reference to it.
			CalendarForm calendarForm = new CalendarForm();
			calendarForm.Show();
		}

		private static void viewNotesToolStripMenuItem_Click(
			object sender
			,object e
		)
		{
			NoteForm noteForm = new NoteForm();
			noteForm.Show();
		}
		#endregion Menu

		private void FormMain_Shown(
			object sender
			,EventArgs e
		)
		{
			// The image list is built only when the tree has none, so a second Shown would not
			// replace it.
			if (treeViewFiles.ImageList == null)
			{
				ImageList images = new ImageList();
				images.ImageSize = new Size(16, 16);
				Icon folderIcon = ExplorerIconHelper.GetFolderIcon();
				// The folder icon is added only when one was returned with a positive width, so
				// the list can end up with no images.
				if (folderIcon != null && folderIcon.Width > 0)
				{
					images.Images.Add(StringTable.Get(21654), folderIcon);
				}
				treeViewFiles.ImageList = images;
			}
			if (!AppleSqliteHelper.IsPertinentDllAvailable())
			{
				// This only warns, and startup continues; the middle part of the message differs
				// between Unix and other platforms.
				MessageBox.Show(StringTable.Get(21670) + (PlatformHelper.IsUnix() ? StringTable.Get(21936) : StringTable.Get(21746)) + StringTable.Get(22026), StringTable.Get(22506));
			}
			// The licence check runs in the background; Shown is raised once, so it starts once.
			backgroundWorker3.RunWorkerAsync();
			// Catalogues are loaded after the background worker has been started.
			LoadBackupCatalogues();
		}

		private void convertContactsFileToolStripMenuItem_Click(
			object sender
			,EventArgs e
		)
		{
			// Same flow as the calendar conversion: file, then folder, then the notice for
			// unregistered users, then the dump with the same exception mapping.
			openFileDialog.Filter = ContactsFileFilter;
			if (openFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			if (!iPhoneBackupExtractor.Program.IsRegistered)
			{
				MessageBox.Show(iPhoneBackupExtractor.Program.PreviewLimitMessage);
			}
			try
			{
				// The vCard output path is the chosen folder plus a string-table name; the count
				// is 0 when registered, PreviewCount otherwise.
				SqliteSerialisationHelper.DumpContactsToVCards(folderBrowserDialog.SelectedPath + Path.DirectorySeparatorChar + StringTable.Get(22942), openFileDialog.FileName, iPhoneBackupExtractor.Program.IsRegistered ? 0 : iPhoneBackupExtractor.Program.PreviewCount);
			}
			catch (UnderlyingSqliteException ex)
			{
				iPhoneBackupExtractor.Program.ReportError(ex);
				MessageBox.Show(StringTable.Get(22962));
			}
			catch (MissingPListBackupContentsException ex)
			{
				MessageBox.Show(string.Format(StringTable.Get(23146), ex.Message));
			}
			catch (FileNotFoundException)
			{
				// Must stay ahead of the IOException handler for the same derivation reason as in
				// the calendar handler.
				MessageBox.Show(StringTable.Get(23270) + AppleSqliteHelper.GetPertinentDll() + StringTable.Get(23302));
			}
			catch (IOException ex)
			{
				MessageBox.Show(string.Format(StringTable.Get(23486), ex.Message));
			}
			catch (UnauthorizedAccessException ex)
			{
				MessageBox.Show(string.Format(StringTable.Get(23576), ex.Message));
			}
			catch (BadImageFormatException)
			{
				MessageBox.Show(StringTable.Get(23666) + AppleSqliteHelper.GetPertinentDll() + StringTable.Get(23698));
			}
		}

		/// <summary>
		/// Exports from currentCatalogue instead of a chosen file, so only the folder dialog
		/// appears.
		/// </summary>
		private void exportContactsToolStripMenuItem_Click(
			object sender
			,EventArgs e
		)
		{
			if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			if (!iPhoneBackupExtractor.Program.IsRegistered)
			{
				MessageBox.Show(iPhoneBackupExtractor.Program.PreviewLimitMessage);
			}
			try
			{
				// Uses the same count rule as the file conversions.
				currentCatalogue.DumpContactsToVCards(folderBrowserDialog.SelectedPath + Path.DirectorySeparatorChar + StringTable.Get(23882), iPhoneBackupExtractor.Program.IsRegistered ? 0 : iPhoneBackupExtractor.Program.PreviewCount);
			}
			catch (UnderlyingSqliteException ex)
			{
				iPhoneBackupExtractor.Program.ReportError(ex);
				MessageBox.Show(StringTable.Get(23902));
			}
			catch (MissingPListBackupContentsException ex)
			{
				MessageBox.Show(string.Format(StringTable.Get(24086), ex.Message));
			}
			catch (FileNotFoundException)
			{
				MessageBox.Show(StringTable.Get(24206) + AppleSqliteHelper.GetPertinentDll() + StringTable.Get(24238));
			}
			catch (IOException ex)
			{
				MessageBox.Show(string.Format(StringTable.Get(24422), ex.Message));
			}
			catch (UnauthorizedAccessException ex)
			{
				MessageBox.Show(string.Format(StringTable.Get(24512), ex.Message));
			}
			catch (BadImageFormatException)
			{
				MessageBox.Show(StringTable.Get(24602) + AppleSqliteHelper.GetPertinentDll() + StringTable.Get(24634));
			}
		}

		/// <summary>
		/// Unlike the other exports, this shows no notice for unregistered users.
		/// </summary>
		private void exportLocationDataToolStripMenuItem_Click(
			object sender
			,EventArgs e
		)
		{
			if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			try
			{
				// When not registered, this passes MinimumCount rather than PreviewCount.
				currentCatalogue.DumpLocationDataToCsv(folderBrowserDialog.SelectedPath + Path.DirectorySeparatorChar + StringTable.Get(24818), iPhoneBackupExtractor.Program.IsRegistered ? 0 : iPhoneBackupExtractor.Program.MinimumCount);
			}
			catch (UnderlyingSqliteException ex)
			{
				iPhoneBackupExtractor.Program.ReportError(ex);
				MessageBox.Show(StringTable.Get(24848));
			}
			catch (MissingPListBackupContentsException ex)
			{
				MessageBox.Show(string.Format(StringTable.Get(25032), ex.Message));
			}
			catch (FileNotFoundException)
			{
				// Again placed before IOException so this more specific handler is reachable.
				MessageBox.Show(StringTable.Get(25162) + AppleSqliteHelper.GetPertinentDll() + StringTable.Get(25194));
			}
			catch (IOException ex)
			{
				MessageBox.Show(string.Format(StringTable.Get(25378), ex.Message));
			}
			catch (UnauthorizedAccessException ex)
			{
				MessageBox.Show(string.Format(StringTable.Get(25468), ex.Message));
			}
			catch (BadImageFormatException)
			{
				MessageBox.Show(StringTable.Get(25558) + AppleSqliteHelper.GetPertinentDll() + StringTable.Get(25590));
			}
		}
	}
}
