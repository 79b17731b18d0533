namespace Zallarex.iPhoneBE.Forms {
    public class PlistViewerForm : System.Windows.Forms.Form {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public PlistViewerForm() {
            InitializeComponent();
        }

        private void PlistViewerForm_Load(object sender, System.EventArgs e) {
            this.xmlTextBox.Text = iPhoneBackupExtractor.Program.PlistViewerXml;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.xmlTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            //
            // xmlTextBox
            //
            this.xmlTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xmlTextBox.Multiline = true;
            this.xmlTextBox.Name = "xmlTextBox";
            this.xmlTextBox.ReadOnly = true;
            this.xmlTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.xmlTextBox.TabIndex = 0;
            this.xmlTextBox.WordWrap = false;
            //
            // PlistViewerForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 442);
            this.Controls.Add(this.xmlTextBox);
            this.Name = "PlistViewerForm";
            this.Text = "Plist Viewer";
            this.Load += new System.EventHandler(this.PlistViewerForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox xmlTextBox;

    }
}
