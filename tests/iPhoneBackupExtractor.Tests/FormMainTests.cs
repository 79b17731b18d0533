/*
 * Runs the main window in the test process and checks what it lists, shows and enables for backups
 * made by the test data builder. Each test calls Reset for a fresh configuration folder, builds
 * backups under the folder it returns, then calls Start, which pumps events until the first load
 * ends. Tests then read private controls by field name through C, press buttons and menu items, or
 * call private handlers directly. Meanwhile FormDriver's timers answer message boxes and dialogs
 * from its Answers queue and record what was shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BackupBuilder;
using Zallarex.iPhoneBE.Data;
using Zallarex.iPhoneBE.Forms;
using Xunit;
using static iPhoneBackupExtractor.Tests.FormDriver;

namespace iPhoneBackupExtractor.Tests
{
	/// <summary>The main window, run as Program.Main runs it, with backups from the test data builder.</summary>
	public class FormMainTests
	{
		/// <summary>
		/// The type is looked up by name because the tests reach only its non-public static
		/// members. Passed as a Type, FormDriver treats it as a static target.
		/// </summary>
		internal static readonly Type Program = typeof(FormMain).Assembly.GetType("iPhoneBackupExtractor.Program");

		/// <summary>Builds the window as Program.Main does and shows it, which lists the backups and loads the first.</summary>
		internal static FormMain Start()
		{
			FormMain form = new FormMain();
			// The window goes into the program's static mainForm field before the registration
			// loader runs and before the window is shown.
			Set(Program, "mainForm", form);
			Call(Program, "LoadRegistration");
			form.Show();
			// Showing starts the listing and loading. The hidden wait panel and the enabled backup
			// list together mark the end of the first load. PumpUntil gives up after its 30 second
			// default, and the assertion then fails.
			Assert.True(PumpUntil(() => !C<Panel>(form, "panelWait").Visible && C<ComboBox>(form, "comboBoxBackups").Enabled));
			return form;
		}

		/// <summary>
		/// Reads a private field of the window by name and casts it to T. A misspelt name makes
		/// GetField return null and the read throw.
		/// </summary>
		internal static T C<T>(FormMain form, string name) { return Get<T>(form, name); }

		static ToolStripMenuItem[] ExportMenu(FormMain form)
		{
			// OfType drops separators, so only clickable export entries are checked.
			return C<ToolStripMenuItem>(form, "menuExport").DropDownItems.OfType<ToolStripMenuItem>().ToArray();
		}

		[Fact]
		public void Start_OpensUnregisteredWithTitleAndCaptions()
		{
			Reset();
			using (FormMain form = Start())
			{
				Assert.False(Get<bool>(Program, "IsRegistered"));
				Assert.NotEqual("", form.Text);
				Assert.True(form.btnRegister.Visible);
				// Collects every private instance field that holds a Button or menu item, or whose
				// name contains "Caption". Items that are not ToolStripItems are read as Controls.
				var captions = form.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Where(f => f.Name.Contains("Caption") || f.FieldType == typeof(Button) || f.FieldType == typeof(ToolStripMenuItem))
					.Select(f => f.GetValue(form)).ToList();
				Assert.All(captions, c => Assert.NotEqual("", c is ToolStripItem ? ((ToolStripItem)c).Text : ((Control)c).Text));
			}
		}

		[Fact]
		public void ListBackups_NewestFirstThenOtherFolder_NoBackupSkippedWithMessage()
		{
			string root = Reset();
			// Two dated backups and one folder with no manifest. Expected: the two catalogues
			// newest first, then the other-folder entry, with the empty folder left out and named
			// in one message.
			Backups.Build(root, null, new DateTime(2012, 1, 1));
			Backups.Build(root, null, new DateTime(2013, 6, 1));
			Directory.CreateDirectory(Path.Combine(root, "not-a-backup"));
			using (FormMain form = Start())
			{
				ComboBox list = C<ComboBox>(form, "comboBoxBackups");
				Assert.Equal(3, list.Items.Count);
				Assert.Equal(new DateTime(2013, 6, 1), ((BackupCatalogue)list.Items[0]).LastBackup);
				Assert.Equal(new DateTime(2012, 1, 1), ((BackupCatalogue)list.Items[1]).LastBackup);
				// The last entry is the other-folder choice, not a catalogue.
				Assert.IsNotType<BackupCatalogue>(list.Items[2]);
				Assert.Single(Messages);
				Assert.Contains("not-a-backup", Messages[0]);
			}
		}

		[Fact]
		public void OtherFolder_AddsAndLoadsIt_CancelReturnsToFirst()
		{
			string root = Reset();
			Backups.Build(root);
			string other = Backups.Build(Path.Combine(Path.GetTempPath(), "t-gui-other-" + Guid.NewGuid().ToString("N")));
			using (FormMain form = Start())
			{
				ComboBox list = C<ComboBox>(form, "comboBoxBackups");
				// The answer is queued before selecting, because the selection opens a folder
				// dialog that the box timer answers from the queue. The list starts as one backup
				// plus the other-folder entry, so the new catalogue lands at index 1 and the count
				// becomes 3.
				Answers.Enqueue(other);
				list.SelectedIndex = 1;
				Assert.True(PumpUntil(() => !C<Panel>(form, "panelWait").Visible && list.Enabled));
				Assert.Equal(3, list.Items.Count);
				Assert.Equal(1, list.SelectedIndex);
				Assert.Equal(other, ((BackupCatalogue)list.Items[1]).Directory);
				Assert.Equal(Path.GetFileName(other), C<LinkLabel>(form, "linkLabelFolder").Text);

				// Nothing is queued, so the dialog gets Cancel and the selection returns to 0. The
				// dialog runs modally inside the setter, so the timers tick within it and no
				// pumping is needed.
				list.SelectedIndex = 2;
				Assert.Equal(0, list.SelectedIndex);
				Assert.Equal(3, list.Items.Count);

				// A folder that holds no backup gives one message, adds nothing and leaves the
				// list enabled.
				string empty = Path.Combine(Path.GetTempPath(), "t-gui-empty-" + Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(empty);
				Answers.Enqueue(empty);
				list.SelectedIndex = 2;
				Assert.Single(Messages);
				Assert.Equal(3, list.Items.Count);
				Assert.True(list.Enabled);
			}
		}

		[Fact]
		public void LoadBackup_ShowsDeviceCountsAndEnablesItsExports()
		{
			string root = Reset();
			string dir = Backups.Build(root);
			using (FormMain form = Start())
			{
				Assert.True(C<Panel>(form, "panelBackupInfo").Visible);
				Assert.True(C<Panel>(form, "panelDeviceInfo").Visible);
				Assert.False(C<Panel>(form, "panelPassword").Visible);
				Assert.Equal(Backups.DeviceName, C<Label>(form, "labelDeviceTitle").Text);
				Assert.Equal(Backups.ProductType, C<Label>(form, "labelDeviceType").Text);
				Assert.StartsWith(Backups.LastBackup.ToShortDateString(), C<Label>(form, "labelLastBackup").Text);
				Assert.Equal(Backups.SerialNumber, C<Label>(form, "labelSerial").Text);
				Assert.Equal(Backups.Firmware, C<Label>(form, "labelFirmware").Text);
				Assert.Equal(Backups.Imei, C<Label>(form, "labelImei").Text);
				// The link text shows only the folder name, while its LinkData holds the full
				// path.
				Assert.Equal(dir, C<LinkLabel>(form, "linkLabelFolder").Links[0].LinkData);
				// Each of the four media lists holds exactly one file of the built backup, hence
				// the 1s.
				var counts = new[] { 1, 1, 1, 1, Backups.SmsCount, Backups.ContactsCount, Backups.CallsCount, Backups.CalendarCount, Backups.NotesCount, Backups.LocationsCount };
				var links = new[] { "Voicemails", "Recordings", "Photos", "Videos", "Messages", "Contacts", "Calls", "Calendar", "Notes", "Locations" };
				for (int i = 0; i < links.Length; i++)
				{
					LinkLabel link = C<LinkLabel>(form, "linkLabel" + links[i]);
					// The link area leaves 8 characters before it and 3 after. For a 20 character
					// text, the area is (8, 9), and the count is the first word inside it.
					Assert.Equal(counts[i].ToString(), link.Text.Substring(8, link.Text.Length - 11).Split(' ')[0]);
					Assert.Equal(new LinkArea(8, link.Text.Length - 11), link.LinkArea);
				}
				Assert.All(ExportMenu(form), m => Assert.True(m.Enabled));
				Assert.Empty(Messages);
			}
		}

		// An export from the backup whose database SQLite cannot read (here a file that is no
		// database, and the location queries) shows a message and writes nothing.
		[Fact]
		public void BackupExportFailingInSqlite_ShowsMessage()
		{
			string root = Reset();
			string dir = Backups.Build(root);
			// Five databases are overwritten with plain text. The location database is left as
			// built, yet its export is still expected to fail.
			foreach (string[] db in new[] { new[] { "HomeDomain", "Library/SMS/sms.db" }, new[] { "HomeDomain", "Library/AddressBook/AddressBook.sqlitedb" },
				new[] { "HomeDomain", "Library/Calendar/Calendar.sqlitedb" }, new[] { "HomeDomain", "Library/Notes/notes.sqlite" }, new[] { "WirelessDomain", "Library/CallHistory/call_history.db" } })
				File.WriteAllText(Path.Combine(dir, Backups.FileHash(db[0], db[1])), "This is not an SQLite database, just some text long enough to fill a header of a hundred bytes or so.");
			string target = Path.Combine(Path.GetTempPath(), "t-gui-out-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(target);
			using (FormMain form = Start())
			{
				// Texts, calls, calendar and notes links, the vCards menu item, the location link.
				foreach (string handler in new[] { "RestoreText_Click", "CallHistory_Click", "EventslinkLabel_LinkClicked", "DumpNotesLinkClicked", "ContactsToVCardExtraction", "DumpLocationsLinkClicked" })
				{
					int shown = Messages.Count;
					Answers.Enqueue(target);
					// Handlers get null sender and arguments, and Call rethrows the inner
					// exception. A handler that throws fails the test instead of counting
					// messages.
					Call(form, handler, null, null);
					// The location export shows one message; each of the others shows two.
					Assert.Equal(handler == "DumpLocationsLinkClicked" ? 1 : 2, Messages.Count - shown);
				}
				Assert.Empty(Directory.GetFileSystemEntries(target));
			}
		}

		[Fact]
		public void EncryptedBackup_ShowsPasswordPanel_VerifyTellsRightFromWrong()
		{
			string root = Reset();
			// The encrypted backup is older, so it sorts second and index 1 selects it.
			Backups.Build(root, Backups.Password, new DateTime(2012, 1, 1));
			Backups.Build(root);
			using (FormMain form = Start())
			{
				C<ComboBox>(form, "comboBoxBackups").SelectedIndex = 1;
				Assert.True(C<Panel>(form, "panelPassword").Visible);
				Assert.False(C<Panel>(form, "panelBackupInfo").Visible);
				Assert.All(ExportMenu(form), m => Assert.False(m.Enabled));

				TextBox box = C<TextBox>(form, "textBoxPassword");
				Button verify = C<Button>(form, "buttonVerify");
				// Verify is enabled only while the box holds text.
				Assert.False(verify.Enabled);
				box.Text = "wrong";
				Assert.True(verify.Enabled);
				verify.PerformClick();
				string refused = verify.Text;
				box.Text = Backups.Password;
				verify.PerformClick();
				// The button text after the right password must differ from its text after a wrong
				// one.
				Assert.NotEqual(refused, verify.Text);
				box.Text = "";
				Assert.False(verify.Enabled);
			}
		}

		[Fact]
		public void NoBackupFolder_ListsOnlyOtherFolder_ShowFolderSaysSo()
		{
			// Only the configuration folder exists, so the list holds just the other-folder entry
			// and no backup info shows.
			Reset(false);
			using (FormMain form = Start())
			{
				Assert.Equal(1, C<ComboBox>(form, "comboBoxBackups").Items.Count);
				Assert.False(C<Panel>(form, "panelBackupInfo").Visible);
				C<ToolStripMenuItem>(form, "menuHelpBackupFolder").PerformClick();
				Assert.Single(Messages);
			}
		}

		[Fact]
		public void QuitAndExit_CloseTheWindow()
		{
			Reset();
			foreach (string quit in new[] { "buttonQuit", "menuFileExit" })
			{
				// Each pass starts a fresh window. Either disposal or hiding within 5 seconds
				// counts as closed.
				FormMain form = Start();
				object control = Get<object>(form, quit);
				if (control is Button) ((Button)control).PerformClick(); else ((ToolStripItem)control).PerformClick();
				Assert.True(PumpUntil(() => form.IsDisposed || !form.Visible, 5000));
			}
		}

		[Fact]
		public void ChooseFiles_ShowsCheckTree_UnregisteredRestorePreviewsWritesNothingThenRegister()
		{
			string root = Reset();
			Backups.Build(root);
			string target = Path.Combine(Path.GetTempPath(), "t-gui-out-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(target);
			using (FormMain form = Start())
			{
				C<Button>(form, "buttonChooseFiles").PerformClick();
				TreeView tree = C<TreeView>(form, "treeViewFiles");
				Assert.True(C<Panel>(form, "panelFiles").Visible);
				Assert.True(tree.CheckBoxes);
				Assert.NotEmpty(tree.Nodes);
				Button restore = C<Button>(form, "buttonExtractFiles");
				// Restore stays disabled until a node is checked.
				Assert.False(restore.Enabled);
				tree.Nodes[0].Checked = true;
				Assert.True(restore.Enabled);

				Answers.Enqueue(target);
				// Unregistered, restoring shows one message and the registration window, which the
				// form timer closes. Nothing is written, and the backup info panel returns.
				restore.PerformClick();
				Assert.True(PumpUntil(() => !C<Panel>(form, "panelWait").Visible));
				Assert.Single(Messages);
				Assert.Equal(new[] { "FormRegister" }, Dialogs);
				Assert.Empty(Directory.GetFileSystemEntries(target));
				Assert.True(C<Panel>(form, "panelBackupInfo").Visible);
			}
		}
	}
}
