using System;
using System.IO;
using System.Windows.Forms;
using Zallarex.iPhoneBE.Strings;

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
		private System.ComponentModel.BackgroundWorker backgroundWorker1;
		private System.Windows.Forms.Panel panelSelectBackup;
		private System.ComponentModel.BackgroundWorker backgroundWorker3;
		private System.Windows.Forms.Timer timer;
		private System.Windows.Forms.ComboBox comboBoxBackups;
		private System.Windows.Forms.Label labelFilesStatus;
		private System.Windows.Forms.Label labelSelectedBackup;
		private System.Windows.Forms.Label labelLocationsCaption;
		private System.Windows.Forms.Label labelOtherFiles;
		private System.Windows.Forms.Label labelOtherFilesCaption;
		private System.Windows.Forms.LinkLabel linkLabelBackupHeading;
		private System.Windows.Forms.Label labelMessagesCaption;
		private System.Windows.Forms.Label labelVoicemailsCaption;
		private System.Windows.Forms.LinkLabel linkLabelLocations;
		private System.Windows.Forms.Label labelCalendarCaption;
		private System.Windows.Forms.Label labelRecordingsCaption;
		public System.Windows.Forms.Button btnRegister;
		private System.Windows.Forms.Button buttonChooseFiles;
		private System.Windows.Forms.LinkLabel linkLabelMessages;
		private System.Windows.Forms.LinkLabel linkLabelRecordings;
		private System.Windows.Forms.LinkLabel linkLabelVoicemails;
		private System.Windows.Forms.Label labelCallsCaption;
		private System.Windows.Forms.Label labelContactsCaption;
		private System.Windows.Forms.Label labelPhotosCaption;
		private System.Windows.Forms.LinkLabel linkLabelCalls;
		private System.Windows.Forms.LinkLabel linkLabelContacts;
		private System.Windows.Forms.LinkLabel linkLabelPhotos;
		private System.Windows.Forms.Label labelVideosCaption;
		private System.Windows.Forms.Label labelFiles;
		private System.Windows.Forms.Label labelNotesCaption;
		private System.Windows.Forms.Label labelFilesCaption;
		private System.Windows.Forms.LinkLabel linkLabelVideos;
		private System.Windows.Forms.Label labelDeviceTitle;
		private System.Windows.Forms.Label labelFirmware;
		private System.Windows.Forms.Label labelDeviceType;
		private System.Windows.Forms.Label labelFirmwareCaption;
		private System.Windows.Forms.Label labelDeviceTypeCaption;
		private System.Windows.Forms.Label labelStatus;
		private System.Windows.Forms.Label labelStatusCaption;
		private System.Windows.Forms.LinkLabel linkLabelBackupHelp;
		private System.Windows.Forms.LinkLabel linkLabelCalendar;
		private System.Windows.Forms.Label labelImei;
		private System.Windows.Forms.Label labelSerial;
		private System.Windows.Forms.Button buttonVerify;
		private System.Windows.Forms.PictureBox pictureBoxIpsw;
		private System.Windows.Forms.PictureBox pictureBoxDevice;
		private System.Windows.Forms.PictureBox pictureBoxInfo;
		private System.Windows.Forms.TextBox textBoxPassword;
		private System.Windows.Forms.Label labelLastBackup;
		private System.Windows.Forms.Panel panelFiles;
		private Zallarex.iPhoneBE.Controls.MyTreeView treeViewFiles;
		private System.Windows.Forms.LinkLabel linkLabelNotes;
		private System.Windows.Forms.Panel panelBackupInfo;
		private System.Windows.Forms.Panel panelPassword;
		private System.Windows.Forms.Button buttonQuit;
		private System.Windows.Forms.Panel panelDeviceInfo;
		private System.Windows.Forms.Button buttonCancelFiles;
		private System.Windows.Forms.Panel panelWait;
		private System.Windows.Forms.PictureBox pictureBoxWait;
		private System.Windows.Forms.Label labelWaitStatus;
		private System.Windows.Forms.Label labelImeiCaption;
		private System.Windows.Forms.LinkLabel linkLabelFolder;
		private System.Windows.Forms.Label labelFolderCaption;
		private System.Windows.Forms.Label labelSerialCaption;
		private System.Windows.Forms.Label labelLastBackupCaption;
		private System.ComponentModel.BackgroundWorker backgroundWorker2;
		private System.Windows.Forms.MenuStrip menuStripMain;
		private System.Windows.Forms.ToolStripMenuItem menuFile;
		private System.Windows.Forms.ToolStripMenuItem menuFileViewPlist;
		private System.Windows.Forms.ToolStripMenuItem menuFileContactsCsv;
		private System.Windows.Forms.ToolStripMenuItem menuFileContactsVCard;
		private System.Windows.Forms.ToolStripMenuItem menuFileContactsVCards;
		private System.Windows.Forms.ToolStripMenuItem menuFileCalendarCsv;
		private System.Windows.Forms.ToolStripMenuItem menuFileCalendarIcal;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.Button buttonExtractFiles;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.ToolStripSeparator menuFileSeparator1;
		private System.Windows.Forms.ToolStripMenuItem menuFileTextsCsv;
		private System.Windows.Forms.ToolStripMenuItem menuFileCallsCsv;
		private System.Windows.Forms.ToolStripMenuItem menuFileNotes;
		private System.Windows.Forms.ToolStripMenuItem menuFileExit;
		private System.Windows.Forms.ToolStripMenuItem menuView;
		private System.Windows.Forms.ToolStripMenuItem menuViewContacts;
		private System.Windows.Forms.ToolStripMenuItem menuViewCalendar;
		private System.Windows.Forms.ToolStripMenuItem menuViewNotes;
		private System.Windows.Forms.ToolStripMenuItem menuExport;
		private System.Windows.Forms.ToolStripMenuItem menuExportContactsCsv;
		private System.Windows.Forms.ToolStripMenuItem menuExportContactsVCard;
		private System.Windows.Forms.ToolStripMenuItem menuExportContactsVCards;
		private System.Windows.Forms.ToolStripMenuItem menuExportCalendarCsv;
		private System.Windows.Forms.ToolStripSeparator menuFileSeparator2;
		private System.Windows.Forms.ToolStripMenuItem menuExportCalendarIcal;
		private System.Windows.Forms.ToolStripSeparator menuFileSeparator3;
		private System.Windows.Forms.ToolStripMenuItem menuExportTexts;
		private System.Windows.Forms.ToolStripSeparator menuFileSeparator4;
		private System.Windows.Forms.ToolStripSeparator menuExportSeparator1;
		private System.Windows.Forms.ToolStripMenuItem menuExportCalls;
		private System.Windows.Forms.ToolStripSeparator menuExportSeparator2;
		private System.Windows.Forms.ToolStripMenuItem menuExportNotes;
		private System.Windows.Forms.ToolStripSeparator menuExportSeparator3;
		private System.Windows.Forms.ToolStripMenuItem menuExportLocationsCsv;
		private System.Windows.Forms.ToolStripMenuItem menuExportLocationsKml;
		private System.Windows.Forms.ToolStripSeparator menuExportSeparator4;
		private System.Windows.Forms.ToolStripMenuItem menuExportPhotos;
		private System.Windows.Forms.ToolStripMenuItem menuExportVideos;
		private System.Windows.Forms.ToolStripMenuItem menuExportVoicemails;
		private System.Windows.Forms.ToolStripMenuItem menuExportVoiceMemos;
		private System.Windows.Forms.ToolStripMenuItem menuHelp;
		private System.Windows.Forms.ToolStripMenuItem menuHelpWebsite;
		private System.Windows.Forms.ToolStripMenuItem menuHelpRegister;
		private System.Windows.Forms.ToolStripMenuItem menuHelpBackupFolder;
		private System.Windows.Forms.ToolStripSeparator menuHelpSeparator1;
		private System.Windows.Forms.Label labelPasswordPrompt;
		private System.Windows.Forms.LinkLabel linkLabelFooter;
		private System.Windows.Forms.ToolStripMenuItem menuFileLocationsCsv;
		private System.Windows.Forms.ToolStripMenuItem menuFileLocationsKml;
		private System.Windows.Forms.ToolStripSeparator menuFileSeparator5;

		public FormMain()
		{
			InitializeComponent();
			pathList = new System.Collections.Generic.List<string>();
			catalogueNodes = new System.Collections.Generic.Dictionary<Zallarex.iPhoneBE.Data.BackupCatalogue, System.Windows.Forms.TreeNode>();
		}

		private void backgroundWorker3_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			iPhoneBackupExtractor.Program.CheckLicence();
		}

		private void LoadBackupCatalogues()
		{
			if (comboBoxBackups.Items.Count == 0)
			{
				System.IO.DirectoryInfo backupsFolder = new System.IO.DirectoryInfo(Zallarex.iPhoneBE.Data.BackupCatalogue.GetBackupCataloguesPath());
				System.Console.WriteLine("No backup directory found in " + Zallarex.iPhoneBE.Data.BackupCatalogue.GetBackupCataloguesPath() + ".");
				System.Collections.Generic.List<DateTime> backupDates = new System.Collections.Generic.List<DateTime>();
				System.Collections.Generic.List<Zallarex.iPhoneBE.Data.BackupCatalogue> catalogues = new System.Collections.Generic.List<Zallarex.iPhoneBE.Data.BackupCatalogue>();
				if (backupsFolder.Exists && backupsFolder.Name != StringStore.Get(2922))
				{
					DirectoryInfo[] directories = backupsFolder.GetDirectories();
					for (int i = 0; i < directories.Length; i++)
					{
						DirectoryInfo folder = directories[i];
						try
						{
							Zallarex.iPhoneBE.Data.BackupCatalogue backupCatalogue = new Zallarex.iPhoneBE.Data.BackupCatalogue(folder.FullName);
							backupDates.Add(backupCatalogue.LastBackup);
							catalogues.Add(backupCatalogue);
						}
						catch (Zallarex.iPhoneBE.Data.InvalidMbdbException ex)
						{
							System.Windows.Forms.MessageBox.Show("Ignoring one of your backups (" + folder.FullName + ") as " + ex.Message);
						}
					}
				}
				Zallarex.iPhoneBE.Data.BackupCatalogue[] sortedCatalogues = catalogues.ToArray();
				System.Array.Sort(backupDates.ToArray(), sortedCatalogues);
				for (int j = sortedCatalogues.Length - 1; j >= 0; j--)
				{
					comboBoxBackups.Items.Add(sortedCatalogues[j]);
				}
				comboBoxBackups.Items.Add(StringStore.Get(3214));
				linkLabelBackupHelp.Text = PelroBex.Util.StringHelper.NicelyFormatNumber(comboBoxBackups.Items.Count - 1) + StringStore.Get(3280) + linkLabelBackupHelp.Text;
				linkLabelBackupHelp.LinkArea = new System.Windows.Forms.LinkArea(28 + PelroBex.Util.StringHelper.NicelyFormatNumber(comboBoxBackups.Items.Count - 1).Length, 14);
			}
			if (comboBoxBackups.SelectedIndex == -1 && comboBoxBackups.Items.Count > 1)
			{
				comboBoxBackups.SelectedIndex = 0;
			}
			if (!selectionHandlerAttached)
			{
				selectionHandlerAttached = true;
				comboBoxBackups.SelectedIndexChanged += new System.EventHandler(Catalogue_SelectedIndexChanged);
			}
			if (comboBoxBackups.SelectedIndex == -1 || comboBoxBackups.Items.Count == 1)
			{
				comboBoxBackups.Enabled = true;
				return;
			}
			Zallarex.iPhoneBE.Data.BackupCatalogue selectedCatalogue = (Zallarex.iPhoneBE.Data.BackupCatalogue)comboBoxBackups.SelectedItem;
			if (!System.IO.Directory.Exists(selectedCatalogue.Directory))
			{
				return;
			}
			panelPassword.Visible = false;
			textBoxPassword.Text = "";
			buttonExtractFiles.Enabled = false;
			currentCatalogue = selectedCatalogue;
			if (selectedCatalogue.Encrypted || catalogueNodes.ContainsKey(currentCatalogue))
			{
				ShowCatalogue(selectedCatalogue);
				PelroBex.Util.RegistryHelper registryHelper = new PelroBex.Util.RegistryHelper(System.Windows.Forms.Application.ProductName);
				string text = PelroBex.Util.StringHelper.NoNull(registryHelper.Read(StringStore.Get(3474)));
				string text2 = PelroBex.Util.StringHelper.NoNull(registryHelper.Read(StringStore.Get(3486)));
				if (text.Length == 0 || text2.Length == 0)
				{
					iPhoneBackupExtractor.Program.IsRegistered = false;
				}
			}
			else
			{
				comboBoxBackups.Enabled = false;
				btnRegister.Enabled = false;
				menuStripMain.Enabled = false;
				panelDeviceInfo.Visible = false;
				panelBackupInfo.Visible = false;
				panelFiles.Visible = false;
				panelPassword.Visible = false;
				UpdateProgress(0);
				labelWaitStatus.Text = "Loading backup...";
				panelWait.Visible = true;
				try
				{
					backgroundWorker2.RunWorkerAsync();
				}
				catch (System.InvalidOperationException)
				{
					System.Console.WriteLine("Already decrypting backup!");
				}
			}
		}
	}
}
