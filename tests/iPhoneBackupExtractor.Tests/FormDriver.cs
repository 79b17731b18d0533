// Drives the program's forms in the test process: runs their event loop, calls their private
// handlers, and answers the modal message boxes and dialogs they open.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace iPhoneBackupExtractor.Tests
{
	public static class FormDriver
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>Texts of the message boxes closed since the last Reset.</summary>
		public static readonly List<string> Messages = new List<string>();
		/// <summary>What the next common dialog answers: a file or folder path, or null for Cancel.</summary>
		public static Queue<string> Answers = new Queue<string>();
		static System.Windows.Forms.Timer timer;

		/// <summary>A fresh backup folder (ApplicationData is read from XDG_CONFIG_HOME) and a fresh start.</summary>
		public static string Reset()
		{
			string config = Path.Combine(Path.GetTempPath(), "t-gui-" + Guid.NewGuid().ToString("N"));
			string backups = Path.Combine(config, "Apple", "MobileSync", "Backup");
			Directory.CreateDirectory(backups);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
			if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
				SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			Messages.Clear();
			Answers.Clear();
			if (timer == null)
			{
				timer = new System.Windows.Forms.Timer { Interval = 50 };
				timer.Tick += Answer;
			}
			timer.Start();
			return backups;
		}

		static void Answer(object sender, EventArgs e)
		{
			foreach (Form form in new List<Form>(OpenForms()))
			{
				if (!form.Visible || !form.Modal)
					continue;
				Type type = form.GetType();
				if (type.Name == "MessageBoxForm")
				{
					Messages.Add((string)type.GetField("msgbox_text", Any).GetValue(form));
					form.DialogResult = DialogResult.OK;
				}
				else if (type.Name == "DialogForm")
				{
					CommonDialog dialog = (CommonDialog)type.GetField("owner", Any)?.GetValue(form);
					string answer = Answers.Count > 0 ? Answers.Dequeue() : null;
					if (answer != null && dialog is FileDialog)
						typeof(FileDialog).GetField("fileNames", Any).SetValue(dialog, new[] { answer });
					else if (answer != null && dialog is FolderBrowserDialog)
						typeof(FolderBrowserDialog).GetField("selectedPath", Any).SetValue(dialog, answer);
					form.DialogResult = answer != null ? DialogResult.OK : DialogResult.Cancel;
				}
			}
		}

		static IEnumerable<Form> OpenForms()
		{
			foreach (Form form in Application.OpenForms)
				yield return form;
		}

		/// <summary>Runs the event loop until the condition holds or the time runs out.</summary>
		public static bool PumpUntil(Func<bool> condition, int milliseconds = 30000)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition())
			{
				if (watch.ElapsedMilliseconds > milliseconds)
					return false;
				Application.DoEvents();
				Thread.Sleep(10);
			}
			return true;
		}

		public static object Call(object target, string method, params object[] args)
		{
			Type type = target as Type ?? target.GetType();
			try
			{
				return type.GetMethod(method, Any).Invoke(target is Type ? null : target, args);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		public static T Get<T>(object target, string field)
		{
			Type type = target as Type ?? target.GetType();
			return (T)type.GetField(field, Any).GetValue(target is Type ? null : target);
		}

		public static void Set(object target, string field, object value)
		{
			Type type = target as Type ?? target.GetType();
			type.GetField(field, Any).SetValue(target is Type ? null : target, value);
		}
	}
}
