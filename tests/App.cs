using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using brataVo.lorreTro;
using brataVo.talmeRen;

/// <summary>
/// The program, started once for all tests as the README starts it: in its own folder holding a
/// fresh copy of the shipped BackupXML.xml, with its forms on one UI thread that runs a message
/// loop. Run executes test code on that thread.
/// </summary>
public static class App
{
	public static readonly string Folder = Path.Combine(Path.GetTempPath(), "bvapp" + Guid.NewGuid().ToString("N"));
	private static Control s_ui;
	private static frmBackupManage s_main;

	private static void StartUIThread()
	{
		if (s_ui != null) return;
		Directory.CreateDirectory(Folder);
		File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BackupXML.xml"), Path.Combine(Folder, "BackupXML.xml"));
		ManualResetEvent ready = new ManualResetEvent(false);
		Thread ui = new Thread(delegate ()
		{
			s_ui = new Control();
			IntPtr handle = s_ui.Handle;
			ready.Set();
			Application.Run();
		});
		ui.IsBackground = true;
		ui.SetApartmentState(ApartmentState.STA);
		ui.Start();
		ready.WaitOne();
	}

	public static void Run(Action action)
	{
		Exception error = null;
		lock (Folder) StartUIThread();
		if (!s_ui.InvokeRequired)
		{
			action();
			return;
		}
		IAsyncResult done = s_ui.BeginInvoke((MethodInvoker)delegate
		{
			Environment.CurrentDirectory = Folder;
			Environment.SetEnvironmentVariable("XPBURN_DRIVES", Path.Combine(Folder, "drive") + Path.PathSeparator + Path.Combine(Folder, "drive2"));
			s_answers.Clear();
			Messages.Clear();
			s_answerError = null;
			try { action(); } catch (Exception e) { error = e; }
			error = s_answerError ?? error;
		});
		if (!done.AsyncWaitHandle.WaitOne(60000))
		{
			string open = "";
			foreach (Form form in Application.OpenForms)
				open += " " + form.GetType().Name + (form.GetType().Name == "MessageBoxForm" ? " \"" + Field(form, "msgbox_text") + "\"" : "");
			throw new TimeoutException("The program is still waiting, with these windows open:" + open);
		}
		if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
	}

	private static readonly Queue<KeyValuePair<string, Action<Form>>> s_answers = new Queue<KeyValuePair<string, Action<Form>>>();
	private static System.Windows.Forms.Timer s_timer;
	private static Exception s_answerError;
	private static Form s_seen;

	/// <summary>The texts of the message boxes answered during this Run.</summary>
	public static readonly List<string> Messages = new List<string>();

	/// <summary>
	/// Answers, in the order queued, the windows the program opens: once a form of the class
	/// named formType is shown, answer fills it in and closes it, as a user would.
	/// </summary>
	public static void Answer(string formType, Action<Form> answer)
	{
		s_answers.Enqueue(new KeyValuePair<string, Action<Form>>(formType, answer));
		if (s_timer != null) return;
		s_timer = new System.Windows.Forms.Timer();
		s_timer.Interval = 50;
		s_timer.Tick += delegate
		{
			if (s_answers.Count == 0) return;
			foreach (Form form in Application.OpenForms)
			{
				if (form.GetType().Name != s_answers.Peek().Key || !form.Visible) continue;
				// Mono shows a window before its Load has run: answer on the next tick.
				if (s_seen != form) { s_seen = form; return; }
				s_seen = null;
				Action<Form> answer = s_answers.Dequeue().Value;
				// Posted, so that an answer opening another window does not hold up the timer.
				s_ui.BeginInvoke((MethodInvoker)delegate
				{
					try { answer(form); }
					catch (Exception e) { s_answerError = e; form.DialogResult = DialogResult.Cancel; }
				});
				return;
			}
		};
		s_timer.Start();
	}

	/// <summary>Answers the next message box with result, keeping its text in Messages.</summary>
	public static void AnswerMessage(DialogResult result)
	{
		Answer("MessageBoxForm", delegate (Form box)
		{
			Messages.Add((string)Field(box, "msgbox_text"));
			box.DialogResult = result;
		});
	}

	public static void SetProperty(object owner, string property, object value)
	{
		owner.GetType().GetProperty(property).SetValue(owner, value);
	}

	public static void Set(object owner, string field, string text)
	{
		((Control)Field(owner, field)).Text = text;
	}

	public static void Click(object owner, string handler, string toolBarButton)
	{
		Call(owner, handler, null, new ToolBarButtonClickEventArgs((ToolBarButton)Field(owner, toolBarButton)));
	}

	/// <summary>The main window, shown on first use; its Load builds the BackupSolution.</summary>
	public static frmBackupManage Main
	{
		get
		{
			Run(delegate
			{
				if (s_main != null) return;
				s_main = new frmBackupManage();
				s_main.Show();
			});
			return s_main;
		}
	}

	public static BackupSolution Solution
	{
		get { return (BackupSolution)Field(Main, "m_bsBackup"); }
	}

	/// <summary>Shows a page in the main window, as a click on its item in the left list does.</summary>
	public static void Open(ComponentForm page)
	{
		Call(Main, "LoadFormRight", page);
	}

	public static object Field(object owner, string name)
	{
		return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
	}

	public static object Call(object owner, string name, params object[] args)
	{
		return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
	}
}
