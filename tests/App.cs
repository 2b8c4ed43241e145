using System;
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
		s_ui.Invoke((MethodInvoker)delegate
		{
			Environment.CurrentDirectory = Folder;
			Environment.SetEnvironmentVariable("XPBURN_DRIVES", Path.Combine(Folder, "drive"));
			try { action(); } catch (Exception e) { error = e; }
		});
		if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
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

	public static object Field(object owner, string name)
	{
		return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
	}

	public static object Call(object owner, string name, params object[] args)
	{
		return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
	}

	/// <summary>Lets the UI thread handle what worker threads handed to it.</summary>
	public static void Pump()
	{
		Run(Application.DoEvents);
	}
}
