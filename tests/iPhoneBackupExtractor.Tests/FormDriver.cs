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
		public static readonly Queue<string> Answers = new Queue<string>();
		/// <summary>Names of the other modal forms closed since the last Reset.</summary>
		public static readonly List<string> Dialogs = new List<string>();
		/// <summary>Runs on each other modal form before it is closed.</summary>
		public static Action<Form> OnDialog;
		static System.Windows.Forms.Timer boxTimer, formTimer;
		static bool busy;
		static readonly HashSet<Form> handled = new HashSet<Form>();

		/// <summary>A fresh backup folder (ApplicationData is read from XDG_CONFIG_HOME) and a fresh start.</summary>
		public static string Reset(bool withBackupFolder = true)
		{
			string config = Path.Combine(Path.GetTempPath(), "t-gui-" + Guid.NewGuid().ToString("N"));
			string backups = Path.Combine(config, "Apple", "MobileSync", "Backup");
			Directory.CreateDirectory(withBackupFolder ? backups : config);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
			if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
				SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			// Modal forms are closed, not disposed; disposing them here keeps Mono's finalizer from
			// laying them out after the display is gone.
			foreach (Form form in handled)
				form.Dispose();
			handled.Clear();
			GC.Collect();
			GC.WaitForPendingFinalizers();
			Messages.Clear();
			Answers.Clear();
			Dialogs.Clear();
			OnDialog = null;
			// Two timers: a timer does not tick again while its own Tick runs, and a form's
			// handler may open a message box.
			if (boxTimer == null)
			{
				boxTimer = new System.Windows.Forms.Timer { Interval = 50 };
				boxTimer.Tick += (s, e) => Answer(false);
				formTimer = new System.Windows.Forms.Timer { Interval = 50 };
				formTimer.Tick += (s, e) => Answer(true);
			}
			// Restarted, so they tick on this test's thread.
			boxTimer.Stop();
			formTimer.Stop();
			boxTimer.Start();
			formTimer.Start();
			return backups;
		}

		static void Answer(bool forms)
		{
			foreach (Form form in new List<Form>(OpenForms()))
			{
				if (!form.Visible || !form.Modal)
					continue;
				Type type = form.GetType();
				if (type.Name == "MessageBoxForm" && !forms)
				{
					Messages.Add((string)type.GetField("msgbox_text", Any).GetValue(form));
					form.DialogResult = DialogResult.OK;
				}
				else if (type.Name == "DialogForm" && !forms)
				{
					CommonDialog dialog = (CommonDialog)type.GetField("owner", Any)?.GetValue(form);
					string answer = Answers.Count > 0 ? Answers.Dequeue() : null;
					if (answer != null && dialog is FileDialog)
					{
						// A file dialog takes its answer the way a user gives it: name typed, Open pressed.
						((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(dialog)).Text = answer;
						((Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(dialog)).PerformClick();
						continue;
					}
					if (answer != null && dialog is FolderBrowserDialog)
						typeof(FolderBrowserDialog).GetField("selectedPath", Any).SetValue(dialog, answer);
					form.DialogResult = answer != null ? DialogResult.OK : DialogResult.Cancel;
				}
				else if (forms && type.Name != "MessageBoxForm" && type.Name != "DialogForm" && !busy && handled.Add(form))
				{
					busy = true;
					Dialogs.Add(type.Name);
					try { OnDialog?.Invoke(form); }
					finally { busy = false; }
					form.Close();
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
