/*
 * Handlers on the main form that pick a backup catalogue, restore the selected files and export
 * texts, calendar events and call history. A restore goes RestoreFilesToFolder, then
 * ExecuteRestore, then the background worker's DoWork, ProgressChanged and Completed handlers. The
 * form fields backupFiles, currentPath and currentIndex pass the work from one step to the next,
 * and comboBoxBackups stays disabled from the start of a restore until the Completed handler runs.
 * In preview mode the file list is cut to PreviewCount, and the export handlers pass PreviewCount
 * instead of 0.
 */
using PelroBex.Util;
using Zallarex.iPhoneBE.Data;
using Zallarex.iPhoneBE.Data.Crypt;
using Zallarex.iPhoneBE.SQL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Zallarex.iPhoneBE.Forms
{
	public partial class FormMain : System.Windows.Forms.Form
	{
		#region Event handlers

		/// <summary>
		/// Handles a new choice in the backup combo box, where the last item is the "Open another
		/// folder..." entry. Choosing it adds the picked folder as a new catalogue. Every path
		/// except an empty catalogue ends in LoadBackupCatalogues.
		/// </summary>
		private void Catalogue_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BackupCatalogue backupCatalogue;

			// Disable catalogue until we exit out
			comboBoxBackups.Enabled = false;

			// The last "Open another folder..."?
			if (comboBoxBackups.SelectedIndex == comboBoxBackups.Items.Count - 1)
			{
				// Start at the desktop if no folder was chosen yet
				if (folderBrowserDialog.SelectedPath.Length == 0)
				{
					folderBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
				}

				// Show folder browser
				if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
				{
					// Reset selection
					comboBoxBackups.SelectedIndex = 0;
				}
				else
				{
					// Create catalogue; a folder with no readable Manifest.mbdb holds no backup
					try
					{
						// The constructor reads the chosen folder; InvalidMbdbException is turned
						// into a null catalogue so that it is handled like an empty one below.
						backupCatalogue = new BackupCatalogue(folderBrowserDialog.SelectedPath);
					}
					catch (InvalidMbdbException)
					{
						backupCatalogue = null;
					}

					// Any content?
					if (backupCatalogue == null || backupCatalogue.GetFileCount() == 0)
					{
						MessageBox.Show("Catalogue was empty", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						// The early return skips LoadBackupCatalogues, so the combo box has to be
						// enabled again here.
						comboBoxBackups.Enabled = true;
						return;
					}

					// This counts as a select - add and select
					comboBoxBackups.Items.Insert(comboBoxBackups.Items.Count - 1, backupCatalogue);
					// The new entry goes just before "Open another folder...", which stays last:
					// with items [A, B, Open] the insert at index 2 gives [A, B, New, Open], and
					// index Count - 2 = 2 selects New.
					comboBoxBackups.SelectedIndex = comboBoxBackups.Items.Count - 2;
				}
			}

			LoadBackupCatalogues();
		}

		/// <summary>
		/// Prepares the form for a restore and saves the list and destination in fields that the
		/// background worker reads later. In preview mode it only shows the shortened list and
		/// never calls ExecuteRestore.
		/// </summary>
		private void RestoreFilesToFolder(List<BackupFile> files, string restoreFolder)
		{
			// Disable catalogue until we exit out
			comboBoxBackups.Enabled = false;

			// Hide the other boxes
			panelFiles.Visible = false;
			// All panels except panelWait are hidden while the restore runs.
			panelBackupInfo.Visible = false;
			panelPassword.Visible = false;
			panelDeviceInfo.Visible = false;

			backupFiles = files;
			currentPath = restoreFolder;

			// The bar is set to 0 before panelWait is shown, so the bar from an earlier run does
			// not flash up.
			this.UpdateProgress(0);

			// Now show the progress bar
			panelWait.Visible = true;

			// Trial mode - if the list is longer than the preview allows, then shorten it
			if (!iPhoneBackupExtractor.Program.IsRegistered)
			{
				// Show the items to be restored
				if (backupFiles.Count > iPhoneBackupExtractor.Program.PreviewCount)
				{
					// For example, with 50 selected files and a PreviewCount of 10, only the first
					// 10 are kept.
					backupFiles = backupFiles.GetRange(0, iPhoneBackupExtractor.Program.PreviewCount);
				}

				// Show the restore files
				MessageBox.Show(string.Format("The free preview shows the following files, but does not actually restore them:", iPhoneBackupExtractor.Program.PreviewCount));

				// Show the restoration
				this.labelWaitStatus.Text = "Preview";
				// The preview path returns here, so no file is restored and the background worker
				// is not started.
				this.timer.Start();
				return;
			}

			this.ExecuteRestore();
		}

		/// <summary>
		/// Sets the status text and starts the worker. RunWorkerAsync throws if the worker is
		/// already busy, so a new restore can only start after the last one has completed.
		/// </summary>
		private void ExecuteRestore()
		{
			this.labelWaitStatus.Text = "Status: Restoring " + StringHelper.NicelyFormatNumber(this.backupFiles.Count) + " items";
			this.UpdateProgress(0);

			// Restore in the background
			this.backgroundWorker1.RunWorkerAsync();
		}

		/// <summary>
		/// Runs on the worker thread and restores the files one at a time. Each failure asks the
		/// user to Abort, Retry or Ignore. currentIndex counts the files handled, restored or
		/// skipped, and the Completed handler reads it afterwards.
		/// </summary>
		private void BackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
		{
			this.currentIndex = 0;

			try
			{
				foreach (BackupFile file in this.backupFiles)
				{
					// Ask what the user wants to do
					bool done = false;
					// done is true only after the user picks Retry, which repeats the same file. A
					// successful restore leaves it false and the loop ends.
					do
					{
						try
						{
							// Job done
							done = false;

							// Restore this file
							RestorationHelper.RestoreFile(file, this.currentPath);
						}
						catch (RestorationException restoreException)
						{
							// Ask the user what they want to do
							DialogResult result =
								MessageBox.Show(
									"Couldn't restore the file '" + file.Filename + "'.\r\n" +
									restoreException.Message +
									"\r\n\r\nAbort aborts the whole restoration process.\r\n" +
									"Retry tries again, if for example you've been messing around with the external drive in the background.\r\n" +
									"Ignore skips this file and carries on with the rest.",
									"Error restoring content",
									MessageBoxButtons.AbortRetryIgnore);

							// Abort
							if (result == DialogResult.Abort)
							{
								// Abort leaves DoWork at once, so no more progress is reported and
								// currentIndex stays at the number of files handled before this
								// one.
								return;
							}
							else if (result == DialogResult.Ignore)
							{
								// Continue
								continue;
							}

							// Retry
							done = true;
						}
					} while (done);

					// Report progress
					this.backgroundWorker1.ReportProgress(100 * ++this.currentIndex / backupFiles.Count);
				}
			}
			catch (Exception exception)
			{
				// Any exception other than a RestorationException ends the whole loop and is shown
				// through RestorationHelper.
				RestorationHelper.ShowThreadException(exception);
			}
		}

		/// <summary>
		/// Runs on the UI thread when ReportProgress is called, so the progress control can be
		/// updated safely here.
		/// </summary>
		private void BackgroundWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			this.UpdateProgress(e.ProgressPercentage);
		}

		/// <summary>
		/// Runs on the UI thread after DoWork ends, whether it finished, was aborted or threw. It
		/// builds the summary from currentIndex and backupFiles.Count and then enables the
		/// catalogue combo box again.
		/// </summary>
		private void BackgroundWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// New list box
			string[] strings = new string[13];

			// Report results
			strings[0] = StringHelper.NicelyFormatNumber(currentIndex);
			// The pieces are joined in array order by String.Concat below.
			strings[1] = " file";
			strings[2] = StringHelper.NicelyFormatNumber(backupFiles.Count);
			strings[3] = " of ";
			// The wording depends on whether more than one file was in the list: one of the two
			// phrases is empty.
			strings[4] = this.backupFiles.Count > 1 ? "the selected files have" : "";
			strings[5] = this.backupFiles.Count > 1 ? "" : "the selected file has";
			strings[6] = Environment.NewLine;
			strings[7] = Environment.NewLine;
			strings[8] = "Files are expanded at ";
			strings[9] = this.backupFiles.Count > 1 ? "~" : "";
			strings[10] = "\\Zallarex Backups\\";
			strings[11] = folderBrowserDialog.SelectedPath;
			strings[12] = "\\.";

			// Show the message
			MessageBox.Show(String.Concat(strings));

			// Show the catalogue again
			this.ShowCatalogue(currentCatalogue);

			// Re-enable catalogue
			comboBoxBackups.Enabled = true;
		}

		/// <summary>
		/// Opens the registration dialog as a modal window.
		/// </summary>
		private static void BackgroundWorkerCompletedForTrial(object sender, object e)
		{
			// Registration
			new FormRegister().ShowDialog();
		}

		/// <summary>
		/// Keeps pathList in step with the ticked leaf nodes, using each node's Name as the path.
		/// The Contains checks stop a path from being added twice or removed when it is not there.
		/// </summary>
		private void treeViewFiles_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Add to file list if ticked
			if (e.Node.Checked && e.Node.Nodes.Count == 0 && !pathList.Contains(e.Node.Name))
			{
				// Only nodes without children add or remove a path themselves; a node with
				// children passes its state down through SetChildren.
				this.pathList.Add(e.Node.Name);
			}
			// Remove from file list which have been cleared
			else if (!e.Node.Checked && e.Node.Nodes.Count == 0 && pathList.Contains(e.Node.Name))
			{
				pathList.Remove(e.Node.Name);
			}
			else
			{
				// Check all child nodes
				RestorationHelper.SetChildren(e.Node.Nodes, e.Node.Checked, pathList);
			}

			// Show how many are selected
			this.labelFilesStatus.Text = StringHelper.NicelyFormatNumber(pathList.Count) + " selected of " + StringHelper.NicelyFormatNumber(this.currentCatalogue.GetFileCount()) + " found in backup";

			// Enable the restore button if we have some files in our list
			this.buttonExtractFiles.Enabled = this.pathList.Count > 0;
		}

		/// <summary>
		/// Opens the registration dialog as a modal window.
		/// </summary>
		private static void Register_Click(object sender, object e)
		{
			new FormRegister().ShowDialog();
		}

		#endregion

		/// <summary>
		/// Opens the site in the system's default handler for the http URL.
		/// </summary>
		private static void VisitWebsite_Click(object sender, object e)
		{
			// Show website
			Process.Start("http://" + iPhoneBackupExtractor.Program.WebsiteHost);
		}

		/// <summary>
		/// Opens the backup catalogues folder in the shell, or shows a message instead if the
		/// folder does not exist.
		/// </summary>
		private static void ShowBackupFolder_Click(object sender, object e)
		{
			// If no catalogue, then don't allow this
			if (!new DirectoryInfo(BackupCatalogue.GetBackupCataloguesPath()).Exists)
			{
				MessageBox.Show(string.Format("You do not have a local backup of your iPhone yet.  Please create one first by restarting iTunes.\r\nFor more information refer to 'Backups' in the help files.", BackupCatalogue.GetBackupCataloguesPath()), "Local backup not found", MessageBoxButtons.OK);
				return;
			}

			// Show a backup (if any exist)
			Process.Start(BackupCatalogue.GetBackupCataloguesPath());
		}

		/// <summary>
		/// The button text shows whether the typed password was verified against the current
		/// catalogue.
		/// </summary>
		private void buttonVerify_Click(object sender, EventArgs e)
		{
			buttonVerify.Text = VerifyiPhoneBackupPassword.Verify(currentCatalogue, textBoxPassword.Text) ? "Verified" : "Verify";
		}

		private void textBoxPassword_TextChanged(object sender, EventArgs e)
		{
			// A password can only be checked once one has been typed.
			buttonVerify.Enabled = textBoxPassword.Text.Length > 0;
		}

		/// <summary>
		/// Restores the catalogue's photos through the same path as a file restore, so preview
		/// limits apply the same way.
		/// </summary>
		private void RestorePhotos_Click(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Get destination
			if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			// Perform restoration
			this.RestoreFilesToFolder(currentCatalogue.GetPhotos(), folderBrowserDialog.SelectedPath);
		}

		/// <summary>
		/// Exports text messages to texts.csv in the chosen folder. The count passed is 0 when
		/// registered and PreviewCount otherwise.
		/// </summary>
		private void RestoreText_Click(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Get destination
			if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			// Are you registered?
			if (!iPhoneBackupExtractor.Program.IsRegistered)
			{
				MessageBox.Show(iPhoneBackupExtractor.Program.PreviewLimitMessage);
			}

			// Perform restoration
			try
			{
				// Path.DirectorySeparatorChar joins the folder and the file name.
				currentCatalogue.DumpSmsToCsv(folderBrowserDialog.SelectedPath + Path.DirectorySeparatorChar + "texts.csv", iPhoneBackupExtractor.Program.IsRegistered ? 0 : iPhoneBackupExtractor.Program.PreviewCount);
			}
			catch (UnderlyingSqliteException ex)
			{
				iPhoneBackupExtractor.Program.ReportError(ex);
				MessageBox.Show("Message database is corrupt or incompatible");
			}
			catch (MissingPListBackupContentsException mpblce)
			{
				MessageBox.Show(string.Format("Error trying to extract the Database from the backup: {0}", mpblce.Message));
			}
			catch (FileNotFoundException)
			{
				// FileNotFoundException derives from IOException, so its catch must come before
				// the IOException one or it would never be reached.
				MessageBox.Show("The Operating System requires the improbable DLL (" + AppleSqliteHelper.GetPertinentDll() + ") which didn't seem to be available.  Try reinstalling the software.");
			}
			catch (IOException ioe)
			{
				MessageBox.Show(string.Format("The software was unable to access the files.  This may be because the drive is incorrect, has been unplugged or they are already opened.  It may also be an second OS or SQL issue: {0}", ioe.Message));
			}
			catch (UnauthorizedAccessException uae)
			{
				MessageBox.Show(string.Format("This Operating System does not provide us with the security permissions to work with folders and files in this way.  It may also be an second OS or SQL issue: {0}", uae.Message));
			}
			catch (BadImageFormatException)
			{
				MessageBox.Show("The Operating System found the DLL (" + AppleSqliteHelper.GetPertinentDll() + ") but couldn't recognise it.  You may need to install wahtever Microsoft thinks you need (normally .NET).");
			}
		}

		/// <summary>
		/// Exports calendar events to events.ical in the chosen folder, using the same limit and
		/// error handling as the text export. It does not read e, so CalendarLinkClicked can pass
		/// null.
		/// </summary>
		private void EventslinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Get destination
			if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			// Are you registered?
			if (!iPhoneBackupExtractor.Program.IsRegistered)
			{
				MessageBox.Show(iPhoneBackupExtractor.Program.PreviewLimitMessage);
			}

			// Perform restoration
			try
			{
				currentCatalogue.DumpCalendarToIcal(folderBrowserDialog.SelectedPath + Path.DirectorySeparatorChar + "events.ical", iPhoneBackupExtractor.Program.IsRegistered ? 0 : iPhoneBackupExtractor.Program.PreviewCount);
			}
			catch (UnderlyingSqliteException ex)
			{
				// Only SQLite failures are sent to ReportError; the other exceptions are only
				// shown to the user.
				iPhoneBackupExtractor.Program.ReportError(ex);
				MessageBox.Show("Calendar database is corrupt or incompatible");
			}
			catch (MissingPListBackupContentsException mpblce)
			{
				MessageBox.Show(string.Format("Error trying to extract the Database from the backup: {0}", mpblce.Message));
			}
			catch (FileNotFoundException)
			{
				MessageBox.Show("The Operating System requires the improbable DLL (" + AppleSqliteHelper.GetPertinentDll() + ") which didn't seem to be available.  Try reinstalling the software.");
			}
			catch (IOException ioe)
			{
				MessageBox.Show(string.Format("The software was unable to access the files.  This may be because the drive is incorrect, has been unplugged or they are already opened.  It may also be an second OS or SQL issue: {0}", ioe.Message));
			}
			catch (UnauthorizedAccessException uae)
			{
				MessageBox.Show(string.Format("This Operating System does not provide us with the security permissions to work with folders and files in this way.  It may also be an second OS or SQL issue: {0}", uae.Message));
			}
			catch (BadImageFormatException)
			{
				MessageBox.Show("The Operating System found the DLL (" + AppleSqliteHelper.GetPertinentDll() + ") but couldn't recognise it.  You may need to install wahtever Microsoft thinks you need (normally .NET).");
			}
		}

		private void CalendarLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// This forwards to EventslinkLabel_LinkClicked with null event args, so that handler must not
			// depend on e.
			EventslinkLabel_LinkClicked(sender, null);
		}

		/// <summary>
		/// Exports call history to calls.csv in the chosen folder, using the same limit rule and
		/// the same catch order as the other export handlers.
		/// </summary>
		private void CallHistory_Click(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Get destination
			if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			// Are you registered?
			if (!iPhoneBackupExtractor.Program.IsRegistered)
			{
				MessageBox.Show(iPhoneBackupExtractor.Program.PreviewLimitMessage);
			}

			// Perform restoration
			try
			{
				currentCatalogue.DumpHistoryToCsv(folderBrowserDialog.SelectedPath + Path.DirectorySeparatorChar + "calls.csv", iPhoneBackupExtractor.Program.IsRegistered ? 0 : iPhoneBackupExtractor.Program.PreviewCount);
			}
			catch (UnderlyingSqliteException ex)
			{
				iPhoneBackupExtractor.Program.ReportError(ex);
				MessageBox.Show("Call history database is corrupt or incompatible");
			}
			catch (MissingPListBackupContentsException mpblce)
			{
				MessageBox.Show(string.Format("Error trying to extract the Database from the backup: {0}", mpblce.Message));
			}
			catch (FileNotFoundException)
			{
				MessageBox.Show("The Operating System requires the improbable DLL (" + AppleSqliteHelper.GetPertinentDll() + ") which didn't seem to be available.  Try reinstalling the software.");
			}
			catch (IOException ioe)
			{
				MessageBox.Show(string.Format("The software was unable to access the files.  This may be because the drive is incorrect, has been unplugged or they are already opened.  It may also be an second OS or SQL issue: {0}", ioe.Message));
			}
			catch (UnauthorizedAccessException uae)
			{
				MessageBox.Show(string.Format("This Operating System does not provide us with the security permissions to work with folders and files in this way.  It may also be an second OS or SQL issue: {0}", uae.Message));
			}
			catch (BadImageFormatException)
			{
				MessageBox.Show("The Operating System found the DLL (" + AppleSqliteHelper.GetPertinentDll() + ") but couldn't recognise it.  You may need to install wahtever Microsoft thinks you need (normally .NET).");
			}
		}
	}
}
