/*
 * A registration dialog that collects an email address and a licence key, stores both through
 * RegistryHelper, and then asks iPhoneBackupExtractor.Program to reload and check the licence. The
 * key box is normalised on every edit by Program.ExtractSignature, and the Register button is
 * enabled only while that normalised key is non-empty. A failed check makes the dialog shake,
 * driven by two static fields that the timer handler reads.
 */
#region

using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using PelroBex.Util;

#endregion

namespace Zallarex.iPhoneBE.Forms {
    public class FormRegister : Form {
        public FormRegister() {
            InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void emailTextBox_TextChanged(object sender, EventArgs e) {
            // The key box cannot be edited until an email has been entered.
            registrationKeyTextBox.Enabled = emailTextBox.Text.Length > 0;

            // Clearing the key raises registrationKeyTextBox_TextChanged, which may re-enable the
            // button, so the button is disabled only after the clear.
            registrationKeyTextBox.Text = "";

            registerButton.Enabled = false;
        }

        /// <summary>
        /// Static, so the shake position is shared by every FormRegister instance.
        /// </summary>
        private static Point shakeOrigin;
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartShake() {
            shakeOrigin = Location;
            // The shake runs for 500 ms. A shakeEndTick of 0 means the form is not shaking, and
            // the timer ignores its ticks.
            shakeEndTick = Environment.TickCount + 500;
        }

        private static int shakeEndTick;
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void shakeTimer_Tick(object sender, EventArgs e) {
            if (shakeEndTick > 0) {
                // The end tick is compared by subtracting the current tick from it, not by
                // comparing the two values directly.
                if (shakeEndTick - Environment.TickCount > 0) {
                    Point pos = shakeOrigin;
                    // The form swaps between 3 px left and 3 px right of its origin on each timer
                    // interval. With an interval of 100 ms, tick 1250 gives 12%2*6-3 = -3, and
                    // tick 1350 gives 13%2*6-3 = +3.
                    pos.X += Environment.TickCount/shakeTimer.Interval%2*6 - 3;
                    // The vertical offset swaps between -1 and +1 only every two intervals, so the
                    // path is not a straight line.
                    pos.Y += (Environment.TickCount/(shakeTimer.Interval*2)%2)*2 - 1;
                    Location = pos;
                }
                else {
                    // When the time is up, the form returns to the position it had at StartShake.
                    Location = shakeOrigin;
                    shakeEndTick = 0;
                }
            }
        }

        private System.ComponentModel.IContainer components;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void registerButton_Click(object sender,
            EventArgs e) {
            // Both values are written before the reload and licence check below, under a key named
            // by Application.ProductName.
            RegistryHelper regHelper = new RegistryHelper(Application.ProductName);
            regHelper.Write(
                fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(38112),
                emailTextBox.Text);
            regHelper.Write(
                fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(38124),
                registrationKeyTextBox.Text);

            iPhoneBackupExtractor.Program.LoadRegistration();

            iPhoneBackupExtractor.Program.CheckLicence();

            // On success the dialog closes; otherwise the shake is the only sign of failure.
            if (iPhoneBackupExtractor.Program.IsRegistered)
                Close();
            else
                StartShake();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void messageLinkLabel_LinkClicked(object sender,
            LinkLabelLinkClickedEventArgs e) {
            // Whatever the clicked link carries as its LinkData is cast to string and passed to
            // Process.Start.
            Process.Start( (string)e.Link.LinkData );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FormRegister_Shown(object sender, EventArgs e) {
            emailTextBox.Focus();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ProcessCmdKey(ref Message msg,
            Keys keyData) {
            if (keyData == Keys.Escape) {
                Close();
                // Returning true marks Escape as handled. For every other key this method returns
                // false.
                return true;
            }
            else
                return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsUnixLikePlatform() {
            return
                Environment.OSVersion.Platform == PlatformID.Unix ||
                Environment.OSVersion.Platform == PlatformID.MacOSX ||
                (int)Environment.OSVersion.Platform == 128;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetClipboardTextFromTool() {
            // This string is used as the path of an executable.
            string clipboardText = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(38142);

            // The tool is run only on a Unix-like platform, and only when that file exists;
            // otherwise the method returns an empty string.
            if (IsUnixLikePlatform() && System.IO.File.Exists(clipboardText)) {
                Process clipboardExeProcess = new Process();
                clipboardExeProcess.StartInfo.FileName = clipboardText;

                clipboardExeProcess.StartInfo.RedirectStandardInput = false;
                clipboardExeProcess.StartInfo.RedirectStandardOutput = true;
                clipboardExeProcess.StartInfo.CreateNoWindow = true;
                clipboardExeProcess.StartInfo.UseShellExecute = false;

                clipboardExeProcess.Start();

                // ReadToEnd blocks until the tool closes its output, so the whole output is taken
                // as the clipboard text.
                clipboardText = clipboardExeProcess.StandardOutput.ReadToEnd();

                clipboardExeProcess.Close();
            }
            else
                return "";

            return clipboardText;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void registrationKeyLinkLabel_LinkClicked(object sender,
            LinkLabelLinkClickedEventArgs e) {
            string clipboardText = GetClipboardTextFromTool();

            // If the tool gives nothing, including when it prints nothing, the text is taken from
            // the WinForms clipboard.
            if (clipboardText == "")
                clipboardText = Clipboard.GetText();

            registrationKeyTextBox.Text = clipboardText;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void registrationKeyTextBox_TextChanged(object sender, EventArgs e) {
            string keyText = registrationKeyTextBox.Text;
            string formattedKey = iPhoneBackupExtractor.Program.ExtractSignature(keyText, fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(38178));
            // A message is shown only when the user typed something that yields no key, not when
            // the box is empty.
            if (keyText != "" && formattedKey == "") {
                MessageBox.Show(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(38192));
            }

            if (formattedKey != keyText) {
                // Setting the text raises this handler again. The reassignment stops once the text
                // equals its own formatted form.
                registrationKeyTextBox.Text = formattedKey;
            }

            registerButton.Enabled = (formattedKey != "");
        }

        #region Dispose

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region InitializeComponent

        private System.Windows.Forms.Label keyTypeLabel;
        private System.Windows.Forms.Button registerButton;
        private System.Windows.Forms.TextBox emailTextBox;
        private System.Windows.Forms.Label emailLabel;
        private System.Windows.Forms.TextBox keyTypeTextBox;
        private System.Windows.Forms.Label separatorLabel;
        private System.Windows.Forms.LinkLabel messageLinkLabel;
        private System.Windows.Forms.RadioButton paymentFormRadioButton;
        private System.Windows.Forms.RadioButton websiteRadioButton;
        private System.Windows.Forms.Label clipboardHintLabel;
        private System.Windows.Forms.TextBox registrationKeyTextBox;
        private System.Windows.Forms.LinkLabel registrationKeyLinkLabel;
        /// <summary>
        /// The timer is created with the components container, so Dispose releases it along with
        /// the form.
        /// </summary>
        private System.Windows.Forms.Timer shakeTimer;

        /// <summary>
        /// Designer layout. The Register button starts disabled and is the form's AcceptButton, and
        /// only characters 28 to 32 of the paste label are clickable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.emailLabel = new System.Windows.Forms.Label();
            this.registrationKeyTextBox = new System.Windows.Forms.TextBox();
            this.separatorLabel = new System.Windows.Forms.Label();
            this.registrationKeyLinkLabel = new System.Windows.Forms.LinkLabel();
            this.keyTypeLabel = new System.Windows.Forms.Label();
            this.registerButton = new System.Windows.Forms.Button();
            this.emailTextBox = new System.Windows.Forms.TextBox();
            this.messageLinkLabel = new System.Windows.Forms.LinkLabel();
            this.paymentFormRadioButton = new System.Windows.Forms.RadioButton();
            this.websiteRadioButton = new System.Windows.Forms.RadioButton();
            this.clipboardHintLabel = new System.Windows.Forms.Label();
            this.keyTypeTextBox = new System.Windows.Forms.TextBox();
            shakeTimer = new System.Windows.Forms.Timer(components);
            this.SuspendLayout();
            // 
            // emailLabel
            // 
            this.emailLabel.AutoSize = true;
            this.emailLabel.Location = new System.Drawing.Point(3, 53);
            this.emailLabel.Name = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(38712);
            this.emailLabel.Size = new System.Drawing.Size(61, 13);
            this.emailLabel.TabIndex = 8;
            this.emailLabel.Text = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(38728);
            // 
            // registrationKeyTextBox
            // 
            this.registrationKeyTextBox.Font = new System.Drawing.Font(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(39366), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.registrationKeyTextBox.Location = new System.Drawing.Point(6, 191);
            this.registrationKeyTextBox.Multiline = true;
            this.registrationKeyTextBox.Name = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(39392);
            this.registrationKeyTextBox.Size = new System.Drawing.Size(325, 77);
            this.registrationKeyTextBox.TabIndex = 29;
            this.registrationKeyTextBox.TextChanged += new System.EventHandler(this.registrationKeyTextBox_TextChanged);
            // 
            // separatorLabel
            // 
            this.separatorLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.separatorLabel.Location = new System.Drawing.Point(0, 160);
            this.separatorLabel.Name = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(38782);
            this.separatorLabel.Size = new System.Drawing.Size(338, 2);
            this.separatorLabel.TabIndex = 21;
            // 
            // registrationKeyLinkLabel
            // 
            this.registrationKeyLinkLabel.AutoSize = true;
            this.registrationKeyLinkLabel.LinkArea = new System.Windows.Forms.LinkArea(28, 5);
            this.registrationKeyLinkLabel.Location = new System.Drawing.Point(6, 172);
            this.registrationKeyLinkLabel.Name = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(39426);
            this.registrationKeyLinkLabel.Size = new System.Drawing.Size(228, 17);
            this.registrationKeyLinkLabel.TabIndex = 30;
            this.registrationKeyLinkLabel.TabStop = true;
            this.registrationKeyLinkLabel.Text = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(39448);
            this.registrationKeyLinkLabel.UseCompatibleTextRendering = true;
            this.registrationKeyLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.registrationKeyLinkLabel_LinkClicked);
            // 
            // keyTypeLabel
            // 
            this.keyTypeLabel.AutoSize = true;
            this.keyTypeLabel.Location = new System.Drawing.Point(3, 92);
            this.keyTypeLabel.Name = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(38580);
            this.keyTypeLabel.Size = new System.Drawing.Size(109, 13);
            this.keyTypeLabel.TabIndex = 2;
            this.keyTypeLabel.Text = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(38596);
            // 
            // registerButton
            // 
            this.registerButton.Enabled = false;
            this.registerButton.Location = new System.Drawing.Point(225, 278);
            this.registerButton.Name = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(38646);
            this.registerButton.Size = new System.Drawing.Size(100, 27);
            this.registerButton.TabIndex = 4;
            this.registerButton.Text = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(38672);
            this.registerButton.UseVisualStyleBackColor = true;
            this.registerButton.Click += new System.EventHandler(this.registerButton_Click);
            // 
            // emailTextBox
            // 
            this.emailTextBox.Location = new System.Drawing.Point(6, 69);
            this.emailTextBox.Name = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(38694);
            this.emailTextBox.Size = new System.Drawing.Size(325, 20);
            this.emailTextBox.TabIndex = 7;
            this.emailTextBox.TextChanged += new System.EventHandler(this.emailTextBox_TextChanged);
            // 
            // messageLinkLabel
            // 
            this.messageLinkLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.messageLinkLabel.Location = new System.Drawing.Point(6, 5);
            this.messageLinkLabel.Name = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(38798);
            this.messageLinkLabel.Size = new System.Drawing.Size(322, 43);
            this.messageLinkLabel.TabIndex = 22;
            this.messageLinkLabel.Text = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(38816);
            this.messageLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.messageLinkLabel_LinkClicked);
            // 
            // paymentFormRadioButton
            // 
            this.paymentFormRadioButton.AutoSize = true;
            this.paymentFormRadioButton.Checked = true;
            this.paymentFormRadioButton.Location = new System.Drawing.Point(6, 135);
            this.paymentFormRadioButton.Name = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(39080);
            this.paymentFormRadioButton.Size = new System.Drawing.Size(104, 17);
            this.paymentFormRadioButton.TabIndex = 26;
            this.paymentFormRadioButton.TabStop = true;
            this.paymentFormRadioButton.Text = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(39096);
            this.paymentFormRadioButton.UseVisualStyleBackColor = true;
            // 
            // websiteRadioButton
            // 
            this.websiteRadioButton.AutoSize = true;
            this.websiteRadioButton.Location = new System.Drawing.Point(174, 135);
            this.websiteRadioButton.Name = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(39134);
            this.websiteRadioButton.Size = new System.Drawing.Size(118, 17);
            this.websiteRadioButton.TabIndex = 27;
            this.websiteRadioButton.TabStop = true;
            this.websiteRadioButton.Text = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(39150);
            this.websiteRadioButton.UseVisualStyleBackColor = true;
            this.websiteRadioButton.Visible = false;
            // 
            // clipboardHintLabel
            // 
            this.clipboardHintLabel.Location = new System.Drawing.Point(3, 279);
            this.clipboardHintLabel.Name = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(39196);
            this.clipboardHintLabel.Size = new System.Drawing.Size(215, 29);
            this.clipboardHintLabel.TabIndex = 28;
            this.clipboardHintLabel.Text = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(39212);
            // 
            // keyTypeTextBox
            // 
            this.keyTypeTextBox.Location = new System.Drawing.Point(6, 108);
            this.keyTypeTextBox.Name = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(38752);
            this.keyTypeTextBox.ReadOnly = true;
            this.keyTypeTextBox.Size = new System.Drawing.Size(325, 20);
            this.keyTypeTextBox.TabIndex = 9;
            // 
            // shakeTimer
            // 
            this.shakeTimer.Tick += new System.EventHandler(this.shakeTimer_Tick);
            // 
            // FormRegister
            // 
            this.AcceptButton = this.registerButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(337, 317);
            this.Controls.Add(this.clipboardHintLabel);
            this.Controls.Add(this.messageLinkLabel);
            this.Controls.Add(this.registrationKeyLinkLabel);
            this.Controls.Add(this.separatorLabel);
            this.Controls.Add(this.registrationKeyTextBox);
            this.Controls.Add(this.websiteRadioButton);
            this.Controls.Add(this.paymentFormRadioButton);
            this.Controls.Add(this.registerButton);
            this.Controls.Add(this.emailTextBox);
            this.Controls.Add(this.keyTypeLabel);
            this.Controls.Add(this.emailLabel);
            this.Controls.Add(this.keyTypeTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(39542);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(39570);
            this.Shown += new System.EventHandler(this.FormRegister_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
