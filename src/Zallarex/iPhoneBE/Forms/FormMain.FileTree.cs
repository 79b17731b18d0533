/*
 * Exports notes, voicemail, videos and recordings from the current catalogue, or notes, contacts
 * and calendar from a database file the user picks, into a folder the user chooses. It also builds
 * each catalogue's file tree on a background worker, draws loading progress as a grid of icons
 * over a copy of the device image, and shows the tree in a panel for choosing files. The tree is
 * kept in catalogueNodes the first time it is built, and ChooseFilesClick copies it from there
 * into treeViewFiles. The export handlers share one pattern: pick the target, warn when not
 * registered, call a helper, and turn each exception type into its own message box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Windows.Forms;

using PelroBex.Util;

using Zallarex.iPhoneBE.Controls;
using Zallarex.iPhoneBE.Data;
using Zallarex.iPhoneBE.SQL;

namespace Zallarex.iPhoneBE.Forms {
    public partial class FormMain : Form {
		/// <summary>
		/// Cancelling the folder dialog returns before anything is written; exception types not
		/// caught below reach the caller.
		/// </summary>
		private void DumpNotesLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			if (this.folderBrowserDialog.ShowDialog() != DialogResult.OK) {
				return;
			}

			// The warning does not stop the export: the dump still runs, with PreviewCount passed
			// as the limit instead of 0.
			if (!iPhoneBackupExtractor.Program.IsRegistered) {
				MessageBox.Show(iPhoneBackupExtractor.Program.PreviewLimitMessage);
			}

			try {
				this.currentCatalogue.DumpNotesToFolder(this.folderBrowserDialog.SelectedPath, iPhoneBackupExtractor.Program.IsRegistered ? 0 : iPhoneBackupExtractor.Program.PreviewCount);
			}
			catch (UnderlyingSqliteException ex) {
				// Only SQLite failures go to ReportError; the other cases below only show a
				// message.
				iPhoneBackupExtractor.Program.ReportError(ex);
				MessageBox.Show(StringTable.Get(10116));
			}
			catch (MissingPListBackupContentsException ex) {
				MessageBox.Show(string.Format(StringTable.Get(8896), ex.Message));
			}
			catch (FileNotFoundException) {
				MessageBox.Show(StringTable.Get(9010) + AppleSqliteHelper.GetPertinentDll() + StringTable.Get(9042));
			}
			catch (IOException ex) {
				MessageBox.Show(string.Format(StringTable.Get(9226), ex.Message));
			}
			catch (UnauthorizedAccessException ex) {
				MessageBox.Show(string.Format(StringTable.Get(9316), ex.Message));
			}
			catch (BadImageFormatException) {
				MessageBox.Show(StringTable.Get(9406) + AppleSqliteHelper.GetPertinentDll() + StringTable.Get(9438));
			}
		}

		private void DumpVoicemailLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			if (this.folderBrowserDialog.ShowDialog() != DialogResult.OK) {
				return;
			}

			// RestoreFilesToFolder does the copying for whatever list the catalogue returns, here
			// voicemail.
			this.RestoreFilesToFolder(this.currentCatalogue.GetVoicemail(), this.folderBrowserDialog.SelectedPath);
		}

		private void DumpVideosLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			if (this.folderBrowserDialog.ShowDialog() != DialogResult.OK) {
				return;
			}

			this.RestoreFilesToFolder(this.currentCatalogue.GetVideo(), this.folderBrowserDialog.SelectedPath);
		}

		private void ChooseFilesClick(object sender, EventArgs e) {
			// Locking the backup combo box and hiding the info panels keeps currentCatalogue fixed
			// while the file panel is open; CancelChooseFilesClick undoes each of these four
			// changes.
			this.comboBoxBackups.Enabled = false;
			this.panelBackupInfo.Visible = false;
			this.panelDeviceInfo.Visible = false;

			this.treeViewFiles.Nodes.Clear();
			TreeNode[] array = new TreeNode[this.catalogueNodes[this.currentCatalogue].Nodes.Count];
			// The cached root's children are first copied to an array, so AddRange works from a
			// fixed snapshot of that collection.
			this.catalogueNodes[this.currentCatalogue].Nodes.CopyTo(array, 0);
			this.treeViewFiles.Nodes.AddRange(array);
			this.treeViewFiles.Sort();

			// pathList holds the entries chosen for restore, which RestoreSelectedFilesClick
			// resolves by hash, so the label compares that count with the catalogue's total file
			// count.
			this.labelFilesStatus.Text = StringHelper.NicelyFormatNumber(this.pathList.Count) + StringTable.Get(9622) + StringHelper.NicelyFormatNumber(this.currentCatalogue.GetFileCount()) + StringTable.Get(9634);
			this.panelFiles.Visible = true;
		}

		private void CancelChooseFilesClick(object sender, EventArgs e) {
			this.panelFiles.Visible = false;
			this.panelBackupInfo.Visible = true;
			this.panelDeviceInfo.Visible = true;
			this.comboBoxBackups.Enabled = true;
		}

		private void RestoreSelectedFilesClick(object sender, EventArgs e) {
			if (this.folderBrowserDialog.ShowDialog() != DialogResult.OK) {
				return;
			}

			List<BackupFile> files = new List<BackupFile>();
			foreach (string current in this.pathList) {
				// Each entry is looked up with GetFileByHash, and the list takes whatever that
				// call returns.
				files.Add(this.currentCatalogue.GetFileByHash(current));
			}

			this.RestoreFilesToFolder(files, this.folderBrowserDialog.SelectedPath);
		}

		private void DumpRecordingsLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			if (this.folderBrowserDialog.ShowDialog() != DialogResult.OK) {
				return;
			}

			this.RestoreFilesToFolder(this.currentCatalogue.GetRecordings(), this.folderBrowserDialog.SelectedPath);
		}

		/// <summary>
		/// Runs on the worker thread and builds the tree under a root node not attached to any
		/// TreeView.
		/// </summary>
		private void FilesLoadingBackgroundWorkerDoWork(object sender, DoWorkEventArgs e) {
			try {
				BackupCatalogue catalogue = this.currentCatalogue;
				int num = 0;
				int latest = catalogue.GetFileCount();
				if (latest == 0) {
					// An empty catalogue would make the progress division below divide by zero, so
					// latest is raised to 1; the loop then has no files to report.
					latest = 1;
				}

				TreeNode treeNode = new TreeNode();
				foreach (BackupFile backupFile in catalogue.GetFiles().Values) {
					this.UpdateList(treeNode, backupFile, this.treeViewFiles.ImageList.Images);
					// The count is incremented before dividing, so the last file reports 100. With
					// 250 files, the first file reports 100*1/250 = 0, the 125th reports 50 and
					// the 250th reports 100.
					this.backgroundWorker2.ReportProgress(100 * ++num / latest);
				}

				// Only the first tree built for a catalogue is stored; a later run for the same
				// catalogue discards its new tree.
				if (!this.catalogueNodes.ContainsKey(catalogue)) {
					this.catalogueNodes.Add(catalogue, treeNode);
				}
			}
			catch (Exception ex) {
				// A caught exception ends the work quietly, so RunWorkerCompleted still fires and
				// shows the catalogue.
				RestorationHelper.ShowThreadException(ex);
			}
		}

		private void FilesLoadingBackgroundWorkerProgressChanged(object sender, ProgressChangedEventArgs e) {
			this.UpdateProgress(e.ProgressPercentage);
		}

		private void FilesLoadingBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			// Runs on the UI thread once DoWork returns, whether or not it caught an exception.
			this.ShowCatalogue(this.currentCatalogue);
		}

		private void UpdateProgress(int newState) {
			// A value of 0 starts a fresh copy of the device image and disposes the previous one;
			// later values draw onto that same copy, so icons build up over time.
			if (newState == 0) {
				if (this.backdropBitmap != null) {
					this.backdropBitmap.Dispose();
				}
				this.backdropBitmap = new Bitmap(this.pictureBoxDevice.Image);
			}

			// Each of the 20 grid cells stands for 5 percent. At 57 percent, filled = (int)11.4 =
			// 11: rows 0 and 1 fill all 8 cells and row 2 draws 3.
			int filled = (int)(0.2 * newState);
			Graphics graphics = Graphics.FromImage(this.backdropBitmap);
			for (int row = 0; row < 5; row++) {
				for (int column = 0; column < 4; column++) {
					if (row * 4 + column + 1 > filled) {
						// This break leaves only the column loop; each later row then breaks at
						// its first column.
						break;
					}

					// The fifth row is moved down an extra 4 pixels.
					int offset = row < 4 ? 0 : 4;
					// With an empty imageList nothing is drawn, but the bitmap is still assigned
					// below.
					if (this.imageList.Images.Count > 0) {
						graphics.DrawImage(this.imageList.Images[0], SmallSpacing + (int)(column * SmallFactor), offset + LargeSpacing + (int)(row * LargeFactor));
					}
				}
			}
			graphics.Dispose();

			this.pictureBoxWait.Image = this.backdropBitmap;
		}

		private static void linkLabelFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			// Passes the link's data string to Process.Start.
			Process.Start(e.Link.LinkData.ToString());
		}

		private static void treeViewFiles_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e) {
			// Writes the node's text and name, joined by two string-table pieces, to the console.
			Console.WriteLine(string.Concat(e.Node.Text, StringTable.Get(9668), e.Node.Name, StringTable.Get(9696)));
		}

		private void DumpNotesDatabaseClicked(object sender, EventArgs e) {
			this.openFileDialog.Filter = NotesFileFilter;
			// The filter must be set before the dialog opens; cancelling either the file or the
			// folder dialog aborts the export.
			if (this.openFileDialog.ShowDialog() != DialogResult.OK) {
				return;
			}

			if (this.folderBrowserDialog.ShowDialog() != DialogResult.OK) {
				return;
			}

			if (!iPhoneBackupExtractor.Program.IsRegistered) {
				MessageBox.Show(iPhoneBackupExtractor.Program.PreviewLimitMessage);
			}

			try {
				SqliteSerialisationHelper.DumpNotesToFolder(this.folderBrowserDialog.SelectedPath, this.openFileDialog.FileName, StringTable.Get(10088), iPhoneBackupExtractor.Program.IsRegistered ? 0 : iPhoneBackupExtractor.Program.PreviewCount);
			}
			catch (UnderlyingSqliteException) {
				try {
					// Any exception from this retry other than UnderlyingSqliteException is not
					// caught by the sibling clauses below and reaches the caller.
					SqliteSerialisationHelper.DumpNotesToFolder(this.folderBrowserDialog.SelectedPath, this.openFileDialog.FileName, StringTable.Get(10102), iPhoneBackupExtractor.Program.IsRegistered ? 0 : iPhoneBackupExtractor.Program.PreviewCount);
				}
				catch (UnderlyingSqliteException ex) {
					iPhoneBackupExtractor.Program.ReportError(ex);
					MessageBox.Show(StringTable.Get(10116));
				}
			}
			catch (MissingPListBackupContentsException ex) {
				MessageBox.Show(string.Format(StringTable.Get(10294), ex.Message));
			}
			catch (FileNotFoundException) {
				MessageBox.Show(StringTable.Get(10394) + AppleSqliteHelper.GetPertinentDll() + StringTable.Get(10426));
			}
			catch (IOException ex) {
				MessageBox.Show(string.Format(StringTable.Get(10610), ex.Message));
			}
			catch (UnauthorizedAccessException ex) {
				MessageBox.Show(string.Format(StringTable.Get(10700), ex.Message));
			}
			catch (BadImageFormatException) {
				MessageBox.Show(StringTable.Get(10790) + AppleSqliteHelper.GetPertinentDll() + StringTable.Get(10822));
			}
		}

		private void DumpContactsDatabaseClicked(object sender, EventArgs e) {
			this.openFileDialog.Filter = ContactsFileFilter;
			if (this.openFileDialog.ShowDialog() != DialogResult.OK) {
				return;
			}

			if (this.folderBrowserDialog.ShowDialog() != DialogResult.OK) {
				return;
			}

			if (!iPhoneBackupExtractor.Program.IsRegistered) {
				MessageBox.Show(iPhoneBackupExtractor.Program.PreviewLimitMessage);
			}

			try {
				// The CSV path is the chosen folder joined to a fixed file name from the string
				// table.
				string text = this.folderBrowserDialog.SelectedPath + Path.DirectorySeparatorChar + StringTable.Get(11392);
				string dbFileName = this.openFileDialog.FileName;
				SqliteSerialisationHelper.DumpContactsToCsv(text, dbFileName, iPhoneBackupExtractor.Program.IsRegistered ? 0 : iPhoneBackupExtractor.Program.PreviewCount);
			}
			catch (UnderlyingSqliteException ex) {
				iPhoneBackupExtractor.Program.ReportError(ex);
				MessageBox.Show(StringTable.Get(11420));
			}
			catch (MissingPListBackupContentsException ex) {
				MessageBox.Show(string.Format(StringTable.Get(11604), ex.Message));
			}
			catch (FileNotFoundException) {
				MessageBox.Show(StringTable.Get(11710) + AppleSqliteHelper.GetPertinentDll() + StringTable.Get(11742));
			}
			catch (IOException ex) {
				MessageBox.Show(string.Format(StringTable.Get(11926), ex.Message));
			}
			catch (UnauthorizedAccessException ex) {
				MessageBox.Show(string.Format(StringTable.Get(12016), ex.Message));
			}
			catch (BadImageFormatException) {
				MessageBox.Show(StringTable.Get(12106) + AppleSqliteHelper.GetPertinentDll() + StringTable.Get(12138));
			}
		}

		/// <summary>
		/// Same flow as the contacts export, with the calendar filter, file name and
		/// DumpCalendarToCsv.
		/// </summary>
		private void DumpCalendarDatabaseClicked(object sender, EventArgs e) {
			this.openFileDialog.Filter = CalendarFileFilter;
			if (this.openFileDialog.ShowDialog() != DialogResult.OK) {
				return;
			}

			if (this.folderBrowserDialog.ShowDialog() != DialogResult.OK) {
				return;
			}

			if (!iPhoneBackupExtractor.Program.IsRegistered) {
				MessageBox.Show(iPhoneBackupExtractor.Program.PreviewLimitMessage);
			}

			try {
				string text = this.folderBrowserDialog.SelectedPath + Path.DirectorySeparatorChar + StringTable.Get(12702);
				string dbFileName = this.openFileDialog.FileName;
				SqliteSerialisationHelper.DumpCalendarToCsv(text, dbFileName, iPhoneBackupExtractor.Program.IsRegistered ? 0 : iPhoneBackupExtractor.Program.PreviewCount);
			}
			catch (UnderlyingSqliteException ex) {
				iPhoneBackupExtractor.Program.ReportError(ex);
				MessageBox.Show(StringTable.Get(12730));
			}
			catch (MissingPListBackupContentsException ex) {
				MessageBox.Show(string.Format(StringTable.Get(12914), ex.Message));
			}
			catch (FileNotFoundException) {
				MessageBox.Show(StringTable.Get(13020) + AppleSqliteHelper.GetPertinentDll() + StringTable.Get(13052));
			}
			catch (IOException ex) {
				MessageBox.Show(string.Format(StringTable.Get(13236), ex.Message));
			}
			catch (UnauthorizedAccessException ex) {
				MessageBox.Show(string.Format(StringTable.Get(13326), ex.Message));
			}
			catch (BadImageFormatException) {
				MessageBox.Show(StringTable.Get(13416) + AppleSqliteHelper.GetPertinentDll() + StringTable.Get(13448));
			}
		}
	}
}
