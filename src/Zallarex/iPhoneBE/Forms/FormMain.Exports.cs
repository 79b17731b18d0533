/*
 * Event handlers on the main form that export backup data, plus a progress timer and menu items
 * that forward to other handlers. Each export picks a source database where one is needed, then an
 * output folder, and warns unregistered users about the preview limit. It then calls a dump
 * routine with a path built from the chosen folder and a fixed name, plus a count of 0 when
 * registered or PreviewCount otherwise. Known failures become message boxes. The CSV and vCard
 * exports from currentCatalogue skip the source picker and need a catalogue already loaded.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Zallarex.iPhoneBE.Data;
using Zallarex.iPhoneBE.SQL;

namespace Zallarex.iPhoneBE.Forms
{
    public partial class FormMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Exports the call history database the user picks to a CSV file in a chosen folder.
        /// Cancelling either dialog returns before anything is written.
        /// </summary>
        void CallHistoryToCSVExtraction(object sender, EventArgs e)
        {
            // The Filter is set on each use because openFileDialog is shared by several handlers, and
            // each one wants a different file type.
            openFileDialog.Filter = CallHistoryFileFilter;
            // The source file is chosen first, so openFileDialog.FileName is set by the time the
            // dump runs.
            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // The preview notice is informational only: the handler does not return, so an
            // unregistered user still gets an export, limited by PreviewCount.
            if (!iPhoneBackupExtractor.Program.IsRegistered)
            {
                MessageBox.Show(iPhoneBackupExtractor.Program.PreviewLimitMessage);
            }

            // The output path joins the chosen folder and a fixed name with the platform
            // separator. For example, "D:\out" becomes "D:\out\call-history.csv". Any existing
            // file of that name is left to the dump routine.
            try
            {
                // Dump to CSV...
                SqliteSerialisationHelper.DumpHistoryToCsv(folderBrowserDialog.SelectedPath + Path.DirectorySeparatorChar + "call-history.csv", openFileDialog.FileName, iPhoneBackupExtractor.Program.IsRegistered ? 0 : iPhoneBackupExtractor.Program.PreviewCount);
            }
            catch (UnderlyingSqliteException ex)
            {
                // Only database failures go to ReportError. The other handlers below only show a
                // message to the user.
                iPhoneBackupExtractor.Program.ReportError(ex);
                MessageBox.Show("Call history database is corrupt or incompatible");
            }
            catch (MissingPListBackupContentsException ex)
            {
                MessageBox.Show(string.Format("Backup info is missing needed data: '{0}'", ex.Message));
            }
            catch (FileNotFoundException)
            {
                // This catch must come before the IOException one, because FileNotFoundException
                // derives from IOException. In the reverse order C# rejects the later catch as
                // unreachable.
                MessageBox.Show("iTunes backup location could not be automatically detected. Please double-check your system. The iPhone Backup Extractor requires that " + AppleSqliteHelper.GetPertinentDll() + " be installed.");
            }
            catch (IOException ex)
            {
                // Catches the remaining I/O failures, such as a full disk or a locked file, after
                // the file-not-found case has been handled above.
                MessageBox.Show(string.Format("Error writing file: {0}", ex.Message));
            }
            catch (UnauthorizedAccessException ex)
            {
                // UnauthorizedAccessException is not an IOException, so write failures caused by
                // permissions land here instead.
                MessageBox.Show(string.Format("Error writing file (maybe try writing to a different location/drive): {0}", ex.Message));
            }
            catch (BadImageFormatException)
            {
                // Raised when the native library found has the wrong bitness for this process.
                MessageBox.Show("\"" + AppleSqliteHelper.GetPertinentDll() + " is located, but couldn't be used. Are you on a 64-bit system using 32-bit iPhone Backup Extractor? If so, please install the 64-bit version instead.");
            }
        }

        /// <summary>
        /// Does the same as the call-history export, for a messages database. The output name is
        /// passed without an extension, and how it is used is up to DumpSmsToCsv.
        /// </summary>
        void MessagesToCSVExtraction(object sender, EventArgs e)
        {
            // The filter accepts any .db file, so nothing here checks that the chosen file really
            // holds messages. A mismatched file shows up through the catches below.
            openFileDialog.Filter = "Text Messages - Single Table (sms.db)|*.db";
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
                // Dump to CSV...
                SqliteSerialisationHelper.DumpSmsToCsv(folderBrowserDialog.SelectedPath + Path.DirectorySeparatorChar + "sms-single-csvs", openFileDialog.FileName, iPhoneBackupExtractor.Program.IsRegistered ? 0 : iPhoneBackupExtractor.Program.PreviewCount);
            }
            catch (UnderlyingSqliteException ex)
            {
                iPhoneBackupExtractor.Program.ReportError(ex);
                MessageBox.Show("Message database is corrupt or incompatible");
            }
            catch (MissingPListBackupContentsException ex)
            {
                MessageBox.Show(string.Format("Backup info is missing needed data: '{0}'", ex.Message));
            }
            catch (FileNotFoundException)
            {
                MessageBox.Show("iTunes backup location could not be automatically detected. Please double-check your system. The iPhone Backup Extractor requires that " + AppleSqliteHelper.GetPertinentDll() + " be installed.");
            }
            catch (IOException ex)
            {
                MessageBox.Show(string.Format("Error writing file: {0}", ex.Message));
            }
            catch (UnauthorizedAccessException ex)
            {
                MessageBox.Show(string.Format("Error writing file (maybe try writing to a different location/drive): {0}", ex.Message));
            }
            catch (BadImageFormatException)
            {
                MessageBox.Show("\"" + AppleSqliteHelper.GetPertinentDll() + " is located, but couldn't be used. Are you on a 64-bit system using 32-bit iPhone Backup Extractor? If so, please install the 64-bit version instead.");
            }
        }

        /// <summary>
        /// Advances the simulated progress by one step per tick, so a run from 0 finishes after 100
        /// ticks. The tick interval sets how long that takes.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            progressValue++;
            // The bar is updated before the limit check, so the user sees 100 before the reset.
            UpdateProgress(progressValue);

            // Uses >= rather than == so that a value already past 100 still ends the run instead
            // of counting on.
            if (progressValue >= 100)
            {
                // The counter is reset to 0 before the trial ends, so a later timer start begins
                // from an empty bar.
                progressValue = 0;
                timer.Stop();
                // The trial's end runs after Stop, so a tick cannot fire it a second time: the
                // registration dialog, then the backup is shown again.
                BackgroundWorkerCompletedForTrial(this, null);
                // The catalogue is shown again after the trial dialog, using whatever
                // currentCatalogue holds at that moment.
                ShowCatalogue(currentCatalogue);
            }
        }

        /// <summary>
        /// Exiting the application closes every form, not just this one.
        /// </summary>
        private static void closeButton_Click(object sender, object e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Lets the menu entry behave the same as the restore-text control by passing the same
        /// sender and null event args.
        /// </summary>
        void menuExportTexts_Click(object sender, EventArgs e)
        {
            RestoreText_Click(sender, null);
        }

        /// <summary>
        /// No source file is picked here. The data comes from currentCatalogue, so only the output folder
        /// dialog is shown.
        /// </summary>
        void ContactsToCSVExtraction(object sender, EventArgs e)
        {
            // Without a source picker, currentCatalogue must already be loaded. A null catalogue
            // raises a NullReferenceException, which none of these catches handle.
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
                // Writes to a "contacts_csv" name inside the chosen folder, with the same count
                // argument as the other exports.
                currentCatalogue.DumpContactsToCsv(folderBrowserDialog.SelectedPath + Path.DirectorySeparatorChar + "contacts_csv", iPhoneBackupExtractor.Program.IsRegistered ? 0 : iPhoneBackupExtractor.Program.PreviewCount);
            }

            catch (UnderlyingSqliteException ex)
            {
                iPhoneBackupExtractor.Program.ReportError(ex);
                
                MessageBox.Show("Contact database is corrupt or incompatible.");
            }
            catch (MissingPListBackupContentsException ex)
            {
                MessageBox.Show(string.Format("Backup info is missing needed data: '{0}'", ex.Message));

            }
            catch (FileNotFoundException)
            {
                MessageBox.Show("iTunes backup location could not be automatically detected. Please double-check your system. The iPhone Backup Extractor requires that " + AppleSqliteHelper.GetPertinentDll() + " be installed.");
            }
            catch (IOException ex)
            {
                MessageBox.Show(string.Format("Error writing file: {0}", ex.Message));
            }
            catch (UnauthorizedAccessException ex)
            {
                MessageBox.Show(string.Format("Error writing file (maybe try writing to a different location/drive): {0}", ex.Message));
            }
            catch (BadImageFormatException)
            {
                MessageBox.Show("\"" + AppleSqliteHelper.GetPertinentDll() + " is located, but could't be used. Are you on a 64-bit system using 32-bit iPhone Backup Extractor? If so, please install the 64-bit version instead.");
            }
        }

        /// <summary>
        /// Like the contacts export, only the output folder is chosen. The source comes from
        /// currentCatalogue.
        /// </summary>
        void CalendarToCSVExtraction(object sender, EventArgs e)
        {
            if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // As in the other exports, the notice does not stop the calendar export from running.
            if (!iPhoneBackupExtractor.Program.IsRegistered)
            {
                MessageBox.Show(iPhoneBackupExtractor.Program.PreviewLimitMessage);
            }

            try
            {
                currentCatalogue.DumpCalendarToCsv(folderBrowserDialog.SelectedPath + Path.DirectorySeparatorChar + "calendar_csv", iPhoneBackupExtractor.Program.IsRegistered ? 0 : iPhoneBackupExtractor.Program.PreviewCount);
            }
            catch (UnderlyingSqliteException ex)
            {
                iPhoneBackupExtractor.Program.ReportError(ex);
                MessageBox.Show("Calendar database is corrupt or incompatible");
            }
            catch (MissingPListBackupContentsException ex)
            {
                MessageBox.Show(string.Format("Backup info is missing needed data: '{0}'", ex.Message));
            }
            catch (FileNotFoundException)
            {
                MessageBox.Show("iTunes backup location could not be automatically detected. Please double-check your system. The iPhone Backup Extractor requires that " + AppleSqliteHelper.GetPertinentDll() + " be installed.");
            }
            catch (IOException ex)
            {
                MessageBox.Show(string.Format("Error writing file: {0}", ex.Message));
            }
            catch (UnauthorizedAccessException ex)
            {
                MessageBox.Show(string.Format("Error writing file (maybe try writing to a different location/drive): {0}", ex.Message));
            }
            catch (BadImageFormatException)
            {
                MessageBox.Show("\"" + AppleSqliteHelper.GetPertinentDll() + " is located, but couldn't be used. Are you on a 64-bit system using 32-bit iPhone Backup Extractor? If so, please install the 64-bit version instead.");
            }
        }

        /// <summary>
        /// The menu items from here on forward to existing link or button handlers with null event
        /// args, so those handlers must not depend on e.
        /// </summary>
        void menuExportCalls_Click(object sender, EventArgs e)
        {
            CallHistory_Click(sender, null);
        }

        void menuExportNotes_Click(object sender, EventArgs e)
        {
            DumpNotesLinkClicked(sender, null);
        }

        void menuExportPhotos_Click(object sender, EventArgs e)
        {
            RestorePhotos_Click(sender, null);
        }

        void menuExportVoicemails_Click(object sender, EventArgs e)
        {
            DumpVoicemailLinkClicked(sender, null);
        }

        void menuExportVoiceMemos_Click(object sender, EventArgs e)
        {
            DumpRecordingsLinkClicked(sender, null);
        }

        /// <summary>
        /// Static, so it can only reach static members. Register_Click must therefore be static
        /// too.
        /// </summary>
        private static void menuHelpRegister_Click(object sender, object e)
        {
            Register_Click(sender, null);
        }

        /// <summary>
        /// Also static, forwarding to ShowBackupFolder_Click, which in turn must be static.
        /// </summary>
        private static void menuHelpBackupFolder_Click(object sender, object e)
        {
            ShowBackupFolder_Click(sender, null);
        }

        /// <summary>
        /// Writes contacts from currentCatalogue as vCards into "contacts_vcard". Only the output folder
        /// is chosen.
        /// </summary>
        void ContactsToVCardExtraction(object sender, EventArgs e)
        {
            // Follows the same flow as the contacts CSV export but writes vCards. The two can be
            // run into the same folder because their output names differ.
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
                currentCatalogue.DumpContactsToVCard(folderBrowserDialog.SelectedPath + Path.DirectorySeparatorChar + "contacts_vcard", iPhoneBackupExtractor.Program.IsRegistered ? 0 : iPhoneBackupExtractor.Program.PreviewCount);
            }
            catch (UnderlyingSqliteException ex)
            {
                iPhoneBackupExtractor.Program.ReportError(ex);
                MessageBox.Show("Contact database is corrupt or incompatible.");
            }
            catch (MissingPListBackupContentsException ex)
            {
                MessageBox.Show(string.Format("Backup info is missing needed data: '{0}'", ex.Message));
            }
            catch (FileNotFoundException)
            {
                MessageBox.Show("iTunes backup location could not be automatically detected. Please double-check your system. The iPhone Backup Extractor requires that " + AppleSqliteHelper.GetPertinentDll() + " be installed.");
            }
            catch (IOException ex)
            {
                MessageBox.Show(string.Format("Error writing file: {0}", ex.Message));
            }
            catch (UnauthorizedAccessException ex)
            {
                MessageBox.Show(string.Format("Error writing file (maybe try writing to a different location/drive): {0}", ex.Message));
            }
            catch (BadImageFormatException)
            {
                MessageBox.Show("\"" + AppleSqliteHelper.GetPertinentDll() + " is located, but couldn't be used. Are you on a 64-bit system using 32-bit iPhone Backup Extractor? If so, please install the 64-bit version instead.");
            }
        }

        void menuExportVideos_Click(object sender, EventArgs e)
        {
            DumpVideosLinkClicked(sender, null);
        }

        /// <summary>
        /// Reads an address book database the user picks and writes vCards to a
        /// "contacts_single_vcard" name. This differs from ContactsToVCardExtraction, which reads
        /// from currentCatalogue.
        /// </summary>
        void ContactsToSingleVCardExtraction(object sender, EventArgs e)
        {
            // The filter is set again because another handler may have changed it since.
            openFileDialog.Filter = "Address Book (AddressBook.sqlitedb)|*.sqlitedb";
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

            // The source comes from openFileDialog.FileName and not from currentCatalogue, so this
            // export works without a loaded backup.
            try
            {
                // Dump to VCard...
                SqliteSerialisationHelper.DumpContactsToVCard(folderBrowserDialog.SelectedPath + Path.DirectorySeparatorChar + "contacts_single_vcard", openFileDialog.FileName, iPhoneBackupExtractor.Program.IsRegistered ? 0 : iPhoneBackupExtractor.Program.PreviewCount);
            }
            catch (UnderlyingSqliteException ex)
            {
                // The same contact-database message as the catalogue exports, though here the file
                // came straight from the user's pick.
                iPhoneBackupExtractor.Program.ReportError(ex);
                MessageBox.Show("Contact database is corrupt or incompatible.");
            }
            catch (MissingPListBackupContentsException ex)
            {
                MessageBox.Show(string.Format("Backup info is missing needed data: '{0}'", ex.Message));

            }
            catch (FileNotFoundException)
            {
                MessageBox.Show("iTunes backup location could not be automatically detected. Please double-check your system. The iPhone Backup Extractor requires that " + AppleSqliteHelper.GetPertinentDll() + " be installed.");
            }
            catch (IOException ex)
            {
                MessageBox.Show(string.Format("Error writing file: {0}", ex.Message));
            }
            catch (UnauthorizedAccessException ex)
            {
                MessageBox.Show(string.Format("Error writing file (maybe try writing to a different location/drive): {0}", ex.Message));
            }
            catch (BadImageFormatException)
            {
                MessageBox.Show("\"" + AppleSqliteHelper.GetPertinentDll() + " is located, but couldn't be used. Are you on a 64-bit system using 32-bit iPhone Backup Extractor? If so, please install the 64-bit version instead.");
            }
        }
    }
}
