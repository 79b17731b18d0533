using System;
using System.IO;
using System.Windows.Forms;
using BackupBuilder;
using Xunit;
using Zallarex.iPhoneBE.Forms;
using static iPhoneBackupExtractor.Tests.FormDriver;

namespace iPhoneBackupExtractor.Tests
{
	public class FormMainTests
	{
		static readonly Type Program = typeof(FormMain).Assembly.GetType("iPhoneBackupExtractor.Program");

		/// <summary>Builds the window as Program.Main does and shows it, which lists and loads the backups.</summary>
		static FormMain Start()
		{
			FormMain form = new FormMain();
			Set(Program, "mainForm", form);
			Call(Program, "LoadRegistration");
			form.Show();
			Assert.True(PumpUntil(() => !Get<Panel>(form, "panelWait").Visible && Get<ComboBox>(form, "comboBoxBackups").Enabled));
			return form;
		}

		[Fact]
		public void Probe()
		{
			string root = Reset();
			Backups.Build(root);
			FormMain form = Start();
			Console.WriteLine("title=" + form.Text);
			var combo = Get<ComboBox>(form, "comboBoxBackups");
			foreach (var i in combo.Items) Console.WriteLine("item " + i);
			Console.WriteLine("left1=" + Get<Label>(form, "labelDeviceValueLeft1").Text);
			Console.WriteLine("msgs=" + string.Join("|", Messages));
			form.Close();
		}
	}
}
