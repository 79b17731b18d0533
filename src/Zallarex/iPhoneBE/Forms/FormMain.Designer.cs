using System;
using System.IO;
using System.Windows.Forms;

namespace Zallarex.iPhoneBE.Forms
{
	public partial class FormMain : System.Windows.Forms.Form
	{
		private const string SmsFileFilter = "SQLite SMS databases|sms.db;3d0d7e5fb2ce288813306e4d4636395e047a3d28.mddata;3d0d7e5fb2ce288813306e4d4636395e047a3d28|SQLite databases|*.db;*.sqlite;*.sqlitedb|All files|*.*";
		private const string ContactsFileFilter = "SQLite contacts databases|AddressBook.sqlitedb;31bb7ba8914766d4ba40d6dfb6113c8b614be442.mddata;31bb7ba8914766d4ba40d6dfb6113c8b614be442|SQLite databases|*.db;*.sqlite;*.sqlitedb|All files|*.*";
		private const string CallHistoryFileFilter = "SQLite call history databases|call_history.db;ff1324e6b949111b2fb449ecddb50c89c3699a78.mddata;2b2b0084a1bc3a5ac8c27afdf14afb42c61a19ca|SQLite databases|*.db;*.sqlite;*.sqlitedb|All files|*.*";
		private const string NotesFileFilter = "SQLite notes databases|notes.db;notes.sqlite;740b7eaf93d6ea5d305e88bb349c8e9643f48c3b.mddata;ca3bc056d4da0bbf88b5fb3be254f3b7147e639c|SQLite databases|*.db;*.sqlite;*.sqlitedb|All files|*.*";
		private const string CalendarFileFilter = "SQLite calendar databases|Calendar.sqlitedb;2041457d5fe04d39d0ab481178355df6781e6858.mddata;2041457d5fe04d39d0ab481178355df6781e6858|SQLite databases|*.db;*.sqlite;*.sqlitedb|All files|*.*";
		private const string LocationFileFilter = "SQLite location databases|Consolidated.db|SQLite databases|*.db;*.sqlite;*.sqlitedb|All files|*.*";
		private const string AllFilesFilter = "All files|*.*";
		private const int SmallSpacing = 12;
		private const int LargeSpacing = 40;
		private const double SmallFactor = 17.75;
		private const double LargeFactor = 20.5;

		private System.Collections.Generic.List<Zallarex.iPhoneBE.Data.BackupFile> backupFiles;
		private int currentIndex;
		private string currentPath;
		private readonly System.Collections.Generic.List<string> pathList;
		private readonly System.Collections.Generic.Dictionary<Zallarex.iPhoneBE.Data.BackupCatalogue, System.Windows.Forms.TreeNode> catalogueNodes;
		private bool selectionHandlerAttached;
		private int progressValue;
		private System.Drawing.Bitmap backdropBitmap;
		private Zallarex.iPhoneBE.Data.BackupCatalogue currentCatalogue;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.ComponentModel.BackgroundWorker extractWorker;
		private System.Windows.Forms.Panel panelMain;
		private System.ComponentModel.BackgroundWorker exportWorker;
		private System.Windows.Forms.Timer timer;
		private System.Windows.Forms.ComboBox comboBackups;
		private System.Windows.Forms.Label labelStatus;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.LinkLabel linkLabel2;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		public System.Windows.Forms.Button btnRegister;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.LinkLabel linkLabel3;
		private System.Windows.Forms.LinkLabel linkLabel4;
		private System.Windows.Forms.LinkLabel linkLabel5;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.LinkLabel linkLabel6;
		private System.Windows.Forms.LinkLabel linkLabel7;
		private System.Windows.Forms.LinkLabel linkLabel8;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.LinkLabel linkLabel9;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.LinkLabel linkOtherBackups;
		private System.Windows.Forms.LinkLabel linkLabel10;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.TextBox textFilter;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Panel panelTree;
		private Zallarex.iPhoneBE.Controls.MyTreeView treeFiles;
		private System.Windows.Forms.LinkLabel linkLabel11;
		private System.Windows.Forms.Panel panelButtons;
		private System.Windows.Forms.Panel panelError;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Panel panelExpert;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Panel panelLoading;
		private System.Windows.Forms.PictureBox pictureLoading;
		private System.Windows.Forms.Label labelLoading;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.LinkLabel linkLabel12;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.Label label29;
		private System.ComponentModel.BackgroundWorker loadBackupWorker;
		private System.Windows.Forms.MenuStrip menuStrip;
		private System.Windows.Forms.ToolStripMenuItem menuItem1;
		private System.Windows.Forms.ToolStripMenuItem menuItem2;
		private System.Windows.Forms.ToolStripMenuItem menuItem3;
		private System.Windows.Forms.ToolStripMenuItem menuItem4;
		private System.Windows.Forms.ToolStripMenuItem menuItem5;
		private System.Windows.Forms.ToolStripMenuItem menuItem6;
		private System.Windows.Forms.ToolStripMenuItem menuItem7;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.Button buttonExtractSelected;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.ToolStripSeparator separator1;
		private System.Windows.Forms.ToolStripMenuItem menuItem8;
		private System.Windows.Forms.ToolStripMenuItem menuItem9;
		private System.Windows.Forms.ToolStripMenuItem menuItem10;
		private System.Windows.Forms.ToolStripMenuItem menuItem11;
		private System.Windows.Forms.ToolStripMenuItem menuItem12;
		private System.Windows.Forms.ToolStripMenuItem menuItem13;
		private System.Windows.Forms.ToolStripMenuItem menuItem14;
		private System.Windows.Forms.ToolStripMenuItem menuItem15;
		private System.Windows.Forms.ToolStripMenuItem menuItem16;
		private System.Windows.Forms.ToolStripMenuItem menuItem17;
		private System.Windows.Forms.ToolStripMenuItem menuItem18;
		private System.Windows.Forms.ToolStripMenuItem menuItem19;
		private System.Windows.Forms.ToolStripMenuItem menuItem20;
		private System.Windows.Forms.ToolStripSeparator separator2;
		private System.Windows.Forms.ToolStripMenuItem menuItem21;
		private System.Windows.Forms.ToolStripSeparator separator3;
		private System.Windows.Forms.ToolStripMenuItem menuItem22;
		private System.Windows.Forms.ToolStripSeparator separator4;
		private System.Windows.Forms.ToolStripSeparator separator5;
		private System.Windows.Forms.ToolStripMenuItem menuItem23;
		private System.Windows.Forms.ToolStripSeparator separator6;
		private System.Windows.Forms.ToolStripMenuItem menuItem24;
		private System.Windows.Forms.ToolStripSeparator separator7;
		private System.Windows.Forms.ToolStripMenuItem menuItem25;
		private System.Windows.Forms.ToolStripMenuItem menuItem26;
		private System.Windows.Forms.ToolStripSeparator separator8;
		private System.Windows.Forms.ToolStripMenuItem menuItem27;
		private System.Windows.Forms.ToolStripMenuItem menuItem28;
		private System.Windows.Forms.ToolStripMenuItem menuItem29;
		private System.Windows.Forms.ToolStripMenuItem menuItem30;
		private System.Windows.Forms.ToolStripMenuItem menuItem31;
		private System.Windows.Forms.ToolStripMenuItem menuItem32;
		private System.Windows.Forms.ToolStripMenuItem menuItem33;
		private System.Windows.Forms.ToolStripMenuItem menuItem34;
		private System.Windows.Forms.ToolStripSeparator separator9;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.LinkLabel linkLabel13;
		private System.Windows.Forms.ToolStripMenuItem menuItem35;
		private System.Windows.Forms.ToolStripMenuItem menuItem36;
		private System.Windows.Forms.ToolStripSeparator separator10;

		private void LoadBackupCatalogues()
		{
			if (comboBackups.Items.Count == 0)
			{
				System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(Zallarex.iPhoneBE.Data.BackupCatalogue.GetBackupCataloguesPath());
				System.Console.WriteLine("No backup directory found in " + Zallarex.iPhoneBE.Data.BackupCatalogue.GetBackupCataloguesPath() + ".");
				System.Collections.Generic.List<DateTime> list = new System.Collections.Generic.List<DateTime>();
				System.Collections.Generic.List<Zallarex.iPhoneBE.Data.BackupCatalogue> list2 = new System.Collections.Generic.List<Zallarex.iPhoneBE.Data.BackupCatalogue>();
				if (directoryInfo.Exists && directoryInfo.Name != StringStore.Get(2922))
				{
					DirectoryInfo[] directories = directoryInfo.GetDirectories();
					for (int i = 0; i < directories.Length; i++)
					{
						DirectoryInfo directoryInfo2 = directories[i];
						try
						{
							Zallarex.iPhoneBE.Data.BackupCatalogue backupCatalogue = new Zallarex.iPhoneBE.Data.BackupCatalogue(directoryInfo2.FullName);
							list.Add(backupCatalogue.LastBackup);
							list2.Add(backupCatalogue);
						}
						catch (Zallarex.iPhoneBE.Data.InvalidMbdbException ex)
						{
							System.Windows.Forms.MessageBox.Show("Ignoring one of your backups (" + directoryInfo2.FullName + ") as " + ex.Message);
						}
					}
				}
				Zallarex.iPhoneBE.Data.BackupCatalogue[] array = list2.ToArray();
				System.Array.Sort(list.ToArray(), array);
				for (int j = array.Length - 1; j >= 0; j--)
				{
					comboBackups.Items.Add(array[j]);
				}
				comboBackups.Items.Add(StringStore.Get(3214));
				linkOtherBackups.Text = PelroBex.Util.StringHelper.NicelyFormatNumber(comboBackups.Items.Count - 1) + StringStore.Get(3280) + linkOtherBackups.Text;
				linkOtherBackups.LinkArea = new System.Windows.Forms.LinkArea(28 + PelroBex.Util.StringHelper.NicelyFormatNumber(comboBackups.Items.Count - 1).Length, 14);
			}
			if (comboBackups.SelectedIndex == -1 && comboBackups.Items.Count > 1)
			{
				comboBackups.SelectedIndex = 0;
			}
			if (!selectionHandlerAttached)
			{
				selectionHandlerAttached = true;
				comboBackups.SelectedIndexChanged += new System.EventHandler(comboBackups_SelectedIndexChanged);
			}
			if (comboBackups.SelectedIndex == -1 || comboBackups.Items.Count == 1)
			{
				comboBackups.Enabled = true;
				return;
			}
			Zallarex.iPhoneBE.Data.BackupCatalogue backupCatalogue2 = (Zallarex.iPhoneBE.Data.BackupCatalogue)comboBackups.SelectedItem;
			if (!System.IO.Directory.Exists(backupCatalogue2.Directory))
			{
				return;
			}
			panelError.Visible = false;
			textFilter.Text = "";
			buttonExtractSelected.Enabled = false;
			currentCatalogue = backupCatalogue2;
			if (backupCatalogue2.Encrypted || catalogueNodes.ContainsKey(currentCatalogue))
			{
				ShowCatalogue(backupCatalogue2);
				PelroBex.Util.RegistryHelper registryHelper = new PelroBex.Util.RegistryHelper(System.Windows.Forms.Application.ProductName);
				string text = PelroBex.Util.StringHelper.NoNull(registryHelper.Read(StringStore.Get(3474)));
				string text2 = PelroBex.Util.StringHelper.NoNull(registryHelper.Read(StringStore.Get(3486)));
				if (text.Length == 0 || text2.Length == 0)
				{
					Licensing.Status.Registered = false;
				}
			}
			else
			{
				comboBackups.Enabled = false;
				btnRegister.Enabled = false;
				menuStrip.Enabled = false;
				panelExpert.Visible = false;
				panelButtons.Visible = false;
				panelTree.Visible = false;
				panelError.Visible = false;
				UpdateProgress(0);
				labelLoading.Text = "Loading backup...";
				panelLoading.Visible = true;
				try
				{
					loadBackupWorker.RunWorkerAsync();
				}
				catch (System.InvalidOperationException)
				{
					System.Console.WriteLine("Already decrypting backup!");
				}
			}
		}
	}
}
