/*
 * Opens the windows the main window leads to and checks what they show. Modal forms are read
 * through FormDriver's OnDialog hook before its timer closes them, and modeless ones are found in
 * Application.OpenForms. The program's static fields are read through the Program type from
 * FormMainTests. Hidden takes its strings from the program's own lookup by id.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BackupBuilder;
using PelroBex.Util;
using Zallarex.iPhoneBE.Forms;
using Zallarex.iPhoneBE.SQL;
using Xunit;
using static iPhoneBackupExtractor.Tests.FormDriver;
using static iPhoneBackupExtractor.Tests.FormMainTests;

namespace iPhoneBackupExtractor.Tests
{
	/// <summary>The windows the main window opens: plist viewer, contacts, calendar, notes, registration.</summary>
	public class FormViewerTests
	{
		/// <summary>
		/// Returns the string the program's lookup gives for an id. The tests use these values as
		/// they come and never spell them out.
		/// </summary>
		static string Hidden(int id) { return fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(id); }

		[Fact]
		public void ViewPlist_ShowsXmlReadOnly_NoPlistGivesMessage()
		{
			string dir = Reset();
			string plist = Path.Combine(dir, "test.plist"), text = Path.Combine(dir, "text.txt");
			Backups.WriteBinaryPlist(plist);
			File.WriteAllText(text, "no plist here");
			string xml = null;
			bool readOnly = false;
			// The hook runs on the modal viewer before it closes, so its text and ReadOnly flag
			// are kept in locals for the assertions.
			OnDialog = f =>
			{
				TextBox box = Get<TextBox>(f, "xmlTextBox");
				xml = box.Text;
				readOnly = box.ReadOnly;
			};
			using (FormMain form = Start())
			{
				ToolStripMenuItem view = C<ToolStripMenuItem>(form, "menuFileViewPlist");
				Answers.Enqueue(plist);
				// The file dialog and the viewer both run modally inside PerformClick, so Dialogs
				// is already filled when it returns.
				view.PerformClick();
				Assert.Equal(new[] { "PlistViewerForm" }, Dialogs);
				Assert.True(readOnly);
				Assert.Contains(">" + Backups.DeviceName + "<", xml);
				Assert.Contains(">" + Backups.Firmware + "<", xml);
				Assert.Null(Get<string>(Program, "PlistViewerXml"));

				// A file that is no plist gives one message and opens no second viewer.
				Answers.Enqueue(text);
				view.PerformClick();
				Assert.Single(Dialogs);
				Assert.Single(Messages);
			}
		}

		[Fact]
		public void ViewContacts_ListsContactsAndUnknownNumbers_PickShowsTheirTextsAndCalls()
		{
			Backups.Build(Reset());
			using (FormMain form = Start())
			{
				C<ToolStripMenuItem>(form, "menuViewContacts").PerformClick();
				// The contacts window is modeless, so the timers leave it open. It is closed in
				// finally so it does not carry into later tests.
				ContactForm contacts = Application.OpenForms.OfType<ContactForm>().Single();
				try
				{
					Contact[] all = Get<Contact[]>(Program, "Contacts");
					// Two numbers that are not in the address book also get entries.
					Assert.Equal(Backups.ContactsCount + 2, all.Length);
					Assert.Contains(all, c => c.HasNumber("+15555550123"));
					Assert.Contains(all, c => c.HasNumber(Backups.SmsActors[2]));
					ComboBox list = Get<ComboBox>(contacts, "contactComboBox");
					Assert.Equal(all.Length, list.Items.Count);

					// Picking the friend shows an email in the details and only the friend's first
					// two texts. Both the [<] and [>] markers must appear in the history.
					list.SelectedIndex = Array.FindIndex(all, c => c.HasNumber(Backups.FriendNumber));
					Assert.Contains(Backups.ContactEmails[0], Get<TextBox>(contacts, "infoTextBox").Text);
					string history = Get<TextBox>(contacts, "historyTextBox").Text;
					Assert.Contains(Backups.SmsTexts[0], history);
					Assert.Contains(Backups.SmsTexts[1], history);
					Assert.DoesNotContain(Backups.SmsTexts[2], history);
					Assert.Contains("[<]", history);
					Assert.Contains("[>]", history);
				}
				finally { contacts.Close(); }
			}
		}

		[Fact]
		public void ViewCalendarAndNotes_OpenTheirWindows()
		{
			Backups.Build(Reset());
			using (FormMain form = Start())
			{
				C<ToolStripMenuItem>(form, "menuViewCalendar").PerformClick();
				C<ToolStripMenuItem>(form, "menuViewNotes").PerformClick();
				// Both windows are modeless and are closed inside the assertion.
				Form[] open = Application.OpenForms.Cast<Form>().Where(f => f is CalendarForm || f is NoteForm).ToArray();
				Assert.Equal(2, open.Length);
				Assert.All(open, f => { Assert.True(f.Visible); Assert.NotEqual("", f.Text); f.Close(); });
			}
		}

		[Fact]
		public void Register_RefusesTypedKeys_NothingRegistersOrIsStoredUnderTheReadNames()
		{
			Reset();
			RegistryHelper registry = new RegistryHelper(Application.ProductName);
			bool badKeyCleared = false, shapedKeyAccepted = false;
			OnDialog = f =>
			{
				Get<TextBox>(f, "emailTextBox").Text = "someone@example.com";
				TextBox key = Get<TextBox>(f, "registrationKeyTextBox");
				Button register = Get<Button>(f, "registerButton");
				key.Text = "not a key";
				// A bad key must be cleared at once, leaving Register disabled.
				badKeyCleared = key.Text == "" && !register.Enabled;
				// A key in the shape the dialog accepts: header, base64 body, end marker.
				string body = "ABCD";
				// Pads the body until body plus end marker is a multiple of 4 long. If the
				// marker's length is 2 more than a multiple of 4, two 'A's are added to "ABCD".
				while ((body.Length + Hidden(48118).Length) % 4 != 0)
					body += "A";
				key.Text = Hidden(38178) + body + Hidden(48118);
				shapedKeyAccepted = register.Enabled;
				// Even this key must leave the program unregistered, keep the title and store
				// nothing under either read name.
				register.PerformClick();
			};
			try
			{
				using (FormMain form = Start())
				{
					string title = form.Text;
					form.btnRegister.PerformClick();
					Assert.Equal(new[] { "FormRegister" }, Dialogs);
					Assert.True(badKeyCleared);
					Assert.NotEmpty(Messages);
					Assert.True(shapedKeyAccepted);
					Assert.False(Get<bool>(Program, "IsRegistered"));
					Assert.Equal(title, form.Text);
					Assert.Null(registry.Read(Hidden(49526)));
					Assert.Null(registry.Read(Hidden(49538)));
				}
			}
			finally
			{
				// Removes the values under these two names so nothing carries into later runs.
				registry.Delete(Hidden(38112));
				registry.Delete(Hidden(38124));
			}
		}
	}
}
