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
        /// Builds the form with the backup info, password, device, wait and file panels hidden.
        /// They overlap on one area, so their Visible flags decide which one shows.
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
            this.linkLabelValueRight5 = new LinkLabel();
            this.labelCaptionRight5 = new Label();
            this.labelValueLeft6 = new Label();
            this.labelCaptionLeft6 = new Label();
            this.linkLabelValueLeft5 = new LinkLabel();
            this.labelCaptionLeft5 = new Label();
            this.labelCaptionLeft1 = new Label();
            this.labelCaptionRight3 = new Label();
            this.labelCaptionLeft2 = new Label();
            this.buttonInfoAction = new Button();
            this.labelCaptionRight2 = new Label();
            this.labelCaptionRight1 = new Label();
            this.linkLabelValueLeft2 = new LinkLabel();
            this.linkLabelValueLeft1 = new LinkLabel();
            this.linkLabelValueRight2 = new LinkLabel();
            this.linkLabelValueRight1 = new LinkLabel();
            this.labelCaptionLeft3 = new Label();
            this.labelCaptionLeft4 = new Label();
            this.linkLabelValueLeft3 = new LinkLabel();
            this.linkLabelValueLeft4 = new LinkLabel();
            this.linkLabelValueRight3 = new LinkLabel();
            this.labelValueRight6 = new Label();
            this.labelCaptionRight4 = new Label();
            this.labelCaptionRight6 = new Label();
            this.linkLabelValueRight4 = new LinkLabel();
            this.labelDeviceTitle = new Label();
            this.labelDeviceValueRight1 = new Label();
            this.labelDeviceValueLeft1 = new Label();
            this.labelDeviceCaptionRight1 = new Label();
            this.labelDeviceCaptionLeft1 = new Label();
            this.labelDeviceValueRight3 = new Label();
            this.labelDeviceCaptionRight3 = new Label();
            this.labelDeviceValueRight2 = new Label();
            this.linkLabelDeviceValueLeft4 = new LinkLabel();
            this.labelDeviceValueLeft3 = new Label();
            this.labelDeviceValueLeft2 = new Label();
            this.labelDeviceCaptionRight2 = new Label();
            this.labelDeviceCaptionLeft4 = new Label();
            this.labelDeviceCaptionLeft3 = new Label();
            this.labelDeviceCaptionLeft2 = new Label();
            this.panelPassword = new Panel();
            this.labelPasswordPrompt = new Label();
            this.textBoxPassword = new TextBox();
            this.buttonPasswordOk = new Button();
            this.backgroundWorker3 = new BackgroundWorker();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.btnRegister = new Button();
            this.buttonBottomRight = new Button();
            this.linkLabelFooter = new LinkLabel();
            this.panelFiles = new Panel();
            this.labelFilesStatus = new Label();
            this.buttonFilesLeft = new Button();
            this.buttonFilesRight = new Button();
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
            this.menuFirst = new ToolStripMenuItem();
            this.menuFirstItem1 = new ToolStripMenuItem();
            this.menuFirstSeparator1 = new ToolStripSeparator();
            this.menuFirstItem2 = new ToolStripMenuItem();
            this.menuFirstItem3 = new ToolStripMenuItem();
            this.menuFirstItem4 = new ToolStripMenuItem();
            this.menuFirstSeparator2 = new ToolStripSeparator();
            this.menuFirstItem5 = new ToolStripMenuItem();
            this.menuFirstItem6 = new ToolStripMenuItem();
            this.menuFirstSeparator3 = new ToolStripSeparator();
            this.menuFirstItem7 = new ToolStripMenuItem();
            this.menuFirstItem8 = new ToolStripMenuItem();
            this.menuFirstItem9 = new ToolStripMenuItem();
            this.menuFirstSeparator4 = new ToolStripSeparator();
            this.menuFirstItem12 = new ToolStripMenuItem();
            this.menuSecond = new ToolStripMenuItem();
            this.menuSecondItem1 = new ToolStripMenuItem();
            this.menuSecondItem2 = new ToolStripMenuItem();
            this.menuSecondItem3 = new ToolStripMenuItem();
            this.menuThird = new ToolStripMenuItem();
            this.menuThirdItem1 = new ToolStripMenuItem();
            this.menuThirdItem2 = new ToolStripMenuItem();
            this.menuThirdItem3 = new ToolStripMenuItem();
            this.menuThirdSeparator1 = new ToolStripSeparator();
            this.menuThirdItem4 = new ToolStripMenuItem();
            this.menuThirdItem5 = new ToolStripMenuItem();
            this.menuThirdSeparator2 = new ToolStripSeparator();
            this.menuThirdItem6 = new ToolStripMenuItem();
            this.menuThirdItem7 = new ToolStripMenuItem();
            this.menuThirdItem8 = new ToolStripMenuItem();
            this.menuThirdSeparator3 = new ToolStripSeparator();
            this.menuThirdItem9 = new ToolStripMenuItem();
            this.menuThirdItem10 = new ToolStripMenuItem();
            this.menuThirdSeparator4 = new ToolStripSeparator();
            this.menuThirdItem11 = new ToolStripMenuItem();
            this.menuThirdItem12 = new ToolStripMenuItem();
            this.menuThirdItem13 = new ToolStripMenuItem();
            this.menuThirdItem14 = new ToolStripMenuItem();
            this.menuFourth = new ToolStripMenuItem();
            this.menuFourthItem1 = new ToolStripMenuItem();
            this.menuFourthItem2 = new ToolStripMenuItem();
            this.menuFourthSeparator1 = new ToolStripSeparator();
            this.menuFourthItem3 = new ToolStripMenuItem();
            this.openFileDialog = new OpenFileDialog();
            this.imageList = new ImageList(this.components);
            this.menuFirstItem10 = new ToolStripMenuItem();
            this.menuFirstItem11 = new ToolStripMenuItem();
            this.menuFirstSeparator5 = new ToolStripSeparator();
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
            this.linkLabelBackupHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(PushPin1);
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
            this.panelBackupInfo.Controls.Add(this.linkLabelValueRight5);
            this.panelBackupInfo.Controls.Add(this.labelCaptionRight5);
            this.panelBackupInfo.Controls.Add(this.labelValueLeft6);
            this.panelBackupInfo.Controls.Add(this.labelCaptionLeft6);
            this.panelBackupInfo.Controls.Add(this.linkLabelValueLeft5);
            this.panelBackupInfo.Controls.Add(this.labelCaptionLeft5);
            this.panelBackupInfo.Controls.Add(this.labelCaptionLeft1);
            this.panelBackupInfo.Controls.Add(this.labelCaptionRight3);
            this.panelBackupInfo.Controls.Add(this.labelCaptionLeft2);
            this.panelBackupInfo.Controls.Add(this.buttonInfoAction);
            this.panelBackupInfo.Controls.Add(this.labelCaptionRight2);
            this.panelBackupInfo.Controls.Add(this.labelCaptionRight1);
            this.panelBackupInfo.Controls.Add(this.linkLabelValueLeft2);
            this.panelBackupInfo.Controls.Add(this.linkLabelValueLeft1);
            this.panelBackupInfo.Controls.Add(this.linkLabelValueRight2);
            this.panelBackupInfo.Controls.Add(this.linkLabelValueRight1);
            this.panelBackupInfo.Controls.Add(this.labelCaptionLeft3);
            this.panelBackupInfo.Controls.Add(this.labelCaptionLeft4);
            this.panelBackupInfo.Controls.Add(this.linkLabelValueLeft3);
            this.panelBackupInfo.Controls.Add(this.linkLabelValueLeft4);
            this.panelBackupInfo.Controls.Add(this.linkLabelValueRight3);
            this.panelBackupInfo.Controls.Add(this.labelValueRight6);
            this.panelBackupInfo.Controls.Add(this.labelCaptionRight4);
            this.panelBackupInfo.Controls.Add(this.labelCaptionRight6);
            this.panelBackupInfo.Controls.Add(this.linkLabelValueRight4);
            this.panelBackupInfo.Location = new Point(86, 267);
            this.panelBackupInfo.Name = "panelBackupInfo";
            this.panelBackupInfo.Size = new Size(383, 117);
            this.panelBackupInfo.TabIndex = 66;
            this.panelBackupInfo.Visible = false;
            // 
            // linkLabelValueRight5
            // 
            this.linkLabelValueRight5.AutoSize = true;
            this.linkLabelValueRight5.LinkArea = new LinkArea(0, 0);
            this.linkLabelValueRight5.Location = new Point(244, 70);
            this.linkLabelValueRight5.Name = "linkLabelValueRight5";
            this.linkLabelValueRight5.Size = new Size(16, 13);
            this.linkLabelValueRight5.TabIndex = 64;
            this.linkLabelValueRight5.Text = "";
            this.linkLabelValueRight5.LinkClicked += new LinkLabelLinkClickedEventHandler(this.mapTween_LinkClicked);
            // 
            // labelCaptionRight5
            // 
            this.labelCaptionRight5.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelCaptionRight5.Location = new Point(145, 69);
            this.labelCaptionRight5.Name = "labelCaptionRight5";
            this.labelCaptionRight5.Size = new Size(100, 16);
            this.labelCaptionRight5.TabIndex = 63;
            this.labelCaptionRight5.Text = "Locations:";
            this.labelCaptionRight5.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelValueLeft6
            // 
            this.labelValueLeft6.AutoSize = true;
            this.labelValueLeft6.Location = new Point(78, 87);
            this.labelValueLeft6.Name = "labelValueLeft6";
            this.labelValueLeft6.Size = new Size(16, 13);
            this.labelValueLeft6.TabIndex = 62;
            this.labelValueLeft6.Text = "";
            this.labelValueLeft6.Visible = false;
            // 
            // labelCaptionLeft6
            // 
            this.labelCaptionLeft6.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelCaptionLeft6.Location = new Point(3, 86);
            this.labelCaptionLeft6.Name = "labelCaptionLeft6";
            this.labelCaptionLeft6.Size = new Size(76, 15);
            this.labelCaptionLeft6.TabIndex = 61;
            this.labelCaptionLeft6.Text = "Other files:";
            this.labelCaptionLeft6.TextAlign = ContentAlignment.MiddleRight;
            this.labelCaptionLeft6.Visible = false;
            // 
            // linkLabelValueLeft5
            // 
            this.linkLabelValueLeft5.AutoSize = true;
            this.linkLabelValueLeft5.LinkArea = new LinkArea(0, 0);
            this.linkLabelValueLeft5.Location = new Point(78, 70);
            this.linkLabelValueLeft5.Name = "linkLabelValueLeft5";
            this.linkLabelValueLeft5.Size = new Size(16, 13);
            this.linkLabelValueLeft5.TabIndex = 60;
            this.linkLabelValueLeft5.Text = "";
            this.linkLabelValueLeft5.LinkClicked += new LinkLabelLinkClickedEventHandler(this.RestoreText_Click);
            // 
            // labelCaptionLeft5
            // 
            this.labelCaptionLeft5.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelCaptionLeft5.Location = new Point(3, 69);
            this.labelCaptionLeft5.Name = "labelCaptionLeft5";
            this.labelCaptionLeft5.Size = new Size(76, 15);
            this.labelCaptionLeft5.TabIndex = 59;
            this.labelCaptionLeft5.Text = "Messages:";
            this.labelCaptionLeft5.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelCaptionLeft1
            // 
            this.labelCaptionLeft1.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelCaptionLeft1.Location = new Point(3, 0);
            this.labelCaptionLeft1.Name = "labelCaptionLeft1";
            this.labelCaptionLeft1.Size = new Size(76, 15);
            this.labelCaptionLeft1.TabIndex = 29;
            this.labelCaptionLeft1.Text = "Voicemails:";
            this.labelCaptionLeft1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelCaptionRight3
            // 
            this.labelCaptionRight3.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelCaptionRight3.Location = new Point(181, 35);
            this.labelCaptionRight3.Name = "labelCaptionRight3";
            this.labelCaptionRight3.Size = new Size(64, 15);
            this.labelCaptionRight3.TabIndex = 40;
            this.labelCaptionRight3.Text = "Calendar:";
            this.labelCaptionRight3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelCaptionLeft2
            // 
            this.labelCaptionLeft2.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelCaptionLeft2.Location = new Point(3, 17);
            this.labelCaptionLeft2.Name = "labelCaptionLeft2";
            this.labelCaptionLeft2.Size = new Size(76, 15);
            this.labelCaptionLeft2.TabIndex = 30;
            this.labelCaptionLeft2.Text = "Recordings:";
            this.labelCaptionLeft2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // buttonInfoAction
            // 
            this.buttonInfoAction.BackColor = SystemColors.Control;
            this.buttonInfoAction.Location = new Point(278, 86);
            this.buttonInfoAction.Name = "buttonInfoAction";
            this.buttonInfoAction.Size = new Size(94, 24);
            this.buttonInfoAction.TabIndex = 58;
            this.buttonInfoAction.Text = "Choose files…";
            this.buttonInfoAction.UseVisualStyleBackColor = false;
            this.buttonInfoAction.Click += new EventHandler(this.ChooseFilesClick);
            // 
            // labelCaptionRight2
            // 
            this.labelCaptionRight2.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelCaptionRight2.Location = new Point(177, 17);
            this.labelCaptionRight2.Name = "labelCaptionRight2";
            this.labelCaptionRight2.Size = new Size(69, 14);
            this.labelCaptionRight2.TabIndex = 31;
            this.labelCaptionRight2.Text = "Calls:";
            this.labelCaptionRight2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelCaptionRight1
            // 
            this.labelCaptionRight1.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelCaptionRight1.Location = new Point(181, 0);
            this.labelCaptionRight1.Name = "labelCaptionRight1";
            this.labelCaptionRight1.Size = new Size(64, 15);
            this.labelCaptionRight1.TabIndex = 32;
            this.labelCaptionRight1.Text = "Contacts:";
            this.labelCaptionRight1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // linkLabelValueLeft2
            // 
            this.linkLabelValueLeft2.AutoSize = true;
            this.linkLabelValueLeft2.LinkArea = new LinkArea(0, 0);
            this.linkLabelValueLeft2.Location = new Point(79, 18);
            this.linkLabelValueLeft2.Name = "linkLabelValueLeft2";
            this.linkLabelValueLeft2.Size = new Size(16, 13);
            this.linkLabelValueLeft2.TabIndex = 34;
            this.linkLabelValueLeft2.Text = "";
            this.linkLabelValueLeft2.LinkClicked += new LinkLabelLinkClickedEventHandler(this.DumpRecordingsLinkClicked);
            // 
            // linkLabelValueLeft1
            // 
            this.linkLabelValueLeft1.AutoSize = true;
            this.linkLabelValueLeft1.LinkArea = new LinkArea(0, 0);
            this.linkLabelValueLeft1.Location = new Point(79, 2);
            this.linkLabelValueLeft1.Name = "linkLabelValueLeft1";
            this.linkLabelValueLeft1.Size = new Size(16, 13);
            this.linkLabelValueLeft1.TabIndex = 55;
            this.linkLabelValueLeft1.Text = "";
            this.linkLabelValueLeft1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.DumpVoicemailLinkClicked);
            // 
            // linkLabelValueRight2
            // 
            this.linkLabelValueRight2.AutoSize = true;
            this.linkLabelValueRight2.LinkArea = new LinkArea(0, 0);
            this.linkLabelValueRight2.Location = new Point(244, 18);
            this.linkLabelValueRight2.Name = "linkLabelValueRight2";
            this.linkLabelValueRight2.Size = new Size(16, 13);
            this.linkLabelValueRight2.TabIndex = 35;
            this.linkLabelValueRight2.Text = "";
            this.linkLabelValueRight2.LinkClicked += new LinkLabelLinkClickedEventHandler(this.CallHistory_Click);
            // 
            // linkLabelValueRight1
            // 
            this.linkLabelValueRight1.AutoSize = true;
            this.linkLabelValueRight1.LinkArea = new LinkArea(0, 0);
            this.linkLabelValueRight1.Location = new Point(244, 1);
            this.linkLabelValueRight1.Name = "linkLabelValueRight1";
            this.linkLabelValueRight1.Size = new Size(16, 13);
            this.linkLabelValueRight1.TabIndex = 36;
            this.linkLabelValueRight1.Text = "";
            this.linkLabelValueRight1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.ContactsToCSVExtraction);
            // 
            // labelCaptionLeft3
            // 
            this.labelCaptionLeft3.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelCaptionLeft3.Location = new Point(3, 35);
            this.labelCaptionLeft3.Name = "labelCaptionLeft3";
            this.labelCaptionLeft3.Size = new Size(76, 15);
            this.labelCaptionLeft3.TabIndex = 37;
            this.labelCaptionLeft3.Text = "Photos:";
            this.labelCaptionLeft3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelCaptionLeft4
            // 
            this.labelCaptionLeft4.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelCaptionLeft4.Location = new Point(3, 52);
            this.labelCaptionLeft4.Name = "labelCaptionLeft4";
            this.labelCaptionLeft4.Size = new Size(76, 15);
            this.labelCaptionLeft4.TabIndex = 38;
            this.labelCaptionLeft4.Text = "Videos:";
            this.labelCaptionLeft4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // linkLabelValueLeft3
            // 
            this.linkLabelValueLeft3.AutoSize = true;
            this.linkLabelValueLeft3.LinkArea = new LinkArea(0, 0);
            this.linkLabelValueLeft3.Location = new Point(79, 36);
            this.linkLabelValueLeft3.Name = "linkLabelValueLeft3";
            this.linkLabelValueLeft3.Size = new Size(16, 13);
            this.linkLabelValueLeft3.TabIndex = 41;
            this.linkLabelValueLeft3.Text = "";
            this.linkLabelValueLeft3.LinkClicked += new LinkLabelLinkClickedEventHandler(this.RestorePhotos_Click);
            // 
            // linkLabelValueLeft4
            // 
            this.linkLabelValueLeft4.AutoSize = true;
            this.linkLabelValueLeft4.LinkArea = new LinkArea(0, 0);
            this.linkLabelValueLeft4.Location = new Point(79, 53);
            this.linkLabelValueLeft4.Name = "linkLabelValueLeft4";
            this.linkLabelValueLeft4.Size = new Size(16, 13);
            this.linkLabelValueLeft4.TabIndex = 42;
            this.linkLabelValueLeft4.Text = "";
            this.linkLabelValueLeft4.LinkClicked += new LinkLabelLinkClickedEventHandler(this.DumpLinkClicked);
            // 
            // linkLabelValueRight3
            // 
            this.linkLabelValueRight3.AutoSize = true;
            this.linkLabelValueRight3.LinkArea = new LinkArea(0, 0);
            this.linkLabelValueRight3.Location = new Point(244, 36);
            this.linkLabelValueRight3.Name = "linkLabelValueRight3";
            this.linkLabelValueRight3.Size = new Size(16, 13);
            this.linkLabelValueRight3.TabIndex = 44;
            this.linkLabelValueRight3.Text = "";
            this.linkLabelValueRight3.LinkClicked += new LinkLabelLinkClickedEventHandler(this.CallHistoryMenuItem_Click);
            // 
            // labelValueRight6
            // 
            this.labelValueRight6.AutoSize = true;
            this.labelValueRight6.Location = new Point(244, 87);
            this.labelValueRight6.Name = "labelValueRight6";
            this.labelValueRight6.Size = new Size(16, 13);
            this.labelValueRight6.TabIndex = 48;
            this.labelValueRight6.Text = "";
            this.labelValueRight6.Visible = false;
            // 
            // labelCaptionRight4
            // 
            this.labelCaptionRight4.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelCaptionRight4.Location = new Point(167, 52);
            this.labelCaptionRight4.Name = "labelCaptionRight4";
            this.labelCaptionRight4.Size = new Size(78, 14);
            this.labelCaptionRight4.TabIndex = 45;
            this.labelCaptionRight4.Text = "Notes:";
            this.labelCaptionRight4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelCaptionRight6
            // 
            this.labelCaptionRight6.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelCaptionRight6.Location = new Point(181, 86);
            this.labelCaptionRight6.Name = "labelCaptionRight6";
            this.labelCaptionRight6.Size = new Size(64, 15);
            this.labelCaptionRight6.TabIndex = 47;
            this.labelCaptionRight6.Text = "Files:";
            this.labelCaptionRight6.TextAlign = ContentAlignment.MiddleRight;
            this.labelCaptionRight6.Visible = false;
            // 
            // linkLabelValueRight4
            // 
            this.linkLabelValueRight4.AutoSize = true;
            this.linkLabelValueRight4.LinkArea = new LinkArea(0, 0);
            this.linkLabelValueRight4.Location = new Point(244, 53);
            this.linkLabelValueRight4.Name = "linkLabelValueRight4";
            this.linkLabelValueRight4.Size = new Size(16, 13);
            this.linkLabelValueRight4.TabIndex = 46;
            this.linkLabelValueRight4.Text = "";
            this.linkLabelValueRight4.LinkClicked += new LinkLabelLinkClickedEventHandler(this.DumpNotesLinkClicked);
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
            // labelDeviceValueRight1
            // 
            this.labelDeviceValueRight1.AutoSize = true;
            this.labelDeviceValueRight1.Location = new Point(243, 1);
            this.labelDeviceValueRight1.Name = "labelDeviceValueRight1";
            this.labelDeviceValueRight1.Size = new Size(16, 13);
            this.labelDeviceValueRight1.TabIndex = 52;
            this.labelDeviceValueRight1.Text = "";
            // 
            // labelDeviceValueLeft1
            // 
            this.labelDeviceValueLeft1.AutoSize = true;
            this.labelDeviceValueLeft1.Location = new Point(79, 1);
            this.labelDeviceValueLeft1.Name = "labelDeviceValueLeft1";
            this.labelDeviceValueLeft1.Size = new Size(16, 13);
            this.labelDeviceValueLeft1.TabIndex = 51;
            this.labelDeviceValueLeft1.Text = "";
            // 
            // labelDeviceCaptionRight1
            // 
            this.labelDeviceCaptionRight1.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelDeviceCaptionRight1.Location = new Point(180, 0);
            this.labelDeviceCaptionRight1.Name = "labelDeviceCaptionRight1";
            this.labelDeviceCaptionRight1.Size = new Size(64, 15);
            this.labelDeviceCaptionRight1.TabIndex = 50;
            this.labelDeviceCaptionRight1.Text = "Firmware:";
            this.labelDeviceCaptionRight1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelDeviceCaptionLeft1
            // 
            this.labelDeviceCaptionLeft1.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelDeviceCaptionLeft1.Location = new Point(3, 0);
            this.labelDeviceCaptionLeft1.Name = "labelDeviceCaptionLeft1";
            this.labelDeviceCaptionLeft1.Size = new Size(76, 15);
            this.labelDeviceCaptionLeft1.TabIndex = 49;
            this.labelDeviceCaptionLeft1.Text = "Device:";
            this.labelDeviceCaptionLeft1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelDeviceValueRight3
            // 
            this.labelDeviceValueRight3.AutoSize = true;
            this.labelDeviceValueRight3.Location = new Point(243, 37);
            this.labelDeviceValueRight3.Name = "labelDeviceValueRight3";
            this.labelDeviceValueRight3.Size = new Size(16, 13);
            this.labelDeviceValueRight3.TabIndex = 28;
            this.labelDeviceValueRight3.Text = "";
            // 
            // labelDeviceCaptionRight3
            // 
            this.labelDeviceCaptionRight3.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelDeviceCaptionRight3.Location = new Point(173, 36);
            this.labelDeviceCaptionRight3.Name = "labelDeviceCaptionRight3";
            this.labelDeviceCaptionRight3.Size = new Size(71, 15);
            this.labelDeviceCaptionRight3.TabIndex = 27;
            this.labelDeviceCaptionRight3.Text = "Status:";
            this.labelDeviceCaptionRight3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelDeviceValueRight2
            // 
            this.labelDeviceValueRight2.AutoSize = true;
            this.labelDeviceValueRight2.Location = new Point(243, 19);
            this.labelDeviceValueRight2.Name = "labelDeviceValueRight2";
            this.labelDeviceValueRight2.Size = new Size(16, 13);
            this.labelDeviceValueRight2.TabIndex = 23;
            this.labelDeviceValueRight2.Text = "";
            // 
            // linkLabelDeviceValueLeft4
            // 
            this.linkLabelDeviceValueLeft4.LinkArea = new LinkArea(0, 0);
            this.linkLabelDeviceValueLeft4.Location = new Point(79, 55);
            this.linkLabelDeviceValueLeft4.Name = "linkLabelDeviceValueLeft4";
            this.linkLabelDeviceValueLeft4.Size = new Size(279, 18);
            this.linkLabelDeviceValueLeft4.TabIndex = 22;
            this.linkLabelDeviceValueLeft4.Text = "";
            this.linkLabelDeviceValueLeft4.LinkClicked += new LinkLabelLinkClickedEventHandler(LinkClicked);
            // 
            // labelDeviceValueLeft3
            // 
            this.labelDeviceValueLeft3.AutoSize = true;
            this.labelDeviceValueLeft3.Location = new Point(79, 36);
            this.labelDeviceValueLeft3.Name = "labelDeviceValueLeft3";
            this.labelDeviceValueLeft3.Size = new Size(16, 13);
            this.labelDeviceValueLeft3.TabIndex = 20;
            this.labelDeviceValueLeft3.Text = "";
            // 
            // labelDeviceValueLeft2
            // 
            this.labelDeviceValueLeft2.AutoSize = true;
            this.labelDeviceValueLeft2.Location = new Point(79, 19);
            this.labelDeviceValueLeft2.Name = "labelDeviceValueLeft2";
            this.labelDeviceValueLeft2.Size = new Size(16, 13);
            this.labelDeviceValueLeft2.TabIndex = 19;
            this.labelDeviceValueLeft2.Text = "";
            // 
            // labelDeviceCaptionRight2
            // 
            this.labelDeviceCaptionRight2.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelDeviceCaptionRight2.Location = new Point(180, 18);
            this.labelDeviceCaptionRight2.Name = "labelDeviceCaptionRight2";
            this.labelDeviceCaptionRight2.Size = new Size(64, 15);
            this.labelDeviceCaptionRight2.TabIndex = 18;
            this.labelDeviceCaptionRight2.Text = "IMEI:";
            this.labelDeviceCaptionRight2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelDeviceCaptionLeft4
            // 
            this.labelDeviceCaptionLeft4.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelDeviceCaptionLeft4.Location = new Point(3, 54);
            this.labelDeviceCaptionLeft4.Name = "labelDeviceCaptionLeft4";
            this.labelDeviceCaptionLeft4.Size = new Size(76, 15);
            this.labelDeviceCaptionLeft4.TabIndex = 17;
            this.labelDeviceCaptionLeft4.Text = "Folder:";
            this.labelDeviceCaptionLeft4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelDeviceCaptionLeft3
            // 
            this.labelDeviceCaptionLeft3.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelDeviceCaptionLeft3.Location = new Point(3, 35);
            this.labelDeviceCaptionLeft3.Name = "labelDeviceCaptionLeft3";
            this.labelDeviceCaptionLeft3.Size = new Size(76, 15);
            this.labelDeviceCaptionLeft3.TabIndex = 15;
            this.labelDeviceCaptionLeft3.Text = "Serial:";
            this.labelDeviceCaptionLeft3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelDeviceCaptionLeft2
            // 
            this.labelDeviceCaptionLeft2.Font = new Font("", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelDeviceCaptionLeft2.Location = new Point(3, 18);
            this.labelDeviceCaptionLeft2.Name = "labelDeviceCaptionLeft2";
            this.labelDeviceCaptionLeft2.Size = new Size(76, 15);
            this.labelDeviceCaptionLeft2.TabIndex = 14;
            this.labelDeviceCaptionLeft2.Text = "Last backup:";
            this.labelDeviceCaptionLeft2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // panelPassword
            // 
            this.panelPassword.Controls.Add(this.labelPasswordPrompt);
            this.panelPassword.Controls.Add(this.textBoxPassword);
            this.panelPassword.Controls.Add(this.buttonPasswordOk);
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
            // buttonPasswordOk
            // 
            this.buttonPasswordOk.BackColor = SystemColors.Control;
            this.buttonPasswordOk.Enabled = false;
            this.buttonPasswordOk.Location = new Point(264, 59);
            this.buttonPasswordOk.Name = "buttonPasswordOk";
            this.buttonPasswordOk.Size = new Size(75, 24);
            this.buttonPasswordOk.TabIndex = 62;
            this.buttonPasswordOk.Text = "Verify";
            this.buttonPasswordOk.UseVisualStyleBackColor = false;
            this.buttonPasswordOk.Click += new EventHandler(this.btnVerify_Click);
            // 
            // backgroundWorker3
            // 
            this.backgroundWorker3.DoWork += new DoWorkEventHandler(this.backgroundWorker3_DoWork);
            // 
            // timer
            // 
            this.timer.Interval = 50;
            this.timer.Tick += new EventHandler(this.UpdateProgressBalTimer);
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
            // buttonBottomRight
            // 
            this.buttonBottomRight.BackColor = SystemColors.Control;
            this.buttonBottomRight.Location = new Point(384, 395);
            this.buttonBottomRight.Name = "buttonBottomRight";
            this.buttonBottomRight.Size = new Size(75, 24);
            this.buttonBottomRight.TabIndex = 31;
            this.buttonBottomRight.Text = "Quit";
            this.buttonBottomRight.UseVisualStyleBackColor = false;
            this.buttonBottomRight.Click += new EventHandler(closeButton_Click);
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
            this.panelFiles.Controls.Add(this.buttonFilesLeft);
            this.panelFiles.Controls.Add(this.buttonFilesRight);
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
            // buttonFilesLeft
            // 
            this.buttonFilesLeft.BackColor = SystemColors.Control;
            this.buttonFilesLeft.Enabled = false;
            this.buttonFilesLeft.Location = new Point(178, 194);
            this.buttonFilesLeft.Name = "buttonFilesLeft";
            this.buttonFilesLeft.Size = new Size(94, 24);
            this.buttonFilesLeft.TabIndex = 60;
            this.buttonFilesLeft.Text = "Extract";
            this.buttonFilesLeft.UseVisualStyleBackColor = false;
            this.buttonFilesLeft.Click += new EventHandler(this.RestoreSelectedFilesClick);
            // 
            // buttonFilesRight
            // 
            this.buttonFilesRight.BackColor = SystemColors.Control;
            this.buttonFilesRight.Location = new Point(278, 194);
            this.buttonFilesRight.Name = "buttonFilesRight";
            this.buttonFilesRight.Size = new Size(94, 24);
            this.buttonFilesRight.TabIndex = 59;
            this.buttonFilesRight.Text = "Cancel";
            this.buttonFilesRight.UseVisualStyleBackColor = false;
            this.buttonFilesRight.Click += new EventHandler(this.CancelChooseFilesClick);
            // 
            // treeViewFiles
            // 
            this.treeViewFiles.CheckBoxes = true;
            this.treeViewFiles.Location = new Point(18, 3);
            this.treeViewFiles.Name = "treeViewFiles";
            this.treeViewFiles.Size = new Size(357, 188);
            this.treeViewFiles.TabIndex = 34;
            this.treeViewFiles.AfterCheck += new TreeViewEventHandler(this.SafariBookmarks_LinkChanged);
            this.treeViewFiles.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(NodeMouseClick);
            // 
            // panelDeviceInfo
            // 
            this.panelDeviceInfo.Controls.Add(this.labelDeviceTitle);
            this.panelDeviceInfo.Controls.Add(this.labelDeviceCaptionLeft1);
            this.panelDeviceInfo.Controls.Add(this.labelDeviceCaptionLeft2);
            this.panelDeviceInfo.Controls.Add(this.labelDeviceCaptionLeft3);
            this.panelDeviceInfo.Controls.Add(this.labelDeviceCaptionLeft4);
            this.panelDeviceInfo.Controls.Add(this.labelDeviceValueRight1);
            this.panelDeviceInfo.Controls.Add(this.labelDeviceCaptionRight2);
            this.panelDeviceInfo.Controls.Add(this.labelDeviceValueLeft1);
            this.panelDeviceInfo.Controls.Add(this.labelDeviceValueLeft2);
            this.panelDeviceInfo.Controls.Add(this.labelDeviceCaptionRight1);
            this.panelDeviceInfo.Controls.Add(this.labelDeviceValueLeft3);
            this.panelDeviceInfo.Controls.Add(this.labelDeviceValueRight3);
            this.panelDeviceInfo.Controls.Add(this.labelDeviceValueRight2);
            this.panelDeviceInfo.Controls.Add(this.labelDeviceCaptionRight3);
            this.panelDeviceInfo.Controls.Add(this.linkLabelDeviceValueLeft4);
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
            this.menuFirst,
            this.menuSecond,
            this.menuThird,
            this.menuFourth});
            this.menuStripMain.Location = new Point(0, 0);
            this.menuStripMain.Name = "menuStripMain";
            this.menuStripMain.Size = new Size(471, 24);
            this.menuStripMain.TabIndex = 70;
            this.menuStripMain.Text = "";
            // 
            // menuFirst
            // 
            this.menuFirst.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuFirstItem1,
            this.menuFirstSeparator1,
            this.menuFirstItem2,
            this.menuFirstItem3,
            this.menuFirstItem4,
            this.menuFirstSeparator2,
            this.menuFirstItem5,
            this.menuFirstItem6,
            this.menuFirstSeparator3,
            this.menuFirstItem7,
            this.menuFirstItem8,
            this.menuFirstItem9,
            this.menuFirstSeparator4,
            this.menuFirstItem10,
            this.menuFirstItem11,
            this.menuFirstSeparator5,
            this.menuFirstItem12});
            this.menuFirst.Name = "menuFirst";
            this.menuFirst.Size = new Size(37, 20);
            this.menuFirst.Text = "File";
            // 
            // menuFirstItem1
            // 
            this.menuFirstItem1.Name = "menuFirstItem1";
            this.menuFirstItem1.Size = new Size(236, 22);
            this.menuFirstItem1.Text = "View plist file…";
            this.menuFirstItem1.Click += new EventHandler(this.viewPlistFileToolStripMenuItem_Click);
            // 
            // menuFirstSeparator1
            // 
            this.menuFirstSeparator1.Name = "menuFirstSeparator1";
            this.menuFirstSeparator1.Size = new Size(233, 6);
            // 
            // menuFirstItem2
            // 
            this.menuFirstItem2.Name = "menuFirstItem2";
            this.menuFirstItem2.Size = new Size(236, 22);
            this.menuFirstItem2.Text = "Contacts to CSV…";
            this.menuFirstItem2.Click += new EventHandler(this.DumpContactsLinkClicked);
            // 
            // menuFirstItem3
            // 
            this.menuFirstItem3.Name = "menuFirstItem3";
            this.menuFirstItem3.Size = new Size(236, 22);
            this.menuFirstItem3.Text = "Contacts to one vCard file…";
            this.menuFirstItem3.Click += new EventHandler(this.ContactsToSingleVCardExtraction);
            // 
            // menuFirstItem4
            // 
            this.menuFirstItem4.Name = "menuFirstItem4";
            this.menuFirstItem4.Size = new Size(236, 22);
            this.menuFirstItem4.Text = "Contacts to vCard folder…";
            this.menuFirstItem4.Click += new EventHandler(this.convertContactsFileToolStripMenuItem_Click);
            // 
            // menuFirstSeparator2
            // 
            this.menuFirstSeparator2.Name = "menuFirstSeparator2";
            this.menuFirstSeparator2.Size = new Size(233, 6);
            // 
            // menuFirstItem5
            // 
            this.menuFirstItem5.Name = "menuFirstItem5";
            this.menuFirstItem5.Size = new Size(236, 22);
            this.menuFirstItem5.Text = "Calendar to CSV…";
            this.menuFirstItem5.Click += new EventHandler(this.DumpCalendarLinkClicked);
            // 
            // menuFirstItem6
            // 
            this.menuFirstItem6.Name = "menuFirstItem6";
            this.menuFirstItem6.Size = new Size(236, 22);
            this.menuFirstItem6.Text = "Calendar to iCal…";
            this.menuFirstItem6.Click += new EventHandler(this.convertCalendarFileToolStripMenuItem_Click);
            // 
            // menuFirstSeparator3
            // 
            this.menuFirstSeparator3.Name = "menuFirstSeparator3";
            this.menuFirstSeparator3.Size = new Size(233, 6);
            // 
            // menuFirstItem7
            // 
            this.menuFirstItem7.Name = "menuFirstItem7";
            this.menuFirstItem7.Size = new Size(236, 22);
            this.menuFirstItem7.Text = "Texts to CSV…";
            this.menuFirstItem7.Click += new EventHandler(this.MessagesToCSVExtraction);
            // 
            // menuFirstItem8
            // 
            this.menuFirstItem8.Name = "menuFirstItem8";
            this.menuFirstItem8.Size = new Size(236, 22);
            this.menuFirstItem8.Text = "Call history to CSV…";
            this.menuFirstItem8.Click += new EventHandler(this.CallHistoryToCSVExtraction);
            // 
            // menuFirstItem9
            // 
            this.menuFirstItem9.Name = "menuFirstItem9";
            this.menuFirstItem9.Size = new Size(236, 22);
            this.menuFirstItem9.Text = "Notes to files…";
            this.menuFirstItem9.Click += new EventHandler(this.DumpNotesDatabaseClicked);
            // 
            // menuFirstSeparator4
            // 
            this.menuFirstSeparator4.Name = "menuFirstSeparator4";
            this.menuFirstSeparator4.Size = new Size(233, 6);
            // 
            // menuFirstItem12
            // 
            this.menuFirstItem12.Name = "menuFirstItem12";
            this.menuFirstItem12.Size = new Size(236, 22);
            this.menuFirstItem12.Text = "Exit";
            this.menuFirstItem12.Click += new EventHandler(closeButton_Click);
            // 
            // menuSecond
            // 
            this.menuSecond.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuSecondItem1,
            this.menuSecondItem2,
            this.menuSecondItem3});
            this.menuSecond.Name = "menuSecond";
            this.menuSecond.Size = new Size(44, 20);
            this.menuSecond.Text = "View";
            this.menuSecond.Visible = false;
            // 
            // menuSecondItem1
            // 
            this.menuSecondItem1.Enabled = false;
            this.menuSecondItem1.Name = "menuSecondItem1";
            this.menuSecondItem1.Size = new Size(199, 22);
            this.menuSecondItem1.Text = "View contacts";
            this.menuSecondItem1.Click += new EventHandler(this.viewContactsToolStripMenuItem_Click);
            // 
            // menuSecondItem2
            // 
            this.menuSecondItem2.Enabled = false;
            this.menuSecondItem2.Name = "menuSecondItem2";
            this.menuSecondItem2.Size = new Size(199, 22);
            this.menuSecondItem2.Text = "View calendar";
            this.menuSecondItem2.Click += new EventHandler(viewCalendarToolStripMenuItem_Click);
            // 
            // menuSecondItem3
            // 
            this.menuSecondItem3.Enabled = false;
            this.menuSecondItem3.Name = "menuSecondItem3";
            this.menuSecondItem3.Size = new Size(199, 22);
            this.menuSecondItem3.Text = "View notes";
            this.menuSecondItem3.Click += new EventHandler(viewNotesToolStripMenuItem_Click);
            // 
            // menuThird
            // 
            this.menuThird.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuThirdItem1,
            this.menuThirdItem2,
            this.menuThirdItem3,
            this.menuThirdSeparator1,
            this.menuThirdItem4,
            this.menuThirdItem5,
            this.menuThirdSeparator2,
            this.menuThirdItem6,
            this.menuThirdItem7,
            this.menuThirdItem8,
            this.menuThirdSeparator3,
            this.menuThirdItem9,
            this.menuThirdItem10,
            this.menuThirdSeparator4,
            this.menuThirdItem11,
            this.menuThirdItem12,
            this.menuThirdItem13,
            this.menuThirdItem14});
            this.menuThird.Name = "menuThird";
            this.menuThird.Size = new Size(54, 20);
            this.menuThird.Text = "Export";
            // 
            // menuThirdItem1
            // 
            this.menuThirdItem1.Enabled = false;
            this.menuThirdItem1.Name = "menuThirdItem1";
            this.menuThirdItem1.Size = new Size(188, 22);
            this.menuThirdItem1.Text = "Export contacts to CSV";
            this.menuThirdItem1.Click += new EventHandler(this.ContactsToCSVExtraction);
            // 
            // menuThirdItem2
            // 
            this.menuThirdItem2.Enabled = false;
            this.menuThirdItem2.Name = "menuThirdItem2";
            this.menuThirdItem2.Size = new Size(188, 22);
            this.menuThirdItem2.Text = "Export contacts to vCard";
            this.menuThirdItem2.Click += new EventHandler(this.ContactsToVCardExtraction);
            // 
            // menuThirdItem3
            // 
            this.menuThirdItem3.Enabled = false;
            this.menuThirdItem3.Name = "menuThirdItem3";
            this.menuThirdItem3.Size = new Size(188, 22);
            this.menuThirdItem3.Text = "Export contacts to vCard files";
            this.menuThirdItem3.Click += new EventHandler(this.exportContactsToolStripMenuItem_Click);
            // 
            // menuThirdSeparator1
            // 
            this.menuThirdSeparator1.Name = "menuThirdSeparator1";
            this.menuThirdSeparator1.Size = new Size(185, 6);
            // 
            // menuThirdItem4
            // 
            this.menuThirdItem4.Enabled = false;
            this.menuThirdItem4.Name = "menuThirdItem4";
            this.menuThirdItem4.Size = new Size(188, 22);
            this.menuThirdItem4.Text = "Export calendar to CSV";
            this.menuThirdItem4.Click += new EventHandler(this.CalendarToCSVExtraction);
            // 
            // menuThirdItem5
            // 
            this.menuThirdItem5.Enabled = false;
            this.menuThirdItem5.Name = "menuThirdItem5";
            this.menuThirdItem5.Size = new Size(188, 22);
            this.menuThirdItem5.Text = "Export calendar to iCal";
            this.menuThirdItem5.Click += new EventHandler(this.toolStripButton_Click);
            // 
            // menuThirdSeparator2
            // 
            this.menuThirdSeparator2.Name = "menuThirdSeparator2";
            this.menuThirdSeparator2.Size = new Size(185, 6);
            // 
            // menuThirdItem6
            // 
            this.menuThirdItem6.Enabled = false;
            this.menuThirdItem6.Name = "menuThirdItem6";
            this.menuThirdItem6.Size = new Size(188, 22);
            this.menuThirdItem6.Text = "Export texts";
            this.menuThirdItem6.Click += new EventHandler(this.ForwardEventHandler1);
            // 
            // menuThirdItem7
            // 
            this.menuThirdItem7.Enabled = false;
            this.menuThirdItem7.Name = "menuThirdItem7";
            this.menuThirdItem7.Size = new Size(188, 22);
            this.menuThirdItem7.Text = "Export call history";
            this.menuThirdItem7.Click += new EventHandler(this.ForwardEventHandler2);
            // 
            // menuThirdItem8
            // 
            this.menuThirdItem8.Enabled = false;
            this.menuThirdItem8.Name = "menuThirdItem8";
            this.menuThirdItem8.Size = new Size(188, 22);
            this.menuThirdItem8.Text = "Export notes";
            this.menuThirdItem8.Click += new EventHandler(this.ForwardEventHandler3);
            // 
            // menuThirdSeparator3
            // 
            this.menuThirdSeparator3.Name = "menuThirdSeparator3";
            this.menuThirdSeparator3.Size = new Size(185, 6);
            // 
            // menuThirdItem9
            // 
            this.menuThirdItem9.Enabled = false;
            this.menuThirdItem9.Name = "menuThirdItem9";
            this.menuThirdItem9.Size = new Size(188, 22);
            this.menuThirdItem9.Text = "Export locations to CSV";
            this.menuThirdItem9.Click += new EventHandler(this.exportLocationDataToolStripMenuItem_Click);
            // 
            // menuThirdItem10
            // 
            this.menuThirdItem10.Enabled = false;
            this.menuThirdItem10.Name = "menuThirdItem10";
            this.menuThirdItem10.Size = new Size(188, 22);
            this.menuThirdItem10.Text = "Export locations to KML";
            this.menuThirdItem10.Click += new EventHandler(this.mapTween_Click);
            // 
            // menuThirdSeparator4
            // 
            this.menuThirdSeparator4.Name = "menuThirdSeparator4";
            this.menuThirdSeparator4.Size = new Size(185, 6);
            // 
            // menuThirdItem11
            // 
            this.menuThirdItem11.Enabled = false;
            this.menuThirdItem11.Name = "menuThirdItem11";
            this.menuThirdItem11.Size = new Size(188, 22);
            this.menuThirdItem11.Text = "Export photos";
            this.menuThirdItem11.Click += new EventHandler(this.ForwardEventHandler4);
            // 
            // menuThirdItem12
            // 
            this.menuThirdItem12.Enabled = false;
            this.menuThirdItem12.Name = "menuThirdItem12";
            this.menuThirdItem12.Size = new Size(188, 22);
            this.menuThirdItem12.Text = "Export videos";
            this.menuThirdItem12.Click += new EventHandler(this.ForwardEventHandler5);
            // 
            // menuThirdItem13
            // 
            this.menuThirdItem13.Enabled = false;
            this.menuThirdItem13.Name = "menuThirdItem13";
            this.menuThirdItem13.Size = new Size(188, 22);
            this.menuThirdItem13.Text = "Export voicemails";
            this.menuThirdItem13.Click += new EventHandler(this.PushPinEventHandler);
            // 
            // menuThirdItem14
            // 
            this.menuThirdItem14.Enabled = false;
            this.menuThirdItem14.Name = "menuThirdItem14";
            this.menuThirdItem14.Size = new Size(188, 22);
            this.menuThirdItem14.Text = "Export voice memos";
            this.menuThirdItem14.Click += new EventHandler(this.PushPin2EventHandler);
            // 
            // menuFourth
            // 
            this.menuFourth.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuFourthItem1,
            this.menuFourthItem2,
            this.menuFourthSeparator1,
            this.menuFourthItem3});
            this.menuFourth.Name = "menuFourth";
            this.menuFourth.Size = new Size(44, 20);
            this.menuFourth.Text = "Help";
            // 
            // menuFourthItem1
            // 
            this.menuFourthItem1.Name = "menuFourthItem1";
            this.menuFourthItem1.Size = new Size(147, 22);
            this.menuFourthItem1.Text = "Visit website";
            this.menuFourthItem1.Click += new EventHandler(VisitWebsite_Click);
            // 
            // menuFourthItem2
            // 
            this.menuFourthItem2.Name = "menuFourthItem2";
            this.menuFourthItem2.Size = new Size(147, 22);
            this.menuFourthItem2.Text = "Register…";
            this.menuFourthItem2.Visible = false;
            this.menuFourthItem2.Click += new EventHandler(StaticForwardHandler);
            // 
            // menuFourthSeparator1
            // 
            this.menuFourthSeparator1.Name = "menuFourthSeparator1";
            this.menuFourthSeparator1.Size = new Size(144, 6);
            // 
            // menuFourthItem3
            // 
            this.menuFourthItem3.Name = "menuFourthItem3";
            this.menuFourthItem3.Size = new Size(147, 22);
            this.menuFourthItem3.Text = "Show backup folder";
            this.menuFourthItem3.Click += new EventHandler(PushPin2);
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
            // menuFirstItem10
            // 
            this.menuFirstItem10.Name = "menuFirstItem10";
            this.menuFirstItem10.Size = new Size(236, 22);
            this.menuFirstItem10.Text = "Locations to CSV…";
            this.menuFirstItem10.Click += new EventHandler(this.mapCsv_Click);
            // 
            // menuFirstItem11
            // 
            this.menuFirstItem11.Name = "menuFirstItem11";
            this.menuFirstItem11.Size = new Size(236, 22);
            this.menuFirstItem11.Text = "Locations to KML…";
            this.menuFirstItem11.Click += new EventHandler(this.mapKml_Click);
            // 
            // menuFirstSeparator5
            // 
            this.menuFirstSeparator5.Name = "menuFirstSeparator5";
            this.menuFirstSeparator5.Size = new Size(233, 6);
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
            this.Controls.Add(this.buttonBottomRight);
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
            this.Shown += new EventHandler(this.FormMain_Load);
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
