namespace Zallarex.iPhoneBE.Forms {
    public class NoteForm : System.Windows.Forms.Form {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public NoteForm() {
            InitializeComponent();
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
            this.noteListBox = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            //
            // noteListBox
            //
            this.noteListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.noteListBox.Name = "noteListBox";
            this.noteListBox.TabIndex = 0;
            //
            // NoteForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Controls.Add(this.noteListBox);
            this.Name = "NoteForm";
            this.Text = "Notes";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListBox noteListBox;

    }
}
