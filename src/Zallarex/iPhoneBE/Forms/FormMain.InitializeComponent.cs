/*
 * Builds the main window's panels, labels, menus and background workers, and wires their events to
 * the form's handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using System.Threading;
using System.Linq;
using System.Management;
using Zallarex.iPhoneBE.Forms;
using Zallarex.iPhoneBE.Controls;
using Zallarex.iPhoneBE.Properties;

namespace Zallarex.iPhoneBE.Forms
{
    /// <summary>
    /// GUI class for displaying information to the user and alowing them to extract data from their iTunes backups.
    /// </summary>
    public partial class FormMain : Form
    {
        /// <summary>
        /// Panels sharing a location, such as backup info and password, all start hidden, so
        /// toggling Visible picks which one appears; layout stays suspended until every child is
        /// added.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormMain));
            this.comboBoxBackups = new ComboBox();
            this.folderBrowserDialog = new FolderBrowserDialog();
            this.backgroundWorker1 = new BackgroundWorker();
            this.panelSelectBackup = new Panel();
            this.labelSelectedBackup = new Label();
            this.linkLabelBackupHelp = new LinkLabel();
            this.linkLabelBackupHeading = new LinkLabel();
            this.panelBackupInfo = new Panel();
            this.linkLabelLocations = new LinkLabel();
            this.labelLocationsCaption = new Label();
            this.labelOtherFiles = new Label();
            this.labelOtherFilesCaption = new Label();
            this.linkLabelMessages = new LinkLabel();
            this.labelMessagesCaption = new Label();
            this.labelVoicemailsCaption = new Label();
            this.labelCalendarCaption = new Label();
            this.labelRecordingsCaption = new Label();
            this.buttonChooseFiles = new Button();
            this.labelCallsCaption = new Label();
            this.labelContactsCaption = new Label();
            this.linkLabelRecordings = new LinkLabel();
            this.linkLabelVoicemails = new LinkLabel();
            this.linkLabelCalls = new LinkLabel();
            this.linkLabelContacts = new LinkLabel();
            this.labelPhotosCaption = new Label();
            this.labelVideosCaption = new Label();
            this.linkLabelPhotos = new LinkLabel();
            this.linkLabelVideos = new LinkLabel();
            this.linkLabelCalendar = new LinkLabel();
            this.labelFiles = new Label();
            this.labelNotesCaption = new Label();
            this.labelFilesCaption = new Label();
            this.linkLabelNotes = new LinkLabel();
            this.labelDeviceTitle = new Label();
            this.labelFirmware = new Label();
            this.labelDeviceType = new Label();
            this.labelFirmwareCaption = new Label();
            this.labelDeviceTypeCaption = new Label();
            this.labelStatus = new Label();
            this.labelStatusCaption = new Label();
            this.labelImei = new Label();
            this.linkLabelFolder = new LinkLabel();
            this.labelSerial = new Label();
            this.labelLastBackup = new Label();
            this.labelImeiCaption = new Label();
            this.labelFolderCaption = new Label();
            this.labelSerialCaption = new Label();
            this.labelLastBackupCaption = new Label();
            this.panelPassword = new Panel();
            this.labelPasswordPrompt = new Label();
            this.textBoxPassword = new TextBox();
            this.buttonVerify = new Button();
            this.backgroundWorker3 = new BackgroundWorker();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.btnRegister = new Button();
            this.buttonQuit = new Button();
            this.linkLabelFooter = new LinkLabel();
            this.panelFiles = new Panel();
            this.labelFilesStatus = new Label();
            this.buttonExtractFiles = new Button();
            this.buttonCancelFiles = new Button();
            this.treeViewFiles = new MyTreeView();
            this.panelDeviceInfo = new Panel();
            this.panelWait = new Panel();
            this.labelWaitStatus = new Label();
            this.pictureBoxWait = new PictureBox();
            this.backgroundWorker2 = new BackgroundWorker();
            this.pictureBoxIpsw = new PictureBox();
            this.pictureBoxDevice = new PictureBox();
            this.pictureBoxInfo = new PictureBox();
            this.menuStripMain = new MenuStrip();
            this.menuFile = new ToolStripMenuItem();
            this.menuFileViewPlist = new ToolStripMenuItem();
            this.menuFileSeparator1 = new ToolStripSeparator();
            this.menuFileContactsCsv = new ToolStripMenuItem();
            this.menuFileContactsVCard = new ToolStripMenuItem();
            this.menuFileContactsVCards = new ToolStripMenuItem();
            this.menuFileSeparator2 = new ToolStripSeparator();
            this.menuFileCalendarCsv = new ToolStripMenuItem();
            this.menuFileCalendarIcal = new ToolStripMenuItem();
            this.menuFileSeparator3 = new ToolStripSeparator();
            this.menuFileTextsCsv = new ToolStripMenuItem();
            this.menuFileCallsCsv = new ToolStripMenuItem();
            this.menuFileNotes = new ToolStripMenuItem();
            this.menuFileSeparator4 = new ToolStripSeparator();
            this.menuFileExit = new ToolStripMenuItem();
            this.menuView = new ToolStripMenuItem();
            this.menuViewContacts = new ToolStripMenuItem();
            this.menuViewCalendar = new ToolStripMenuItem();
            this.menuViewNotes = new ToolStripMenuItem();
            this.menuExport = new ToolStripMenuItem();
            this.menuExportContactsCsv = new ToolStripMenuItem();
            this.menuExportContactsVCard = new ToolStripMenuItem();
            this.menuExportContactsVCards = new ToolStripMenuItem();
            this.menuExportSeparator1 = new ToolStripSeparator();
            this.menuExportCalendarCsv = new ToolStripMenuItem();
            this.menuExportCalendarIcal = new ToolStripMenuItem();
            this.menuExportSeparator2 = new ToolStripSeparator();
            this.menuExportTexts = new ToolStripMenuItem();
            this.menuExportCalls = new ToolStripMenuItem();
            this.menuExportNotes = new ToolStripMenuItem();
            this.menuExportSeparator3 = new ToolStripSeparator();
            this.menuExportLocationsCsv = new ToolStripMenuItem();
            this.menuExportLocationsKml = new ToolStripMenuItem();
            this.menuExportSeparator4 = new ToolStripSeparator();
            this.menuExportPhotos = new ToolStripMenuItem();
            this.menuExportVideos = new ToolStripMenuItem();
            this.menuExportVoicemails = new ToolStripMenuItem();
            this.menuExportVoiceMemos = new ToolStripMenuItem();
            this.menuHelp = new ToolStripMenuItem();
            this.menuHelpWebsite = new ToolStripMenuItem();
            this.menuHelpRegister = new ToolStripMenuItem();
            this.menuHelpSeparator1 = new ToolStripSeparator();
            this.menuHelpBackupFolder = new ToolStripMenuItem();
            this.openFileDialog = new OpenFileDialog();
            this.imageList = new ImageList(this.components);
            this.menuFileLocationsCsv = new ToolStripMenuItem();
            this.menuFileLocationsKml = new ToolStripMenuItem();
            this.menuFileSeparator5 = new ToolStripSeparator();
            this.panelSelectBackup.SuspendLayout();
            this.panelBackupInfo.SuspendLayout();
            this.panelPassword.SuspendLayout();
            this.panelFiles.SuspendLayout();
            this.panelDeviceInfo.SuspendLayout();
            this.panelWait.SuspendLayout();
            ((ISupportInitialize)(this.pictureBoxWait)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxIpsw)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxDevice)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxInfo)).BeginInit();
            this.menuStripMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxBackups
            // 
            this.comboBoxBackups.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxBackups.Enabled = false;
            this.comboBoxBackups.FormattingEnabled = true;
            this.comboBoxBackups.Location = new Point(15, 29);
            this.comboBoxBackups.Name = "comboBoxBackups";
            this.comboBoxBackups.Size = new Size(276, 21);
            this.comboBoxBackups.TabIndex = 5;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.BackgroundWorkerDoWork);
            this.backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(this.BackgroundWorkerProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.BackgroundWorkerCompleted);
            // 
            // panelSelectBackup
            // 
            this.panelSelectBackup.BackColor = Color.Transparent;
            this.panelSelectBackup.Controls.Add(this.labelSelectedBackup);
            this.panelSelectBackup.Controls.Add(this.linkLabelBackupHelp);
            this.panelSelectBackup.Controls.Add(this.comboBoxBackups);
            this.panelSelectBackup.Controls.Add(this.linkLabelBackupHeading);
            this.panelSelectBackup.Location = new Point(87, 27);
            this.panelSelectBackup.Name = "panelSelectBackup";
            this.panelSelectBackup.Size = new Size(382, 125);
            this.panelSelectBackup.TabIndex = 28;
            // 
            // labelSelectedBackup
            // 
            this.labelSelectedBackup.AutoSize = true;
            this.labelSelectedBackup.Font = new Font("", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelSelectedBackup.Location = new Point(5, 104);
            this.labelSelectedBackup.Name = "labelSelectedBackup";
            this.labelSelectedBackup.Size = new Size(122, 19);
            this.labelSelectedBackup.TabIndex = 56;
            this.labelSelectedBackup.Text = "Backup details";
            // 
            // linkLabelBackupHelp
            // 
            this.linkLabelBackupHelp.Font = new Font("", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.linkLabelBackupHelp.LinkArea = new LinkArea(0, 0);
            this.linkLabelBackupHelp.Location = new Point(17, 54);
            this.linkLabelBackupHelp.Name = "linkLabelBackupHelp";
            this.linkLabelBackupHelp.Size = new Size(274, 50);
            this.linkLabelBackupHelp.TabIndex = 53;
            this.linkLabelBackupHelp.Text = " Backup missing? Read help here.";
            this.linkLabelBackupHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(VisitWebsite_Click);
            // 
            // linkLabelBackupHeading
            // 
            this.linkLabelBackupHeading.Font = new Font("", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.linkLabelBackupHeading.LinkArea = new LinkArea(0, 0);
            this.linkLabelBackupHeading.Location = new Point(4, 4);
            this.linkLabelBackupHeading.Name = "linkLabelBackupHeading";
            this.linkLabelBackupHeading.Size = new Size(173, 25);
            this.linkLabelBackupHeading.TabIndex = 24;
            this.linkLabelBackupHeading.Text = "Select a backup";
            // 
            // panelBackupInfo
            // 
            this.panelBackupInfo.Controls.Add(this.linkLabelLocations);
            this.panelBackupInfo.Controls.Add(this.labelLocationsCaption);
            this.panelBackupInfo.Controls.Add(this.labelOtherFiles);
            this.panelBackupInfo.Controls.Add(this.labelOtherFilesCaption);
            this.panelBackupInfo.Controls.Add(this.linkLabelMessages);
            this.panelBackupInfo.Controls.Add(this.labelMessagesCaption);
            this.panelBackupInfo.Controls.Add(this.labelVoicemailsCaption);
            this.panelBackupInfo.Controls.Add(this.labelCalendarCaption);
            this.panelBackupInfo.Controls.Add(this.labelRecordingsCaption);
            this.panelBackupInfo.Controls.Add(this.buttonChooseFiles);
            this.panelBackupInfo.Controls.Add(this.labelCallsCaption);
            this.panelBackupInfo.Controls.Add(this.labelContactsCaption);
            this.panelBackupInfo.Controls.Add(this.linkLabelRecordings);
            this.panelBackupInfo.Controls.Add(this.linkLabelVoicemails);
            this.panelBackupInfo.Controls.Add(this.linkLabelCalls);
            this.panelBackupInfo.Controls.Add(this.linkLabelContacts);
            this.panelBackupInfo.Controls.Add(this.labelPhotosCaption);
            this.panelBackupInfo.Controls.Add(this.labelVideosCaption);
            this.panelBackupInfo.Controls.Add(this.linkLabelPhotos);
            this.panelBackupInfo.Controls.Add(this.linkLabelVideos);
            this.panelBackupInfo.Controls.Add(this.linkLabelCalendar);
            this.panelBackupInfo.Controls.Add(this.labelFiles);
            this.panelBackupInfo.Controls.Add(this.labelNotesCaption);
            this.panelBackupInfo.Controls.Add(this.labelFilesCaption);
            this.panelBackupInfo.Controls.Add(this.linkLabelNotes);
            this.panelBackupInfo.Location = new Point(86, 267);
            this.panelBackupInfo.Name = "panelBackupInfo";
            this.panelBackupInfo.Size = new Size(383, 117);
            this.panelBackupInfo.TabIndex = 66;
            this.panelBackupInfo.Visible = false;
            // 
            // linkLabelLocations
            // 
            this.linkLabelLocations.AutoSize = true;
            this.linkLabelLocations.LinkArea = new LinkArea(0, 0);
            this.linkLabelLocations.Location = new Point(244, 70);
            this.linkLabelLocations.Name = "linkLabelLocations";
            this.linkLabelLocations.Size = new Size(16, 13);
            this.linkLabelLocations.TabIndex = 64;
            this.linkLabelLocations.Text = "";
            this.linkLabelLocations.LinkClicked += new LinkLabelLinkClickedEventHandler(this.DumpLocationsLinkClicked);
            // 
            // labelLocationsCaption
            // 
            this.labelLocationsCaption.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelLocationsCaption.Location = new Point(145, 69);
            this.labelLocationsCaption.Name = "labelLocationsCaption";
            this.labelLocationsCaption.Size = new Size(100, 16);
            this.labelLocationsCaption.TabIndex = 63;
            this.labelLocationsCaption.Text = "Locations:";
            this.labelLocationsCaption.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelOtherFiles
            // 
            this.labelOtherFiles.AutoSize = true;
            this.labelOtherFiles.Location = new Point(78, 87);
            this.labelOtherFiles.Name = "labelOtherFiles";
            this.labelOtherFiles.Size = new Size(16, 13);
            this.labelOtherFiles.TabIndex = 62;
            this.labelOtherFiles.Text = "";
            this.labelOtherFiles.Visible = false;
            // 
            // labelOtherFilesCaption
            // 
            this.labelOtherFilesCaption.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelOtherFilesCaption.Location = new Point(3, 86);
            this.labelOtherFilesCaption.Name = "labelOtherFilesCaption";
            this.labelOtherFilesCaption.Size = new Size(76, 15);
            this.labelOtherFilesCaption.TabIndex = 61;
            this.labelOtherFilesCaption.Text = "Other files:";
            this.labelOtherFilesCaption.TextAlign = ContentAlignment.MiddleRight;
            this.labelOtherFilesCaption.Visible = false;
            // 
            // linkLabelMessages
            // 
            this.linkLabelMessages.AutoSize = true;
            this.linkLabelMessages.LinkArea = new LinkArea(0, 0);
            this.linkLabelMessages.Location = new Point(78, 70);
            this.linkLabelMessages.Name = "linkLabelMessages";
            this.linkLabelMessages.Size = new Size(16, 13);
            this.linkLabelMessages.TabIndex = 60;
            this.linkLabelMessages.Text = "";
            this.linkLabelMessages.LinkClicked += new LinkLabelLinkClickedEventHandler(this.RestoreText_Click);
            // 
            // labelMessagesCaption
            // 
            this.labelMessagesCaption.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelMessagesCaption.Location = new Point(3, 69);
            this.labelMessagesCaption.Name = "labelMessagesCaption";
            this.labelMessagesCaption.Size = new Size(76, 15);
            this.labelMessagesCaption.TabIndex = 59;
            this.labelMessagesCaption.Text = "Messages:";
            this.labelMessagesCaption.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelVoicemailsCaption
            // 
            this.labelVoicemailsCaption.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelVoicemailsCaption.Location = new Point(3, 0);
            this.labelVoicemailsCaption.Name = "labelVoicemailsCaption";
            this.labelVoicemailsCaption.Size = new Size(76, 15);
            this.labelVoicemailsCaption.TabIndex = 29;
            this.labelVoicemailsCaption.Text = "Voicemails:";
            this.labelVoicemailsCaption.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelCalendarCaption
            // 
            this.labelCalendarCaption.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelCalendarCaption.Location = new Point(181, 35);
            this.labelCalendarCaption.Name = "labelCalendarCaption";
            this.labelCalendarCaption.Size = new Size(64, 15);
            this.labelCalendarCaption.TabIndex = 40;
            this.labelCalendarCaption.Text = "Calendar:";
            this.labelCalendarCaption.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelRecordingsCaption
            // 
            this.labelRecordingsCaption.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelRecordingsCaption.Location = new Point(3, 17);
            this.labelRecordingsCaption.Name = "labelRecordingsCaption";
            this.labelRecordingsCaption.Size = new Size(76, 15);
            this.labelRecordingsCaption.TabIndex = 30;
            this.labelRecordingsCaption.Text = "Recordings:";
            this.labelRecordingsCaption.TextAlign = ContentAlignment.MiddleRight;
            // 
            // buttonChooseFiles
            // 
            this.buttonChooseFiles.BackColor = SystemColors.Control;
            this.buttonChooseFiles.Location = new Point(278, 86);
            this.buttonChooseFiles.Name = "buttonChooseFiles";
            this.buttonChooseFiles.Size = new Size(94, 24);
            this.buttonChooseFiles.TabIndex = 58;
            this.buttonChooseFiles.Text = "Choose files…";
            this.buttonChooseFiles.UseVisualStyleBackColor = false;
            this.buttonChooseFiles.Click += new EventHandler(this.ChooseFilesClick);
            // 
            // labelCallsCaption
            // 
            this.labelCallsCaption.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelCallsCaption.Location = new Point(177, 17);
            this.labelCallsCaption.Name = "labelCallsCaption";
            this.labelCallsCaption.Size = new Size(69, 14);
            this.labelCallsCaption.TabIndex = 31;
            this.labelCallsCaption.Text = "Calls:";
            this.labelCallsCaption.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelContactsCaption
            // 
            this.labelContactsCaption.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelContactsCaption.Location = new Point(181, 0);
            this.labelContactsCaption.Name = "labelContactsCaption";
            this.labelContactsCaption.Size = new Size(64, 15);
            this.labelContactsCaption.TabIndex = 32;
            this.labelContactsCaption.Text = "Contacts:";
            this.labelContactsCaption.TextAlign = ContentAlignment.MiddleRight;
            // 
            // linkLabelRecordings
            // 
            this.linkLabelRecordings.AutoSize = true;
            this.linkLabelRecordings.LinkArea = new LinkArea(0, 0);
            this.linkLabelRecordings.Location = new Point(79, 18);
            this.linkLabelRecordings.Name = "linkLabelRecordings";
            this.linkLabelRecordings.Size = new Size(16, 13);
            this.linkLabelRecordings.TabIndex = 34;
            this.linkLabelRecordings.Text = "";
            this.linkLabelRecordings.LinkClicked += new LinkLabelLinkClickedEventHandler(this.DumpRecordingsLinkClicked);
            // 
            // linkLabelVoicemails
            // 
            this.linkLabelVoicemails.AutoSize = true;
            this.linkLabelVoicemails.LinkArea = new LinkArea(0, 0);
            this.linkLabelVoicemails.Location = new Point(79, 2);
            this.linkLabelVoicemails.Name = "linkLabelVoicemails";
            this.linkLabelVoicemails.Size = new Size(16, 13);
            this.linkLabelVoicemails.TabIndex = 55;
            this.linkLabelVoicemails.Text = "";
            this.linkLabelVoicemails.LinkClicked += new LinkLabelLinkClickedEventHandler(this.DumpVoicemailLinkClicked);
            // 
            // linkLabelCalls
            // 
            this.linkLabelCalls.AutoSize = true;
            this.linkLabelCalls.LinkArea = new LinkArea(0, 0);
            this.linkLabelCalls.Location = new Point(244, 18);
            this.linkLabelCalls.Name = "linkLabelCalls";
            this.linkLabelCalls.Size = new Size(16, 13);
            this.linkLabelCalls.TabIndex = 35;
            this.linkLabelCalls.Text = "";
            this.linkLabelCalls.LinkClicked += new LinkLabelLinkClickedEventHandler(this.CallHistory_Click);
            // 
            // linkLabelContacts
            // 
            this.linkLabelContacts.AutoSize = true;
            this.linkLabelContacts.LinkArea = new LinkArea(0, 0);
            this.linkLabelContacts.Location = new Point(244, 1);
            this.linkLabelContacts.Name = "linkLabelContacts";
            this.linkLabelContacts.Size = new Size(16, 13);
            this.linkLabelContacts.TabIndex = 36;
            this.linkLabelContacts.Text = "";
            this.linkLabelContacts.LinkClicked += new LinkLabelLinkClickedEventHandler(this.ContactsToCSVExtraction);
            // 
            // labelPhotosCaption
            // 
            this.labelPhotosCaption.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelPhotosCaption.Location = new Point(3, 35);
            this.labelPhotosCaption.Name = "labelPhotosCaption";
            this.labelPhotosCaption.Size = new Size(76, 15);
            this.labelPhotosCaption.TabIndex = 37;
            this.labelPhotosCaption.Text = "Photos:";
            this.labelPhotosCaption.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelVideosCaption
            // 
            this.labelVideosCaption.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelVideosCaption.Location = new Point(3, 52);
            this.labelVideosCaption.Name = "labelVideosCaption";
            this.labelVideosCaption.Size = new Size(76, 15);
            this.labelVideosCaption.TabIndex = 38;
            this.labelVideosCaption.Text = "Videos:";
            this.labelVideosCaption.TextAlign = ContentAlignment.MiddleRight;
            // 
            // linkLabelPhotos
            // 
            this.linkLabelPhotos.AutoSize = true;
            this.linkLabelPhotos.LinkArea = new LinkArea(0, 0);
            this.linkLabelPhotos.Location = new Point(79, 36);
            this.linkLabelPhotos.Name = "linkLabelPhotos";
            this.linkLabelPhotos.Size = new Size(16, 13);
            this.linkLabelPhotos.TabIndex = 41;
            this.linkLabelPhotos.Text = "";
            this.linkLabelPhotos.LinkClicked += new LinkLabelLinkClickedEventHandler(this.RestorePhotos_Click);
            // 
            // linkLabelVideos
            // 
            this.linkLabelVideos.AutoSize = true;
            this.linkLabelVideos.LinkArea = new LinkArea(0, 0);
            this.linkLabelVideos.Location = new Point(79, 53);
            this.linkLabelVideos.Name = "linkLabelVideos";
            this.linkLabelVideos.Size = new Size(16, 13);
            this.linkLabelVideos.TabIndex = 42;
            this.linkLabelVideos.Text = "";
            this.linkLabelVideos.LinkClicked += new LinkLabelLinkClickedEventHandler(this.DumpVideosLinkClicked);
            // 
            // linkLabelCalendar
            // 
            this.linkLabelCalendar.AutoSize = true;
            this.linkLabelCalendar.LinkArea = new LinkArea(0, 0);
            this.linkLabelCalendar.Location = new Point(244, 36);
            this.linkLabelCalendar.Name = "linkLabelCalendar";
            this.linkLabelCalendar.Size = new Size(16, 13);
            this.linkLabelCalendar.TabIndex = 44;
            this.linkLabelCalendar.Text = "";
            this.linkLabelCalendar.LinkClicked += new LinkLabelLinkClickedEventHandler(this.CalendarLinkClicked);
            // 
            // labelFiles
            // 
            this.labelFiles.AutoSize = true;
            this.labelFiles.Location = new Point(244, 87);
            this.labelFiles.Name = "labelFiles";
            this.labelFiles.Size = new Size(16, 13);
            this.labelFiles.TabIndex = 48;
            this.labelFiles.Text = "";
            this.labelFiles.Visible = false;
            // 
            // labelNotesCaption
            // 
            this.labelNotesCaption.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelNotesCaption.Location = new Point(167, 52);
            this.labelNotesCaption.Name = "labelNotesCaption";
            this.labelNotesCaption.Size = new Size(78, 14);
            this.labelNotesCaption.TabIndex = 45;
            this.labelNotesCaption.Text = "Notes:";
            this.labelNotesCaption.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelFilesCaption
            // 
            this.labelFilesCaption.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelFilesCaption.Location = new Point(181, 86);
            this.labelFilesCaption.Name = "labelFilesCaption";
            this.labelFilesCaption.Size = new Size(64, 15);
            this.labelFilesCaption.TabIndex = 47;
            this.labelFilesCaption.Text = "Files:";
            this.labelFilesCaption.TextAlign = ContentAlignment.MiddleRight;
            this.labelFilesCaption.Visible = false;
            // 
            // linkLabelNotes
            // 
            this.linkLabelNotes.AutoSize = true;
            this.linkLabelNotes.LinkArea = new LinkArea(0, 0);
            this.linkLabelNotes.Location = new Point(244, 53);
            this.linkLabelNotes.Name = "linkLabelNotes";
            this.linkLabelNotes.Size = new Size(16, 13);
            this.linkLabelNotes.TabIndex = 46;
            this.linkLabelNotes.Text = "";
            this.linkLabelNotes.LinkClicked += new LinkLabelLinkClickedEventHandler(this.DumpNotesLinkClicked);
            // 
            // labelDeviceTitle
            // 
            this.labelDeviceTitle.AutoSize = true;
            this.labelDeviceTitle.Font = new Font("", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelDeviceTitle.Location = new Point(6, 84);
            this.labelDeviceTitle.Name = "labelDeviceTitle";
            this.labelDeviceTitle.Size = new Size(114, 19);
            this.labelDeviceTitle.TabIndex = 57;
            this.labelDeviceTitle.Text = "";
            // 
            // labelFirmware
            // 
            this.labelFirmware.AutoSize = true;
            this.labelFirmware.Location = new Point(243, 1);
            this.labelFirmware.Name = "labelFirmware";
            this.labelFirmware.Size = new Size(16, 13);
            this.labelFirmware.TabIndex = 52;
            this.labelFirmware.Text = "";
            // 
            // labelDeviceType
            // 
            this.labelDeviceType.AutoSize = true;
            this.labelDeviceType.Location = new Point(79, 1);
            this.labelDeviceType.Name = "labelDeviceType";
            this.labelDeviceType.Size = new Size(16, 13);
            this.labelDeviceType.TabIndex = 51;
            this.labelDeviceType.Text = "";
            // 
            // labelFirmwareCaption
            // 
            this.labelFirmwareCaption.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelFirmwareCaption.Location = new Point(180, 0);
            this.labelFirmwareCaption.Name = "labelFirmwareCaption";
            this.labelFirmwareCaption.Size = new Size(64, 15);
            this.labelFirmwareCaption.TabIndex = 50;
            this.labelFirmwareCaption.Text = "Firmware:";
            this.labelFirmwareCaption.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelDeviceTypeCaption
            // 
            this.labelDeviceTypeCaption.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelDeviceTypeCaption.Location = new Point(3, 0);
            this.labelDeviceTypeCaption.Name = "labelDeviceTypeCaption";
            this.labelDeviceTypeCaption.Size = new Size(76, 15);
            this.labelDeviceTypeCaption.TabIndex = 49;
            this.labelDeviceTypeCaption.Text = "Device:";
            this.labelDeviceTypeCaption.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new Point(243, 37);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(16, 13);
            this.labelStatus.TabIndex = 28;
            this.labelStatus.Text = "";
            // 
            // labelStatusCaption
            // 
            this.labelStatusCaption.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelStatusCaption.Location = new Point(173, 36);
            this.labelStatusCaption.Name = "labelStatusCaption";
            this.labelStatusCaption.Size = new Size(71, 15);
            this.labelStatusCaption.TabIndex = 27;
            this.labelStatusCaption.Text = "Status:";
            this.labelStatusCaption.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelImei
            // 
            this.labelImei.AutoSize = true;
            this.labelImei.Location = new Point(243, 19);
            this.labelImei.Name = "labelImei";
            this.labelImei.Size = new Size(16, 13);
            this.labelImei.TabIndex = 23;
            this.labelImei.Text = "";
            // 
            // linkLabelFolder
            // 
            this.linkLabelFolder.LinkArea = new LinkArea(0, 0);
            this.linkLabelFolder.Location = new Point(79, 55);
            this.linkLabelFolder.Name = "linkLabelFolder";
            this.linkLabelFolder.Size = new Size(279, 18);
            this.linkLabelFolder.TabIndex = 22;
            this.linkLabelFolder.Text = "";
            this.linkLabelFolder.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabelFolder_LinkClicked);
            // 
            // labelSerial
            // 
            this.labelSerial.AutoSize = true;
            this.labelSerial.Location = new Point(79, 36);
            this.labelSerial.Name = "labelSerial";
            this.labelSerial.Size = new Size(16, 13);
            this.labelSerial.TabIndex = 20;
            this.labelSerial.Text = "";
            // 
            // labelLastBackup
            // 
            this.labelLastBackup.AutoSize = true;
            this.labelLastBackup.Location = new Point(79, 19);
            this.labelLastBackup.Name = "labelLastBackup";
            this.labelLastBackup.Size = new Size(16, 13);
            this.labelLastBackup.TabIndex = 19;
            this.labelLastBackup.Text = "";
            // 
            // labelImeiCaption
            // 
            this.labelImeiCaption.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelImeiCaption.Location = new Point(180, 18);
            this.labelImeiCaption.Name = "labelImeiCaption";
            this.labelImeiCaption.Size = new Size(64, 15);
            this.labelImeiCaption.TabIndex = 18;
            this.labelImeiCaption.Text = "IMEI:";
            this.labelImeiCaption.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelFolderCaption
            // 
            this.labelFolderCaption.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelFolderCaption.Location = new Point(3, 54);
            this.labelFolderCaption.Name = "labelFolderCaption";
            this.labelFolderCaption.Size = new Size(76, 15);
            this.labelFolderCaption.TabIndex = 17;
            this.labelFolderCaption.Text = "Folder:";
            this.labelFolderCaption.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelSerialCaption
            // 
            this.labelSerialCaption.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelSerialCaption.Location = new Point(3, 35);
            this.labelSerialCaption.Name = "labelSerialCaption";
            this.labelSerialCaption.Size = new Size(76, 15);
            this.labelSerialCaption.TabIndex = 15;
            this.labelSerialCaption.Text = "Serial:";
            this.labelSerialCaption.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelLastBackupCaption
            // 
            this.labelLastBackupCaption.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelLastBackupCaption.Location = new Point(3, 18);
            this.labelLastBackupCaption.Name = "labelLastBackupCaption";
            this.labelLastBackupCaption.Size = new Size(76, 15);
            this.labelLastBackupCaption.TabIndex = 14;
            this.labelLastBackupCaption.Text = "Last backup:";
            this.labelLastBackupCaption.TextAlign = ContentAlignment.MiddleRight;
            // 
            // panelPassword
            // 
            this.panelPassword.Controls.Add(this.labelPasswordPrompt);
            this.panelPassword.Controls.Add(this.textBoxPassword);
            this.panelPassword.Controls.Add(this.buttonVerify);
            this.panelPassword.Location = new Point(86, 267);
            this.panelPassword.Name = "panelPassword";
            this.panelPassword.Size = new Size(383, 117);
            this.panelPassword.TabIndex = 65;
            this.panelPassword.Visible = false;
            // 
            // labelPasswordPrompt
            // 
            this.labelPasswordPrompt.Font = new Font("", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.labelPasswordPrompt.Location = new Point(20, 3);
            this.labelPasswordPrompt.Name = "labelPasswordPrompt";
            this.labelPasswordPrompt.Size = new Size(352, 56);
            this.labelPasswordPrompt.TabIndex = 64;
            this.labelPasswordPrompt.Text = "This backup is encrypted. Type its password and press Verify to check it.";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new Point(31, 62);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new Size(227, 20);
            this.textBoxPassword.TabIndex = 63;
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.textBoxPassword.TextChanged += new EventHandler(this.textBoxPassword_TextChanged);
            // 
            // buttonVerify
            // 
            this.buttonVerify.BackColor = SystemColors.Control;
            this.buttonVerify.Enabled = false;
            this.buttonVerify.Location = new Point(264, 59);
            this.buttonVerify.Name = "buttonVerify";
            this.buttonVerify.Size = new Size(75, 24);
            this.buttonVerify.TabIndex = 62;
            this.buttonVerify.Text = "Verify";
            this.buttonVerify.UseVisualStyleBackColor = false;
            this.buttonVerify.Click += new EventHandler(this.buttonVerify_Click);
            // 
            // backgroundWorker3
            // 
            this.backgroundWorker3.DoWork += new DoWorkEventHandler(this.backgroundWorker3_DoWork);
            // 
            // timer
            // 
            this.timer.Interval = 50;
            this.timer.Tick += new EventHandler(this.timer_Tick);
            // 
            // btnRegister
            // 
            this.btnRegister.BackColor = SystemColors.Control;
            this.btnRegister.Location = new Point(303, 395);
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.Size = new Size(75, 24);
            this.btnRegister.TabIndex = 30;
            this.btnRegister.Text = "Register…";
            this.btnRegister.UseVisualStyleBackColor = false;
            this.btnRegister.Click += new EventHandler(Register_Click);
            // 
            // buttonQuit
            // 
            this.buttonQuit.BackColor = SystemColors.Control;
            this.buttonQuit.Location = new Point(384, 395);
            this.buttonQuit.Name = "buttonQuit";
            this.buttonQuit.Size = new Size(75, 24);
            this.buttonQuit.TabIndex = 31;
            this.buttonQuit.Text = "Quit";
            this.buttonQuit.UseVisualStyleBackColor = false;
            this.buttonQuit.Click += new EventHandler(closeButton_Click);
            // 
            // linkLabelFooter
            // 
            this.linkLabelFooter.LinkArea = new LinkArea(0, 0);
            this.linkLabelFooter.Location = new Point(2, 387);
            this.linkLabelFooter.Name = "linkLabelFooter";
            this.linkLabelFooter.Size = new Size(294, 47);
            this.linkLabelFooter.TabIndex = 35;
            this.linkLabelFooter.Text = "Pick a backup above, then export its contents with the links beside each count or from the menus.";
            // 
            // panelFiles
            // 
            this.panelFiles.Controls.Add(this.labelFilesStatus);
            this.panelFiles.Controls.Add(this.buttonExtractFiles);
            this.panelFiles.Controls.Add(this.buttonCancelFiles);
            this.panelFiles.Controls.Add(this.treeViewFiles);
            this.panelFiles.Location = new Point(86, 159);
            this.panelFiles.Name = "panelFiles";
            this.panelFiles.Size = new Size(383, 225);
            this.panelFiles.TabIndex = 67;
            this.panelFiles.Visible = false;
            // 
            // labelFilesStatus
            // 
            this.labelFilesStatus.AutoSize = true;
            this.labelFilesStatus.Location = new Point(15, 199);
            this.labelFilesStatus.Name = "labelFilesStatus";
            this.labelFilesStatus.Size = new Size(16, 13);
            this.labelFilesStatus.TabIndex = 61;
            this.labelFilesStatus.Text = "";
            // 
            // buttonExtractFiles
            // 
            this.buttonExtractFiles.BackColor = SystemColors.Control;
            this.buttonExtractFiles.Enabled = false;
            this.buttonExtractFiles.Location = new Point(178, 194);
            this.buttonExtractFiles.Name = "buttonExtractFiles";
            this.buttonExtractFiles.Size = new Size(94, 24);
            this.buttonExtractFiles.TabIndex = 60;
            this.buttonExtractFiles.Text = "Extract";
            this.buttonExtractFiles.UseVisualStyleBackColor = false;
            this.buttonExtractFiles.Click += new EventHandler(this.RestoreSelectedFilesClick);
            // 
            // buttonCancelFiles
            // 
            this.buttonCancelFiles.BackColor = SystemColors.Control;
            this.buttonCancelFiles.Location = new Point(278, 194);
            this.buttonCancelFiles.Name = "buttonCancelFiles";
            this.buttonCancelFiles.Size = new Size(94, 24);
            this.buttonCancelFiles.TabIndex = 59;
            this.buttonCancelFiles.Text = "Cancel";
            this.buttonCancelFiles.UseVisualStyleBackColor = false;
            this.buttonCancelFiles.Click += new EventHandler(this.CancelChooseFilesClick);
            // 
            // treeViewFiles
            // 
            this.treeViewFiles.CheckBoxes = true;
            this.treeViewFiles.Location = new Point(18, 3);
            this.treeViewFiles.Name = "treeViewFiles";
            this.treeViewFiles.Size = new Size(357, 188);
            this.treeViewFiles.TabIndex = 34;
            this.treeViewFiles.AfterCheck += new TreeViewEventHandler(this.treeViewFiles_AfterCheck);
            this.treeViewFiles.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(treeViewFiles_NodeMouseDoubleClick);
            // 
            // panelDeviceInfo
            // 
            this.panelDeviceInfo.Controls.Add(this.labelDeviceTitle);
            this.panelDeviceInfo.Controls.Add(this.labelDeviceTypeCaption);
            this.panelDeviceInfo.Controls.Add(this.labelLastBackupCaption);
            this.panelDeviceInfo.Controls.Add(this.labelSerialCaption);
            this.panelDeviceInfo.Controls.Add(this.labelFolderCaption);
            this.panelDeviceInfo.Controls.Add(this.labelFirmware);
            this.panelDeviceInfo.Controls.Add(this.labelImeiCaption);
            this.panelDeviceInfo.Controls.Add(this.labelDeviceType);
            this.panelDeviceInfo.Controls.Add(this.labelLastBackup);
            this.panelDeviceInfo.Controls.Add(this.labelFirmwareCaption);
            this.panelDeviceInfo.Controls.Add(this.labelSerial);
            this.panelDeviceInfo.Controls.Add(this.labelStatus);
            this.panelDeviceInfo.Controls.Add(this.labelImei);
            this.panelDeviceInfo.Controls.Add(this.labelStatusCaption);
            this.panelDeviceInfo.Controls.Add(this.linkLabelFolder);
            this.panelDeviceInfo.Location = new Point(87, 159);
            this.panelDeviceInfo.Name = "panelDeviceInfo";
            this.panelDeviceInfo.Size = new Size(382, 103);
            this.panelDeviceInfo.TabIndex = 68;
            this.panelDeviceInfo.Visible = false;
            // 
            // panelWait
            // 
            this.panelWait.Controls.Add(this.labelWaitStatus);
            this.panelWait.Controls.Add(this.pictureBoxWait);
            this.panelWait.Location = new Point(86, 161);
            this.panelWait.Name = "panelWait";
            this.panelWait.Size = new Size(383, 223);
            this.panelWait.TabIndex = 69;
            this.panelWait.Visible = false;
            // 
            // labelWaitStatus
            // 
            this.labelWaitStatus.Location = new Point(10, 191);
            this.labelWaitStatus.Name = "labelWaitStatus";
            this.labelWaitStatus.Size = new Size(365, 19);
            this.labelWaitStatus.TabIndex = 2;
            this.labelWaitStatus.Text = "";
            this.labelWaitStatus.TextAlign = ContentAlignment.TopCenter;
            // 
            // pictureBoxWait
            // 
            this.pictureBoxWait.BackColor = Color.Transparent;
            this.pictureBoxWait.Location = new Point(145, 3);
            this.pictureBoxWait.Name = "pictureBoxWait";
            this.pictureBoxWait.Size = new Size(95, 187);
            this.pictureBoxWait.TabIndex = 0;
            this.pictureBoxWait.TabStop = false;
            // 
            // backgroundWorker2
            // 
            this.backgroundWorker2.WorkerReportsProgress = true;
            this.backgroundWorker2.DoWork += new DoWorkEventHandler(this.FilesLoadingBackgroundWorkerDoWork);
            this.backgroundWorker2.ProgressChanged += new ProgressChangedEventHandler(this.FilesLoadingBackgroundWorkerProgressChanged);
            this.backgroundWorker2.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.FilesLoadingBackgroundWorkerRunWorkerCompleted);
            // 
            // pictureBoxIpsw
            // 
            this.pictureBoxIpsw.Image = Resources.ipsw_medium;
            this.pictureBoxIpsw.Location = new Point(11, 50);
            this.pictureBoxIpsw.Name = "pictureBoxIpsw";
            this.pictureBoxIpsw.Size = new Size(75, 75);
            this.pictureBoxIpsw.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxIpsw.TabIndex = 60;
            this.pictureBoxIpsw.TabStop = false;
            // 
            // pictureBoxDevice
            // 
            this.pictureBoxDevice.BackColor = Color.Transparent;
            this.pictureBoxDevice.Image = Resources.iphone_4_hires_small;
            this.pictureBoxDevice.InitialImage = null;
            this.pictureBoxDevice.Location = new Point(23, 150);
            this.pictureBoxDevice.Name = "pictureBoxDevice";
            this.pictureBoxDevice.Size = new Size(47, 90);
            this.pictureBoxDevice.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxDevice.TabIndex = 59;
            this.pictureBoxDevice.TabStop = false;
            // 
            // pictureBoxInfo
            // 
            this.pictureBoxInfo.Image = (Image)resources.GetObject("pictureBoxInfo.Image");
            this.pictureBoxInfo.Location = new Point(20, 264);
            this.pictureBoxInfo.Name = "pictureBoxInfo";
            this.pictureBoxInfo.Size = new Size(55, 78);
            this.pictureBoxInfo.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxInfo.TabIndex = 61;
            this.pictureBoxInfo.TabStop = false;
            // 
            // menuStripMain
            // 
            this.menuStripMain.Items.AddRange(new ToolStripItem[] {
            this.menuFile,
            this.menuView,
            this.menuExport,
            this.menuHelp});
            this.menuStripMain.Location = new Point(0, 0);
            this.menuStripMain.Name = "menuStripMain";
            this.menuStripMain.Size = new Size(471, 24);
            this.menuStripMain.TabIndex = 70;
            this.menuStripMain.Text = "";
            // 
            // menuFile
            // 
            this.menuFile.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuFileViewPlist,
            this.menuFileSeparator1,
            this.menuFileContactsCsv,
            this.menuFileContactsVCard,
            this.menuFileContactsVCards,
            this.menuFileSeparator2,
            this.menuFileCalendarCsv,
            this.menuFileCalendarIcal,
            this.menuFileSeparator3,
            this.menuFileTextsCsv,
            this.menuFileCallsCsv,
            this.menuFileNotes,
            this.menuFileSeparator4,
            this.menuFileLocationsCsv,
            this.menuFileLocationsKml,
            this.menuFileSeparator5,
            this.menuFileExit});
            this.menuFile.Name = "menuFile";
            this.menuFile.Size = new Size(37, 20);
            this.menuFile.Text = "File";
            // 
            // menuFileViewPlist
            // 
            this.menuFileViewPlist.Name = "menuFileViewPlist";
            this.menuFileViewPlist.Size = new Size(236, 22);
            this.menuFileViewPlist.Text = "View plist file…";
            this.menuFileViewPlist.Click += new EventHandler(this.viewPlistFileToolStripMenuItem_Click);
            // 
            // menuFileSeparator1
            // 
            this.menuFileSeparator1.Name = "menuFileSeparator1";
            this.menuFileSeparator1.Size = new Size(233, 6);
            // 
            // menuFileContactsCsv
            // 
            this.menuFileContactsCsv.Name = "menuFileContactsCsv";
            this.menuFileContactsCsv.Size = new Size(236, 22);
            this.menuFileContactsCsv.Text = "Contacts to CSV…";
            this.menuFileContactsCsv.Click += new EventHandler(this.DumpContactsDatabaseClicked);
            // 
            // menuFileContactsVCard
            // 
            this.menuFileContactsVCard.Name = "menuFileContactsVCard";
            this.menuFileContactsVCard.Size = new Size(236, 22);
            this.menuFileContactsVCard.Text = "Contacts to one vCard file…";
            this.menuFileContactsVCard.Click += new EventHandler(this.ContactsToSingleVCardExtraction);
            // 
            // menuFileContactsVCards
            // 
            this.menuFileContactsVCards.Name = "menuFileContactsVCards";
            this.menuFileContactsVCards.Size = new Size(236, 22);
            this.menuFileContactsVCards.Text = "Contacts to vCard folder…";
            this.menuFileContactsVCards.Click += new EventHandler(this.convertContactsFileToolStripMenuItem_Click);
            // 
            // menuFileSeparator2
            // 
            this.menuFileSeparator2.Name = "menuFileSeparator2";
            this.menuFileSeparator2.Size = new Size(233, 6);
            // 
            // menuFileCalendarCsv
            // 
            this.menuFileCalendarCsv.Name = "menuFileCalendarCsv";
            this.menuFileCalendarCsv.Size = new Size(236, 22);
            this.menuFileCalendarCsv.Text = "Calendar to CSV…";
            this.menuFileCalendarCsv.Click += new EventHandler(this.DumpCalendarDatabaseClicked);
            // 
            // menuFileCalendarIcal
            // 
            this.menuFileCalendarIcal.Name = "menuFileCalendarIcal";
            this.menuFileCalendarIcal.Size = new Size(236, 22);
            this.menuFileCalendarIcal.Text = "Calendar to iCal…";
            this.menuFileCalendarIcal.Click += new EventHandler(this.convertCalendarFileToolStripMenuItem_Click);
            // 
            // menuFileSeparator3
            // 
            this.menuFileSeparator3.Name = "menuFileSeparator3";
            this.menuFileSeparator3.Size = new Size(233, 6);
            // 
            // menuFileTextsCsv
            // 
            this.menuFileTextsCsv.Name = "menuFileTextsCsv";
            this.menuFileTextsCsv.Size = new Size(236, 22);
            this.menuFileTextsCsv.Text = "Texts to CSV…";
            this.menuFileTextsCsv.Click += new EventHandler(this.MessagesToCSVExtraction);
            // 
            // menuFileCallsCsv
            // 
            this.menuFileCallsCsv.Name = "menuFileCallsCsv";
            this.menuFileCallsCsv.Size = new Size(236, 22);
            this.menuFileCallsCsv.Text = "Call history to CSV…";
            this.menuFileCallsCsv.Click += new EventHandler(this.CallHistoryToCSVExtraction);
            // 
            // menuFileNotes
            // 
            this.menuFileNotes.Name = "menuFileNotes";
            this.menuFileNotes.Size = new Size(236, 22);
            this.menuFileNotes.Text = "Notes to files…";
            this.menuFileNotes.Click += new EventHandler(this.DumpNotesDatabaseClicked);
            // 
            // menuFileSeparator4
            // 
            this.menuFileSeparator4.Name = "menuFileSeparator4";
            this.menuFileSeparator4.Size = new Size(233, 6);
            // 
            // menuFileExit
            // 
            this.menuFileExit.Name = "menuFileExit";
            this.menuFileExit.Size = new Size(236, 22);
            this.menuFileExit.Text = "Exit";
            this.menuFileExit.Click += new EventHandler(closeButton_Click);
            // 
            // menuView
            // 
            this.menuView.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuViewContacts,
            this.menuViewCalendar,
            this.menuViewNotes});
            this.menuView.Name = "menuView";
            this.menuView.Size = new Size(44, 20);
            this.menuView.Text = "View";
            this.menuView.Visible = false;
            // 
            // menuViewContacts
            // 
            this.menuViewContacts.Enabled = false;
            this.menuViewContacts.Name = "menuViewContacts";
            this.menuViewContacts.Size = new Size(199, 22);
            this.menuViewContacts.Text = "View contacts";
            this.menuViewContacts.Click += new EventHandler(this.viewContactsToolStripMenuItem_Click);
            // 
            // menuViewCalendar
            // 
            this.menuViewCalendar.Enabled = false;
            this.menuViewCalendar.Name = "menuViewCalendar";
            this.menuViewCalendar.Size = new Size(199, 22);
            this.menuViewCalendar.Text = "View calendar";
            this.menuViewCalendar.Click += new EventHandler(viewCalendarToolStripMenuItem_Click);
            // 
            // menuViewNotes
            // 
            this.menuViewNotes.Enabled = false;
            this.menuViewNotes.Name = "menuViewNotes";
            this.menuViewNotes.Size = new Size(199, 22);
            this.menuViewNotes.Text = "View notes";
            this.menuViewNotes.Click += new EventHandler(viewNotesToolStripMenuItem_Click);
            // 
            // menuExport
            // 
            this.menuExport.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuExportContactsCsv,
            this.menuExportContactsVCard,
            this.menuExportContactsVCards,
            this.menuExportSeparator1,
            this.menuExportCalendarCsv,
            this.menuExportCalendarIcal,
            this.menuExportSeparator2,
            this.menuExportTexts,
            this.menuExportCalls,
            this.menuExportNotes,
            this.menuExportSeparator3,
            this.menuExportLocationsCsv,
            this.menuExportLocationsKml,
            this.menuExportSeparator4,
            this.menuExportPhotos,
            this.menuExportVideos,
            this.menuExportVoicemails,
            this.menuExportVoiceMemos});
            this.menuExport.Name = "menuExport";
            this.menuExport.Size = new Size(54, 20);
            this.menuExport.Text = "Export";
            // 
            // menuExportContactsCsv
            // 
            this.menuExportContactsCsv.Enabled = false;
            this.menuExportContactsCsv.Name = "menuExportContactsCsv";
            this.menuExportContactsCsv.Size = new Size(188, 22);
            this.menuExportContactsCsv.Text = "Export contacts to CSV";
            this.menuExportContactsCsv.Click += new EventHandler(this.ContactsToCSVExtraction);
            // 
            // menuExportContactsVCard
            // 
            this.menuExportContactsVCard.Enabled = false;
            this.menuExportContactsVCard.Name = "menuExportContactsVCard";
            this.menuExportContactsVCard.Size = new Size(188, 22);
            this.menuExportContactsVCard.Text = "Export contacts to vCard";
            this.menuExportContactsVCard.Click += new EventHandler(this.ContactsToVCardExtraction);
            // 
            // menuExportContactsVCards
            // 
            this.menuExportContactsVCards.Enabled = false;
            this.menuExportContactsVCards.Name = "menuExportContactsVCards";
            this.menuExportContactsVCards.Size = new Size(188, 22);
            this.menuExportContactsVCards.Text = "Export contacts to vCard files";
            this.menuExportContactsVCards.Click += new EventHandler(this.exportContactsToolStripMenuItem_Click);
            // 
            // menuExportSeparator1
            // 
            this.menuExportSeparator1.Name = "menuExportSeparator1";
            this.menuExportSeparator1.Size = new Size(185, 6);
            // 
            // menuExportCalendarCsv
            // 
            this.menuExportCalendarCsv.Enabled = false;
            this.menuExportCalendarCsv.Name = "menuExportCalendarCsv";
            this.menuExportCalendarCsv.Size = new Size(188, 22);
            this.menuExportCalendarCsv.Text = "Export calendar to CSV";
            this.menuExportCalendarCsv.Click += new EventHandler(this.CalendarToCSVExtraction);
            // 
            // menuExportCalendarIcal
            // 
            this.menuExportCalendarIcal.Enabled = false;
            this.menuExportCalendarIcal.Name = "menuExportCalendarIcal";
            this.menuExportCalendarIcal.Size = new Size(188, 22);
            this.menuExportCalendarIcal.Text = "Export calendar to iCal";
            this.menuExportCalendarIcal.Click += new EventHandler(this.menuExportCalendarIcal_Click);
            // 
            // menuExportSeparator2
            // 
            this.menuExportSeparator2.Name = "menuExportSeparator2";
            this.menuExportSeparator2.Size = new Size(185, 6);
            // 
            // menuExportTexts
            // 
            this.menuExportTexts.Enabled = false;
            this.menuExportTexts.Name = "menuExportTexts";
            this.menuExportTexts.Size = new Size(188, 22);
            this.menuExportTexts.Text = "Export texts";
            this.menuExportTexts.Click += new EventHandler(this.menuExportTexts_Click);
            // 
            // menuExportCalls
            // 
            this.menuExportCalls.Enabled = false;
            this.menuExportCalls.Name = "menuExportCalls";
            this.menuExportCalls.Size = new Size(188, 22);
            this.menuExportCalls.Text = "Export call history";
            this.menuExportCalls.Click += new EventHandler(this.menuExportCalls_Click);
            // 
            // menuExportNotes
            // 
            this.menuExportNotes.Enabled = false;
            this.menuExportNotes.Name = "menuExportNotes";
            this.menuExportNotes.Size = new Size(188, 22);
            this.menuExportNotes.Text = "Export notes";
            this.menuExportNotes.Click += new EventHandler(this.menuExportNotes_Click);
            // 
            // menuExportSeparator3
            // 
            this.menuExportSeparator3.Name = "menuExportSeparator3";
            this.menuExportSeparator3.Size = new Size(185, 6);
            // 
            // menuExportLocationsCsv
            // 
            this.menuExportLocationsCsv.Enabled = false;
            this.menuExportLocationsCsv.Name = "menuExportLocationsCsv";
            this.menuExportLocationsCsv.Size = new Size(188, 22);
            this.menuExportLocationsCsv.Text = "Export locations to CSV";
            this.menuExportLocationsCsv.Click += new EventHandler(this.exportLocationDataToolStripMenuItem_Click);
            // 
            // menuExportLocationsKml
            // 
            this.menuExportLocationsKml.Enabled = false;
            this.menuExportLocationsKml.Name = "menuExportLocationsKml";
            this.menuExportLocationsKml.Size = new Size(188, 22);
            this.menuExportLocationsKml.Text = "Export locations to KML";
            this.menuExportLocationsKml.Click += new EventHandler(this.menuExportLocationsKml_Click);
            // 
            // menuExportSeparator4
            // 
            this.menuExportSeparator4.Name = "menuExportSeparator4";
            this.menuExportSeparator4.Size = new Size(185, 6);
            // 
            // menuExportPhotos
            // 
            this.menuExportPhotos.Enabled = false;
            this.menuExportPhotos.Name = "menuExportPhotos";
            this.menuExportPhotos.Size = new Size(188, 22);
            this.menuExportPhotos.Text = "Export photos";
            this.menuExportPhotos.Click += new EventHandler(this.menuExportPhotos_Click);
            // 
            // menuExportVideos
            // 
            this.menuExportVideos.Enabled = false;
            this.menuExportVideos.Name = "menuExportVideos";
            this.menuExportVideos.Size = new Size(188, 22);
            this.menuExportVideos.Text = "Export videos";
            this.menuExportVideos.Click += new EventHandler(this.menuExportVideos_Click);
            // 
            // menuExportVoicemails
            // 
            this.menuExportVoicemails.Enabled = false;
            this.menuExportVoicemails.Name = "menuExportVoicemails";
            this.menuExportVoicemails.Size = new Size(188, 22);
            this.menuExportVoicemails.Text = "Export voicemails";
            this.menuExportVoicemails.Click += new EventHandler(this.menuExportVoicemails_Click);
            // 
            // menuExportVoiceMemos
            // 
            this.menuExportVoiceMemos.Enabled = false;
            this.menuExportVoiceMemos.Name = "menuExportVoiceMemos";
            this.menuExportVoiceMemos.Size = new Size(188, 22);
            this.menuExportVoiceMemos.Text = "Export voice memos";
            this.menuExportVoiceMemos.Click += new EventHandler(this.menuExportVoiceMemos_Click);
            // 
            // menuHelp
            // 
            this.menuHelp.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuHelpWebsite,
            this.menuHelpRegister,
            this.menuHelpSeparator1,
            this.menuHelpBackupFolder});
            this.menuHelp.Name = "menuHelp";
            this.menuHelp.Size = new Size(44, 20);
            this.menuHelp.Text = "Help";
            // 
            // menuHelpWebsite
            // 
            this.menuHelpWebsite.Name = "menuHelpWebsite";
            this.menuHelpWebsite.Size = new Size(147, 22);
            this.menuHelpWebsite.Text = "Visit website";
            this.menuHelpWebsite.Click += new EventHandler(VisitWebsite_Click);
            // 
            // menuHelpRegister
            // 
            this.menuHelpRegister.Name = "menuHelpRegister";
            this.menuHelpRegister.Size = new Size(147, 22);
            this.menuHelpRegister.Text = "Register…";
            this.menuHelpRegister.Visible = false;
            this.menuHelpRegister.Click += new EventHandler(menuHelpRegister_Click);
            // 
            // menuHelpSeparator1
            // 
            this.menuHelpSeparator1.Name = "menuHelpSeparator1";
            this.menuHelpSeparator1.Size = new Size(144, 6);
            // 
            // menuHelpBackupFolder
            // 
            this.menuHelpBackupFolder.Name = "menuHelpBackupFolder";
            this.menuHelpBackupFolder.Size = new Size(147, 22);
            this.menuHelpBackupFolder.Text = "Show backup folder";
            this.menuHelpBackupFolder.Click += new EventHandler(menuHelpBackupFolder_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "";
            // 
            // imageList
            // 
            this.imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            this.imageList.TransparentColor = Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            // 
            // menuFileLocationsCsv
            // 
            this.menuFileLocationsCsv.Name = "menuFileLocationsCsv";
            this.menuFileLocationsCsv.Size = new Size(236, 22);
            this.menuFileLocationsCsv.Text = "Locations to CSV…";
            this.menuFileLocationsCsv.Click += new EventHandler(this.mapCsv_Click);
            // 
            // menuFileLocationsKml
            // 
            this.menuFileLocationsKml.Name = "menuFileLocationsKml";
            this.menuFileLocationsKml.Size = new Size(236, 22);
            this.menuFileLocationsKml.Text = "Locations to KML…";
            this.menuFileLocationsKml.Click += new EventHandler(this.mapKml_Click);
            // 
            // menuFileSeparator5
            // 
            this.menuFileSeparator5.Name = "menuFileSeparator5";
            this.menuFileSeparator5.Size = new Size(233, 6);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(471, 438);
            this.Controls.Add(this.pictureBoxIpsw);
            this.Controls.Add(this.pictureBoxDevice);
            this.Controls.Add(this.linkLabelFooter);
            this.Controls.Add(this.buttonQuit);
            this.Controls.Add(this.btnRegister);
            this.Controls.Add(this.pictureBoxInfo);
            this.Controls.Add(this.panelSelectBackup);
            this.Controls.Add(this.menuStripMain);
            this.Controls.Add(this.panelBackupInfo);
            this.Controls.Add(this.panelDeviceInfo);
            this.Controls.Add(this.panelPassword);
            this.Controls.Add(this.panelWait);
            this.Controls.Add(this.panelFiles);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.Name = "FormMain";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "";
            this.Shown += new EventHandler(this.FormMain_Shown);
            this.panelSelectBackup.ResumeLayout(false);
            this.panelSelectBackup.PerformLayout();
            this.panelBackupInfo.ResumeLayout(false);
            this.panelBackupInfo.PerformLayout();
            this.panelPassword.ResumeLayout(false);
            this.panelPassword.PerformLayout();
            this.panelFiles.ResumeLayout(false);
            this.panelFiles.PerformLayout();
            this.panelDeviceInfo.ResumeLayout(false);
            this.panelDeviceInfo.PerformLayout();
            this.panelWait.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBoxWait)).EndInit();
            ((ISupportInitialize)(this.pictureBoxIpsw)).EndInit();
            ((ISupportInitialize)(this.pictureBoxDevice)).EndInit();
            ((ISupportInitialize)(this.pictureBoxInfo)).EndInit();
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
