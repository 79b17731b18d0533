using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using PelroBex.Util;

using Zallarex.iPhoneBE.Controls;
using Zallarex.iPhoneBE.Data;
using Zallarex.iPhoneBE.SQL;

namespace Zallarex.iPhoneBE.Forms {
    public partial class FormMain : Form {
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DumpNotesLinkClicked(object e, LinkLabelLinkClickedEventArgs i) {
			if (this.ajdKFBhm5A.ShowDialog() != DialogResult.OK) {
				return;
			}

			if (!ThisApplication.IsRegistered) {
				// This is only a notice. The export still runs, but with the unregistered item
				// limit.
				MessageBox.Show(ThisApplication.UnregisteredMessage);
			}

			try {
				// Registered copies pass 0 as the limit, and unregistered copies pass
				// UnregisteredLimit.
				this.IqvKSwIdJu.DumpNotesToFolder(this.ajdKFBhm5A.SelectedPath, ThisApplication.IsRegistered ? 0 : ThisApplication.UnregisteredLimit);
			}
			catch (MissingPListBackupContentsException ex) {
				MessageBox.Show(string.Format(StringTable.Get(8896), ex.Message));
			}
			catch (FileNotFoundException) {
				// A FileNotFoundException here is reported as the SQLite library file not being
				// found, not as a missing backup file.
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
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DumpVoicemailLinkClicked(object e, LinkLabelLinkClickedEventArgs i) {
			if (this.ajdKFBhm5A.ShowDialog() != DialogResult.OK) {
				return;
			}

			this.RestoreFilesToFolder(this.IqvKSwIdJu.GetVoicemail(), this.ajdKFBhm5A.SelectedPath);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DumpLinkClicked(object e, LinkLabelLinkClickedEventArgs i) {
			if (this.ajdKFBhm5A.ShowDialog() != DialogResult.OK) {
				return;
			}

			this.RestoreFilesToFolder(this.IqvKSwIdJu.GetVideo(), this.ajdKFBhm5A.SelectedPath);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ChooseFilesClick(object e, EventArgs i) {
			// While files are being chosen, the other controls are hidden or disabled.
			// CancelChooseFilesClick restores them in the reverse order.
			this.RarKbqDMux.Enabled = false;
			this.QYreyN3P4Y.Visible = false;
			this.aTKeVHNEoP.Visible = false;

			this.FLLeuhIBiJ.Nodes.Clear();
			// The cached nodes for the current catalogue are copied into an array first and then
			// added to the visible tree in one range.
			TreeNode[] array = new TreeNode[this.y6SK1SRenT[this.IqvKSwIdJu].Nodes.Count];
			this.y6SK1SRenT[this.IqvKSwIdJu].Nodes.CopyTo(array, 0);
			this.FLLeuhIBiJ.Nodes.AddRange(array);
			this.FLLeuhIBiJ.Sort();

			// The label shows how many file hashes are selected against the total file count of
			// the catalogue.
			this.V5OeSweXZa.Text = StringHelper.NicelyFormatNumber(this.iMuKyZa23f.Count) + StringTable.Get(9622) + StringHelper.NicelyFormatNumber(this.IqvKSwIdJu.GetFileCount()) + StringTable.Get(9634);
			this.YHfeYEG9KW.Visible = true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CancelChooseFilesClick(object e, EventArgs i) {
			this.YHfeYEG9KW.Visible = false;
			this.QYreyN3P4Y.Visible = true;
			this.aTKeVHNEoP.Visible = true;
			this.RarKbqDMux.Enabled = true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RestoreSelectedFilesClick(object e, EventArgs i) {
			if (this.ajdKFBhm5A.ShowDialog() != DialogResult.OK) {
				return;
			}

			List<BackupFile> files = new List<BackupFile>();
			foreach (string current in this.iMuKyZa23f) {
				// Each selected hash is looked up in the current catalogue, and the list keeps the
				// same order as the selection.
				files.Add(this.IqvKSwIdJu.GetFileByHash(current));
			}

			this.RestoreFilesToFolder(files, this.ajdKFBhm5A.SelectedPath);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DumpRecordingsLinkClicked(object e, LinkLabelLinkClickedEventArgs i) {
			if (this.ajdKFBhm5A.ShowDialog() != DialogResult.OK) {
				return;
			}

			this.RestoreFilesToFolder(this.IqvKSwIdJu.GetRecordings(), this.ajdKFBhm5A.SelectedPath);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FilesLoadingBackgroundWorkerDoWork(object e, DoWorkEventArgs i) {
			try {
				BackupCatalogue catalogue = this.IqvKSwIdJu;
				int num = 0;
				int latest = catalogue.GetFileCount();
				// An empty catalogue would make the divisor zero below. Using 1 keeps the
				// percentage well defined, and with no files the loop never reports anyway.
				if (latest == 0) {
					latest = 1;
				}

				TreeNode treeNode = new TreeNode();
				foreach (BackupFile backupFile in catalogue.GetFiles().Values) {
					this.displayFile(treeNode, backupFile, this.FLLeuhIBiJ.ImageList.Images);
					// Multiply before dividing so integer division does not truncate early
					// progress to 0. The pre-increment makes the last file report exactly 100. For
					// example, file 3 of 12 gives 300 / 12 = 25.
					this.C8UeU6g0uO.ReportProgress(100 * ++num / latest);
				}

				// The built tree is cached per catalogue and added only once. A catalogue that is
				// already cached keeps its first tree.
				if (!this.y6SK1SRenT.ContainsKey(catalogue)) {
					this.y6SK1SRenT.Add(catalogue, treeNode);
				}
			}
			catch (Exception ex) {
				// Exceptions on the worker thread are shown through this helper.
				// RunWorkerCompleted still runs afterwards and fills the tree.
				RestorationHelper.ShowThreadException(ex);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FilesLoadingBackgroundWorkerProgressChanged(object e, ProgressChangedEventArgs i) {
			this.setBackupFlipState(i.ProgressPercentage);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FilesLoadingBackgroundWorkerRunWorkerCompleted(object e, RunWorkerCompletedEventArgs i) {
			this.fillInTree(this.IqvKSwIdJu);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setBackupFlipState(int newState) {
			// A fresh copy of the base image is taken only when 0 is reported. Other values draw
			// onto the bitmap already held, so cells accumulate.
			if (newState == 0) {
				this.SmOKZkeijI = new Bitmap(this.cnUKztAuce.Image);
			}

			// Each cell stands for 5 percent, and 20 cells fill the 5 by 4 grid. For example, 45
			// percent gives 9 cells, which is two full rows plus one.
			int filled = (int)(0.2 * newState);
			Graphics graphics = Graphics.FromImage(this.SmOKZkeijI);
			for (int row = 0; row < 5; row++) {
				for (int column = 0; column < 4; column++) {
					// Cells are numbered from 1 in row-major order. Once a cell lies past the
					// filled count, the rest of the row is skipped.
					if (row * 4 + column + 1 > filled) {
						break;
					}

					// The last row is drawn 4 pixels lower than the others.
					int offset = row < 4 ? 0 : 4;
					// Nothing is drawn while the image list is empty, but the bitmap is still
					// assigned below.
					if (this.ClCe6x4jqC.Images.Count > 0) {
						graphics.DrawImage(this.ClCe6x4jqC.Images[0], icxKKQv4NL + (int)(column * TylKuhLphx), offset + X0fKe85B9p + (int)(row * PgxKlCPgUd));
					}
				}
			}

			this.FOVeHkK2t3.Image = this.SmOKZkeijI;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void LinkClicked(object e, object a) {
			Process.Start(((LinkLabelLinkClickedEventArgs)a).Link.LinkData.ToString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void NodeMouseClick(object e, object a) {
			TreeNodeMouseClickEventArgs args = (TreeNodeMouseClickEventArgs)a;
			Console.WriteLine(string.Concat(args.Node.Text, StringTable.Get(9668), args.Node.Name, StringTable.Get(9696)));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DumpNotesDatabaseClicked(object e, EventArgs i) {
			// The file filter is set again on each use because the same open dialog is shared by
			// the notes, contacts and calendar exports.
			this.EDcewxB91O.Filter = StringTable.Get(9706);
			if (this.EDcewxB91O.ShowDialog() != DialogResult.OK) {
				return;
			}

			if (this.ajdKFBhm5A.ShowDialog() != DialogResult.OK) {
				return;
			}

			if (!ThisApplication.IsRegistered) {
				MessageBox.Show(ThisApplication.UnregisteredMessage);
			}

			try {
				SqliteSerialisationHelper.DumpNotesToFolder(this.ajdKFBhm5A.SelectedPath, this.EDcewxB91O.FileName, StringTable.Get(10088), ThisApplication.IsRegistered ? 0 : ThisApplication.UnregisteredLimit);
			}
			catch (UnderlyingSqliteException) {
				// The first attempt failed inside SQLite, so the same export is retried with the
				// other string argument. Only a failure of this second attempt is reported to the
				// user.
				try {
					SqliteSerialisationHelper.DumpNotesToFolder(this.ajdKFBhm5A.SelectedPath, this.EDcewxB91O.FileName, StringTable.Get(10102), ThisApplication.IsRegistered ? 0 : ThisApplication.UnregisteredLimit);
				}
				catch (UnderlyingSqliteException ex) {
					ThisApplication.ReportException(ex);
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
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DumpContactsLinkClicked(object e, EventArgs i) {
			this.EDcewxB91O.Filter = StringTable.Get(11006);
			if (this.EDcewxB91O.ShowDialog() != DialogResult.OK) {
				return;
			}

			if (this.ajdKFBhm5A.ShowDialog() != DialogResult.OK) {
				return;
			}

			if (!ThisApplication.IsRegistered) {
				MessageBox.Show(ThisApplication.UnregisteredMessage);
			}

			try {
				// The CSV file is written directly into the chosen folder under a fixed name, so a
				// second export to that folder targets the same path.
				string text = this.ajdKFBhm5A.SelectedPath + Path.DirectorySeparatorChar + StringTable.Get(11392);
				string dbFileName = this.EDcewxB91O.FileName;
				SqliteSerialisationHelper.DumpContactsToCsv(text, dbFileName, ThisApplication.IsRegistered ? 0 : ThisApplication.UnregisteredLimit);
			}
			catch (UnderlyingSqliteException ex) {
				ThisApplication.ReportException(ex);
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
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DumpCalendarLinkClicked(object e, EventArgs i) {
			this.EDcewxB91O.Filter = StringTable.Get(12322);
			if (this.EDcewxB91O.ShowDialog() != DialogResult.OK) {
				return;
			}

			if (this.ajdKFBhm5A.ShowDialog() != DialogResult.OK) {
				return;
			}

			if (!ThisApplication.IsRegistered) {
				MessageBox.Show(ThisApplication.UnregisteredMessage);
			}

			try {
				string text = this.ajdKFBhm5A.SelectedPath + Path.DirectorySeparatorChar + StringTable.Get(12702);
				string dbFileName = this.EDcewxB91O.FileName;
				SqliteSerialisationHelper.DumpCalendarToCsv(text, dbFileName, ThisApplication.IsRegistered ? 0 : ThisApplication.UnregisteredLimit);
			}
			catch (UnderlyingSqliteException ex) {
				ThisApplication.ReportException(ex);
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
