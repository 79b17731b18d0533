/*
 * Shows a window where the user picks a contact from a drop-down list, and each pick rebuilds two
 * text boxes. The left box gets the contact's own details. The right box gets the program-wide
 * messages and calls whose actor the contact's HasNumber accepts. The constructor must run
 * InitializeComponent before filling the list, because the controls are only created there.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

using Zallarex.iPhoneBE.SQL;
using PelroBex.Util;

namespace Zallarex.iPhoneBE.Forms
{
	public class ContactForm : Form
	{
		private IContainer components = null;
		private ComboBox  contactComboBox;
		private TextBox   infoTextBox;
		private TextBox   historyTextBox;

		public ContactForm ()
		{
			InitializeComponent ();
			// Adds the items Program.Contacts holds at this moment; the list is not refilled
			// afterwards.
			contactComboBox.Items.AddRange (iPhoneBackupExtractor.Program.Contacts);
		}

		private void contactComboBox_SelectedIndexChanged (object sender, EventArgs e)
		{
			StringBuilder text;
			Contact       contact;
			
			text     = new StringBuilder     ();
			// The list is a DropDownList, so its items can only be the contacts added in the
			// constructor.
			contact  = (Contact) contactComboBox.SelectedItem;
			
			// The nickname is only written when the value NoNull returns is non-empty.
			if (StringHelper.NoNull (contact.Nickname).Length > 0)
			{
			    text.AppendFormat (@"* {0}", contact.Nickname);
			}
			
        	foreach (SQL.Contacts.Email email in contact.Emails)
        	{
        		if (StringHelper.NoNull(email.Name).Length > 0)
        		{
        			// A named address is written with its name as the link text, as in ", <a
        			// href="x">Name</a>"; an unnamed one gets the fixed text on the next branch.
        			text.AppendFormat(@", <a href=""{1}"">{0}</a>", email.Name, email.Address);
        		}
        		else
        		{
        			text.AppendFormat(@", <a href=""{0}"">_mailadr</a>", email.Address);
        		}
        	}

    		foreach (SQL.Contacts.Telephone telephone in contact.Telephones)
    		{
				// Telephone entries have no leading separator, so each one runs directly onto the
				// text before it.
				text.AppendFormat ("TEL {0} {1}", StringHelper.NoNull (telephone.Name).ToUpper(), telephone.Number);
			}
    			
        	foreach (SQL.Contacts.Url url in contact.Urls)
        	{
        		text.AppendFormat(@", <a href=""{0}"">.url</a>", url.Uri);
        	}

			if (StringHelper.NoNull (contact.Company).Length > 0)
			{
				text.AppendFormat (" ({0})", contact.Company);
			}

			if (StringHelper.NoNull (contact.Note).Length > 0)
			{
				text.AppendFormat (", ({0})", contact.Note);
			}
			
    		foreach (Address address in contact.Addresses)
    		{
    			text.AppendFormat (" {0} - {1} {2} {3}, {4}", StringHelper.NoNull (address.Name).ToUpper(), address.Street, address.City, address.State, address.Zip);
    		}

    		// Every part is appended without a newline, so the entries are told apart only by
    		// their own prefixes and punctuation.
    		infoTextBox.Text = text.ToString ();

			// Empties the builder so it can be reused for the history, and none of the contact
			// details carry over into it.
			text.Remove (0, text.Length);

			// ADD PHONE TEXTS
			
    		foreach (Sms sms in iPhoneBackupExtractor.Program.Messages)
    		{
    			if (contact.HasNumber (sms.Actor))
    			{
    				// Messages are written in the order of Program.Messages, so an incoming one
    				// reads "* << {received} - {message}".
    				text.AppendFormat ("* {0} {1} - {2}", (sms.Incoming ? "<<" : ">>"), sms.Received, sms.Message);
    			}
    		}


			// ADD PHONE CALLS

    		foreach (Call call in iPhoneBackupExtractor.Program.Calls)
    		{
    			// Calls are appended after all the messages, so the history lists every text first
    			// and then every call, not one merged timeline.
    			if (contact.HasNumber (call.Actor))
    			{
        			// Like the e-mails, each call line has a leading separator.
        			text.AppendFormat (", [{0}] | {1} | {2}", (call.Incoming ? "<" : ">"), call.Duration, call.Start);
    			}
    		}

    		historyTextBox.Text = text.ToString ();
		}
		
	#region Disposing
		/// <summary>
		/// Disposes the designer container only on an explicit dispose, not when called from a
		/// finalizer.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose ();
			}

			base.Dispose (disposing);
		}
	#endregion
	#region Windows Form Designer generated code
		private void InitializeComponent ()
		{
			contactComboBox  = new System.Windows.Forms.ComboBox();
			infoTextBox      = new System.Windows.Forms.TextBox();
			historyTextBox   = new System.Windows.Forms.TextBox();
			// Layout is suspended while the controls are configured, then resumed and performed
			// once at the end.
			SuspendLayout();

			contactComboBox.DropDownStyle     = System.Windows.Forms.ComboBoxStyle.DropDownList;
			contactComboBox.FormattingEnabled = true;
			contactComboBox.Location          = new System.Drawing.Point(12, 49);
			contactComboBox.Name              = "contactComboBox";
			contactComboBox.Size              = new System.Drawing.Size(339, 21);
			contactComboBox.TabIndex          = 0;
			// Hooking this event is what makes choosing a contact fill both text boxes.
			contactComboBox.SelectedIndexChanged += new System.EventHandler (contactComboBox_SelectedIndexChanged);
			 
			infoTextBox.Location   = new System.Drawing.Point(12, 76);
			infoTextBox.Multiline  = true;
			infoTextBox.Name       = "infoTextBox";
			infoTextBox.Size       = new System.Drawing.Size(237, 334);
			infoTextBox.TabIndex   = 1;
			 
			historyTextBox.Location    = new System.Drawing.Point(255, 76);
			historyTextBox.Multiline   = true;
			historyTextBox.Name        = "historyTextBox";
			historyTextBox.ScrollBars  = System.Windows.Forms.ScrollBars.Vertical;
			historyTextBox.Size        = new System.Drawing.Size(324, 334);
			historyTextBox.TabIndex    = 2;
			 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode       = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize          = new System.Drawing.Size(591, 442);
			this.Controls.Add(this.historyTextBox);
			this.Controls.Add(this.infoTextBox);
			this.Controls.Add(this.contactComboBox);
			Name                = "ContactForm";
			Text                = @"Formix: Resultat iPhoneBackupExtractor";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	#endregion
	}
}
