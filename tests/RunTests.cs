/*
 * Drives backups the way a user does. NewBackup answers a backup dialog and returns the new
 * backup, Execute runs chosen backups from the Execute page, and WaitFor pumps events until a
 * condition holds. The tests cover copied and zipped file backups, including incremental and
 * failing runs, and database backups with tool stubs and error mail. They also cover scheduled
 * runs and the Logs page. RunFolder finds the newest run folder that holds a backup, and
 * ZipEntries lists the files in that folder's single zip.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using brataVo.lorreTro;
using brataVo.lorreTro.syraDex;
using brataVo.talmeRen.lanraNor;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

public class RunTests
{
	/// <summary>Creates a backup from the Backups page through its dialog, as a user does.</summary>
	internal static Backup NewBackup(string button, string dialogName, Action<Form> fill)
	{
		App.Open(frmBackupTabs.Singleton);
		App.Answer(dialogName, delegate (Form dialog) { fill(dialog); dialog.DialogResult = DialogResult.OK; });
		App.Click(frmBackups.Singleton, "tobBackups_ButtonClick", button);
		// The new backup is taken as the last one in the solution's list.
		return App.Solution.Backups[App.Solution.Backups.Count - 1];
	}

	internal static Backup NewFileBackup(string name, string source, string destination, bool zip, bool incremental)
	{
		return NewBackup("btnNewFolderBackup", "frmFileBackup", delegate (Form dialog)
		{
			App.SetProperty(dialog, "Name", name);
			App.SetProperty(dialog, "Source", source);
			App.SetProperty(dialog, "Destination", destination);
			App.SetProperty(dialog, "Zip", zip);
			App.SetProperty(dialog, "Incremental", incremental);
			App.SetProperty(dialog, "IncludeSubfolder", true);
		});
	}

	/// <summary>Runs the given backups from the Execute page and waits until the run has ended.</summary>
	internal static void Execute(params Backup[] backups)
	{
		// Info message boxes are turned off so a run does not stop on them.
		App.Solution.Settings.ShowInfoMessageBoxes = false;
		// Run folders are named to the second, for example 20240101120000. Waiting over a second
		// keeps two runs in one test from sharing a folder.
		Thread.Sleep(1100);
		App.Open(frmExecute.Singleton);
		foreach (Backup backup in App.Solution.Backups) backup.ExecuteItem.Checked = backups.Contains(backup);
		Button execute = (Button)App.Field(frmExecute.Singleton, "btnExecute");
		App.Call(frmExecute.Singleton, "btnExecute_Click", execute, EventArgs.Empty);
		// The Execute button is enabled again when the run has ended.
		WaitFor(() => execute.Enabled);
	}

	internal static void WaitFor(Func<bool> done)
	{
		DateTime end = DateTime.Now.AddSeconds(30);
		// It polls for up to 30 seconds, pumping window messages between checks. The last assert
		// fails with "timed out" if the condition still does not hold.
		while (!done() && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(20); }
		Assert.True(done(), "timed out");
	}

	internal static string RunFolder(Backup backup)
	{
		// Timestamp names sort in time order, so this is the newest run holding the backup's
		// folder. Last throws if none holds it.
		return Directory.GetDirectories(backup.Destination).OrderBy(d => d).Last(d => Directory.Exists(Path.Combine(d, backup.Name)));
	}

	/// <summary>A folder to back up, holding a.txt and sub/b.txt.</summary>
	internal static string SourceTree(string name)
	{
		string source = Path.Combine(App.Folder, name);
		Directory.CreateDirectory(Path.Combine(source, "sub"));
		File.WriteAllText(Path.Combine(source, "a.txt"), "a");
		File.WriteAllText(Path.Combine(source, "sub", "b.txt"), "b");
		return source;
	}

	private static string[] ZipEntries(string folder)
	{
		using (ZipFile zip = new ZipFile(Directory.GetFiles(folder, "*.zip").Single()))
			return zip.Cast<ZipEntry>().Where(e => e.IsFile).Select(e => e.Name).OrderBy(n => n).ToArray();
	}

	[Fact]
	public void FileBackupsCopyAndZipOnlyWhatChangedAndLeaveARunLog()
	{
		App.Run(delegate
		{
			string source = SourceTree("run-source");
			string destination = Directory.CreateDirectory(Path.Combine(App.Folder, "run-destination")).FullName;
			Backup copy = NewFileBackup("Copy", source, destination, false, false);
			Backup zip = NewFileBackup("Zipped", source, destination, true, true);

			Execute(copy, zip);
			string run = Path.Combine(RunFolder(copy), "Copy");
			Assert.Equal("b", File.ReadAllText(Path.Combine(run, "sub", "b.txt")));
			// The first incremental zip holds every file.
			Assert.Equal(new[] { "a.txt", "sub/b.txt" }, ZipEntries(Path.Combine(RunFolder(zip), "Zipped")));
			string[] logs = Directory.GetFiles(App.Solution.LogsFolder, "BkpLog*.txt");
			Assert.Contains(logs, log => File.ReadAllText(log).Contains("Copy"));

			File.WriteAllText(Path.Combine(source, "a.txt"), "changed");
			Execute(zip);
			// After only a.txt changed, the next incremental zip holds just that file.
			Assert.Equal(new[] { "a.txt" }, ZipEntries(Path.Combine(RunFolder(zip), "Zipped")));
		});
	}

	[Fact]
	public void AFileMatchingTwoPatternsIsBackedUpOnce()
	{
		string source = SourceTree("patterns-source");
		string[] patterns = { "*.txt", "a*" };
		FileCopyBackup copier = new FileCopyBackup(source, true);
		copier.Copy(Path.Combine(App.Folder, "patterns-copy"), patterns, "*", false, DateTime.Now);
		// a.txt matches both patterns but is copied once, so the two copies are a.txt and
		// sub/b.txt.
		Assert.Equal(2, copier.m_alCopiedBackups.Count);
		string zipped = Path.Combine(App.Folder, "patterns-zip");
		new FileZipBackup().Execute(zipped + Path.DirectorySeparatorChar, "p.zip", source, patterns, false);
		Assert.Equal(new[] { "a.txt", "sub/b.txt" }, ZipEntries(zipped));
	}

	[Fact]
	public void AFailingRunIsReportedAndAFailedZipIsClosed()
	{
		App.Run(delegate
		{
			string source = SourceTree("failing-source");
			// The symlink points to a missing target, so reading z.txt fails while zipping; this
			// needs the ln command.
			Process.Start("ln", "-s /nonexistent " + Path.Combine(source, "z.txt")).WaitForExit();
			string destination = Directory.CreateDirectory(Path.Combine(App.Folder, "failing-destination")).FullName;
			Backup zip = NewFileBackup("Failing zip", source, destination, true, false);
			Execute(zip);
			Assert.DoesNotContain("z.txt", ZipEntries(Path.Combine(RunFolder(zip), "Failing zip")));
			// Log names carry their time, so the last one by name is the newest.
			string error = Directory.GetFiles(App.Solution.LogsFolder, "ErrLog*.txt").OrderBy(f => f).Last();
			Assert.Contains("The compressed file is corupted and incomplete.", File.ReadAllText(error));

			Backup copy = NewFileBackup("Failing copy", source, destination, false, false);
			string logs = App.Solution.LogsFolder;
			// With the logs folder moved away, the run cannot write its log and reports failure in
			// a message. The finally block puts the folder back.
			Directory.Move(logs, logs + ".away");
			try
			{
				App.AnswerMessage(DialogResult.OK);
				Execute(copy);
				WaitFor(() => App.Messages.Count == 1);
			}
			finally
			{
				Directory.Move(logs + ".away", logs);
			}
			Assert.StartsWith("Execution of the selected backups failed", App.Messages.Single());
		});
	}

	[Fact]
	public void DatabaseBackupsRunTheirToolsAndAFailedRunIsMailed()
	{
		string tools = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "stubs");
		// This starts Python's smtpd DebuggingServer on port 25, which prints each mail it
		// receives to standard output; the test reads that output at the end.
		Process smtp = Process.Start(new ProcessStartInfo("python3", "-u -m smtpd -n -c DebuggingServer 127.0.0.1:25")
			{ UseShellExecute = false, RedirectStandardOutput = true });
		try
		{
			// The test waits until the server accepts a connection, so the mail sent on failure is
			// not lost.
			WaitFor(delegate
			{
				try { new System.Net.Sockets.TcpClient("127.0.0.1", 25).Close(); return true; }
				catch (System.Net.Sockets.SocketException) { return false; }
			});
			App.Run(delegate
			{
				App.Solution.Settings.SMTP = "127.0.0.1";
				App.Solution.Settings.DefaultMail = "admin@example.com";
				App.Solution.Settings.UpdateValues();
				string destination = Directory.CreateDirectory(Path.Combine(App.Folder, "db-destination")).FullName;
				Action<Form, string, string> fill = delegate (Form dialog, string name, string tool)
				{
					App.SetProperty(dialog, "Name", name);
					App.SetProperty(dialog, "Destination", destination);
					App.SetProperty(dialog, "Database", "sales");
					App.SetProperty(dialog, "Username", "admin");
					App.SetProperty(dialog, "Password", "secret");
					App.SetProperty(dialog, "BackupTool", tool);
				};
				// The database name holds a space, and the .bak file name is expected to keep it.
				Backup sql = NewBackup("btnNewSqlBackup", "frmSQLDBBackup", d => { fill(d, "SalesSql", Path.Combine(tools, "sqlmaint.exe")); App.SetProperty(d, "Database", "sales 2024"); });
				Backup oracle = NewBackup("btnNewOracleBackup", "frmOracleDBBackup", d => fill(d, "SalesOracle", Path.Combine(tools, "EXP.exe")));
				string removed = Path.Combine(App.Folder, "sqlmaint.exe");
				// The tool exists while the dialog accepts the path and is deleted before the run,
				// giving the "Could not find apropriate maintenance tool" error.
				File.Copy(Path.Combine(tools, "sqlmaint.exe"), removed, true);
				Backup broken = NewBackup("btnNewSqlBackup", "frmSQLDBBackup", d => fill(d, "Broken", removed));
				File.Delete(removed);
				string notATool = Path.Combine(App.Folder, "not-a-tool.exe");
				// A text file named .exe cannot be started, which is logged under the backup's
				// name.
				File.WriteAllText(notATool, "text");
				Backup unstartable = NewBackup("btnNewSqlBackup", "frmSQLDBBackup", d => fill(d, "Unstartable", notATool));

				Execute(sql, oracle, broken, unstartable);
				Assert.Single(Directory.GetFiles(Path.Combine(RunFolder(sql), "SalesSql"), "sales 2024_db_*.bak"));
				Assert.Single(Directory.GetFiles(Path.Combine(RunFolder(oracle), "SalesOracle"), "admin_*.dmp"));
				string error = Directory.GetFiles(App.Solution.LogsFolder, "ErrLog*.txt").OrderBy(f => f).Last();
				Assert.Contains("Could not find apropriate maintenance tool", File.ReadAllText(error));
				Assert.Contains("SQL SERVER BCKUP with name : Unstartable", File.ReadAllText(error));

				// With the tool back, rerunning the broken backup must add no error log.
				File.Copy(Path.Combine(tools, "sqlmaint.exe"), removed);
				int errorLogs = Directory.GetFiles(App.Solution.LogsFolder, "ErrLog*.txt").Length;
				Execute(broken);
				Assert.Equal(errorLogs, Directory.GetFiles(App.Solution.LogsFolder, "ErrLog*.txt").Length);
			});
		}
		finally
		{
			// A short wait lets the server print the mail before it is killed and its output read.
			Thread.Sleep(500);
			if (!smtp.HasExited) smtp.Kill();
		}
		string mail = smtp.StandardOutput.ReadToEnd();
		Assert.True(mail.Contains("admin@example.com"), "mail: " + mail);
		Assert.Contains("ErrLog", mail);
	}

	[Fact]
	public void ADueScheduleRunsItsBackupsInTheBackground()
	{
		App.Run(delegate
		{
			string source = Directory.CreateDirectory(Path.Combine(App.Folder, "timed-source")).FullName;
			File.WriteAllText(Path.Combine(source, "a.txt"), "a");
			string destination = Directory.CreateDirectory(Path.Combine(App.Folder, "timed-destination")).FullName;
			Func<string, Schedule> scheduleSoon = delegate (string name)
			{
				App.Open(frmSchedules.Singleton);
				App.Answer("frmOnceSchedule", delegate (Form dialog)
				{
					App.SetProperty(dialog, "ScheduleName", name);
					// The schedule falls due four seconds later, after the backup has been
					// attached to it.
					App.SetProperty(dialog, "DateAndTime", DateTime.Now.AddSeconds(4));
					dialog.DialogResult = DialogResult.OK;
				});
				App.Click(frmSchedules.Singleton, "tobSchedule_ButtonClick", "btnScheduleOnce");
				return App.Solution.NextSchedule;
			};
			Schedule soon = scheduleSoon("Soon");
			Assert.Equal("Soon", soon.ScheduleName);
			Backup timed = NewBackup("btnNewFolderBackup", "frmFileBackup", delegate (Form dialog)
			{
				App.SetProperty(dialog, "Name", "Timed");
				App.SetProperty(dialog, "Source", source);
				App.SetProperty(dialog, "Destination", destination);
				App.SetProperty(dialog, "BackupScheduleID", soon.ID);
			});
			WaitFor(() => Directory.GetFiles(App.Solution.LogsFolder, "BkpLog*.txt").Any(f => File.ReadAllText(f).Contains("Timed")));
			Assert.Equal("a", File.ReadAllText(Path.Combine(RunFolder(timed), "Timed", "a.txt")));
			// The progress window hides once the scheduled run ends, and the Logs page then lists
			// the run's log.
			WaitFor(() => !brataVo.talmeRen.frmExecuteSchedule.Singleton.Visible);
			WaitFor(() => frmLogs.Singleton.lvLogs.Items.Cast<Log>().Any(log => File.ReadAllText(log.Path).Contains("Timed")));

			// Closing the window while a run works ends neither the run nor the program; the next
			// run below shows a new window. The run's thread waits, once it names its backup, until
			// the window is closed.
			Form closing = brataVo.talmeRen.frmExecuteSchedule.Singleton;
			Control current = (Control)App.Field(closing, "lBackup");
			ManualResetEvent closed = new ManualResetEvent(false);
			current.TextChanged += delegate { closed.WaitOne(); };
			Schedule closingSchedule = scheduleSoon("Closing");
			Backup closingBackup = NewBackup("btnNewFolderBackup", "frmFileBackup", delegate (Form dialog)
			{
				App.SetProperty(dialog, "Name", "Closing");
				App.SetProperty(dialog, "Source", source);
				App.SetProperty(dialog, "Destination", destination);
				App.SetProperty(dialog, "BackupScheduleID", closingSchedule.ID);
			});
			WaitFor(() => current.Text == "Closing");
			closing.Close();
			closed.Set();
			// IsWorking on the schedule solution turns false once the run has finished despite the
			// closed window.
			WaitFor(() => !((BackupSolution)App.Field(App.Main, "m_bsScheduleSolution")).IsWorking);
			Assert.Equal("a", File.ReadAllText(Path.Combine(RunFolder(closingBackup), "Closing", "a.txt")));

			// A run that fails (here no logs folder can be made) still ends: the window hides.
			Form progress = brataVo.talmeRen.frmExecuteSchedule.Singleton;
			int changes = 0;
			// Showing and hiding the window count as two changes.
			progress.VisibleChanged += delegate { changes++; };
			string logs = App.Solution.LogsFolder;
			Directory.Move(logs, logs + ".away");
			// A plain file at the logs path keeps the folder from being made; the finally block
			// removes it and restores the folder.
			File.WriteAllText(logs, "");
			try
			{
				scheduleSoon("Soon again");
				WaitFor(() => changes == 2 && !progress.Visible);
			}
			finally
			{
				File.Delete(logs);
				Directory.Move(logs + ".away", logs);
			}
		});
	}

	[Fact]
	public void LogsPageListsNewestFirstOpensDeletesAndClears()
	{
		App.Run(delegate
		{
			Directory.CreateDirectory(App.Solution.LogsFolder);
			File.WriteAllText(Path.Combine(App.Solution.LogsFolder, "BkpLog20240101100000.txt"), "older run");
			File.WriteAllText(Path.Combine(App.Solution.LogsFolder, "ErrLog20240102100000.txt"), "newer error");
			App.Solution.LoadLogs();
			frmLogs page = frmLogs.Singleton;
			App.Open(page);
			Log[] logs = page.lvLogs.Items.Cast<Log>().ToArray();
			// The second column must already be in descending order, newest first.
			Assert.True(logs.Select(l => l.SubItems[1].Text).SequenceEqual(logs.Select(l => l.SubItems[1].Text).OrderByDescending(t => t)));
			Log error = logs.Single(l => l.Path.EndsWith("ErrLog20240102100000.txt"));

			foreach (ListViewItem item in page.lvLogs.Items) item.Selected = item == error;
			// Double-clicking the error log opens it in frmError, which is closed with OK.
			App.Answer("frmError", delegate (Form dialog) { dialog.DialogResult = DialogResult.OK; });
			App.Call(page, "lvLogs_DoubleClick", page.lvLogs, EventArgs.Empty);

			App.AnswerMessage(DialogResult.Yes);
			// Each Yes answers the confirmation for deleting the selected log and then for
			// clearing all logs, which empties both the folder and the list.
			App.Click(page, "tobLogs_ButtonClick", "btnLogDelete");
			Assert.False(File.Exists(error.Path));
			App.AnswerMessage(DialogResult.Yes);
			App.Click(page, "tobLogs_ButtonClick", "btnLogsClear");
			Assert.Empty(Directory.GetFiles(App.Solution.LogsFolder));
			Assert.Empty(page.lvLogs.Items);
		});
	}
}
