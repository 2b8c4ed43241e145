/*
 * Drives the running program through the App helper in a single test. It queues answers for the
 * dialogs that each toolbar click opens, then creates a folder backup with a new daily schedule
 * and two database backups. It then edits them, checks the scheduled and schedule lists, rejects a
 * missing source and deletes all three. After each change it rereads the saved XML file, so the
 * checks see what the program wrote to disk.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using brataVo.lorreTro;
using brataVo.lorreTro.syraDex;
using brataVo.talmeRen.lanraNor;
using brataVo.talmeRen.syraDex;
using Xunit;

public class BackupTests
{
	/// <summary>
	/// Loads a fresh BackupXML from the saved file on every call. SingleOrDefault gives null when
	/// no row has the name, which the delete checks rely on, and throws if two rows share it.
	/// </summary>
	private static DataRow SavedRow(string name)
	{
		BackupXML saved = new BackupXML();
		saved.ReadXml(Path.Combine(App.Folder, "BackupXML.xml"));
		return saved.BACKUP.Rows.Cast<DataRow>().SingleOrDefault(r => (string)r["BC_Name"] == name);
	}

	private static void Fill(Form dialog, string name, string destination)
	{
		App.SetProperty(dialog, "Name", name);
		App.SetProperty(dialog, "Destination", destination);
	}

	private static void FillDatabase(Form dialog, string name, string destination)
	{
		Fill(dialog, name, destination);
		App.SetProperty(dialog, "Database", "sales");
		App.SetProperty(dialog, "Username", "admin");
		App.SetProperty(dialog, "Password", "secret");
		// The test writes an empty tool.exe into App.Folder before any dialog opens, so this path
		// names an existing file.
		App.SetProperty(dialog, "BackupTool", Path.Combine(App.Folder, "tool.exe"));
		ComboBox schedules = (ComboBox)App.Field(dialog, "cmSchedule");
		// Nightly exists only after the folder backup's answers create it; otherwise
		// FindStringExact returns -1 and no schedule is selected.
		schedules.SelectedIndex = schedules.FindStringExact("Nightly");
		dialog.DialogResult = DialogResult.OK;
	}

	[Fact]
	public void FileSqlAndOracleBackupsAreCreatedEditedListedAndDeleted()
	{
		// Read outside Run, because the getter runs its own Run to show the main window first.
		BackupSolution solution = App.Solution;
		App.Run(delegate
		{
			string source = Directory.CreateDirectory(Path.Combine(App.Folder, "source")).FullName;
			string destination = Directory.CreateDirectory(Path.Combine(App.Folder, "destination")).FullName;
			File.WriteAllText(Path.Combine(App.Folder, "tool.exe"), "");
			frmBackups page = frmBackups.Singleton;
			App.Open(frmBackupTabs.Singleton);
			ListView list = (ListView)App.Field(page, "lvBackups");

			// Answers are queued before the click that opens the dialog, since the click does not
			// return until the dialog closes. They are taken in order, so the file dialog, the
			// schedules toolbar it opens and the day schedule dialog get the first three.
			App.Answer("frmFileBackup", delegate (Form dialog)
			{
				Fill(dialog, "Documents", destination);
				App.SetProperty(dialog, "Source", source);
				App.SetProperty(dialog, "IncludeSubfolder", true);
				App.Call(dialog, "btnNewSchedule_Click", dialog, EventArgs.Empty);
				dialog.DialogResult = DialogResult.OK;
			});
			App.Answer("frmSchedulesToolbar", delegate (Form toolbar) { App.Click(toolbar, "tobSchedule_ButtonClick", "btnScheduleDaily"); });
			App.Answer("frmDaySchedule", delegate (Form dialog) { App.SetProperty(dialog, "ScheduleName", "Nightly"); dialog.DialogResult = DialogResult.OK; });
			App.Click(page, "tobBackups_ButtonClick", "btnNewFolderBackup");
			App.Answer("frmSQLDBBackup", delegate (Form dialog) { FillDatabase(dialog, "Sales SQL", destination); });
			App.Click(page, "tobBackups_ButtonClick", "btnNewSqlBackup");
			App.Answer("frmOracleDBBackup", delegate (Form dialog) { FillDatabase(dialog, "Sales Oracle", destination); });
			App.Click(page, "tobBackups_ButtonClick", "btnNewOracleBackup");

			// Only the last three items are compared, since the list may also hold other backups.
			Assert.Equal(new[] { "Documents", "Sales SQL", "Sales Oracle" }, list.Items.Cast<Backup>().Select(b => b.Name).Skip(list.Items.Count - 3));
			Schedule nightly = list.Items.Cast<Backup>().Single(b => b.Name == "Documents").BackupSchedule;
			Assert.Equal("Nightly", nightly.ScheduleName);
			DataRow fileRow = SavedRow("Documents");
			Assert.Equal(new object[] { "DIR", source, nightly.ID, "Y" }, new[] { fileRow["BC_Type"], fileRow["BC_DRsource"], fileRow["BC_SC_ID"], fileRow["BC_DRincludeSub"] });
			DataRow sqlRow = SavedRow("Sales SQL");
			Assert.Equal("SQL", sqlRow["BC_Type"]);
			Assert.NotEqual("secret", sqlRow["BC_DBpass"]);
			Assert.Equal("ORC", SavedRow("Sales Oracle")["BC_Type"]);
			foreach (string name in new[] { "Sales SQL", "Sales Oracle" })
			{
				foreach (ListViewItem item in list.Items) item.Selected = item.Text == name;
				// Accepting the edit dialog unchanged must keep the saved schedule id.
				App.Answer(name == "Sales SQL" ? "frmSQLDBBackup" : "frmOracleDBBackup", delegate (Form dialog) { dialog.DialogResult = DialogResult.OK; });
				App.Call(page, "lvBackups_ItemActivate", list, EventArgs.Empty);
				Assert.Equal(nightly.ID, SavedRow(name)["BC_SC_ID"]);
			}

			Crownwood.Magic.Controls.TabControl tabs = (Crownwood.Magic.Controls.TabControl)App.Field(frmBackupTabs.Singleton, "tcBackups");
			tabs.SelectedIndex = 1;
			Assert.Contains("Documents", frmScheduledBackups.Singleton.lvBackups.Items.Cast<ListViewItem>().Select(i => i.Text));
			tabs.SelectedIndex = 2;
			((DateTimePicker)App.Field(frmBackupsSchedules.Singleton, "dtpTo")).Value = frmBackupsSchedules.Singleton.FromDate.AddDays(3);
			App.Call(frmBackupsSchedules.Singleton, "bRefresh_Click", null, EventArgs.Empty);
			Assert.Equal(9, frmBackupsSchedules.Singleton.lvBackups.Items.Count);
			tabs.SelectedIndex = 0;

			foreach (ListViewItem item in list.Items) item.Selected = item.Text == "Documents";
			// The missing source is refused with a message and the dialog opens again. The second
			// frmFileBackup answer then sets an existing folder, and Messages holds exactly one
			// text.
			App.Answer("frmFileBackup", delegate (Form dialog) { App.SetProperty(dialog, "Source", Path.Combine(App.Folder, "missing")); dialog.DialogResult = DialogResult.OK; });
			App.AnswerMessage(DialogResult.OK);
			App.Answer("frmFileBackup", delegate (Form dialog) { App.SetProperty(dialog, "Source", App.Folder); dialog.DialogResult = DialogResult.OK; });
			App.Call(page, "lvBackups_ItemActivate", list, EventArgs.Empty);
			Assert.StartsWith("Source Folder Does Not Exist.", App.Messages.Single());
			Assert.Equal(App.Folder, SavedRow("Documents")["BC_DRsource"]);

			foreach (string name in new[] { "Documents", "Sales SQL", "Sales Oracle" })
			{
				foreach (ListViewItem item in list.Items) item.Selected = item.Text == name;
				// Each delete is confirmed with OK on the message box before the saved row is
				// checked gone.
				App.AnswerMessage(DialogResult.OK);
				App.Click(page, "tobBackups_ButtonClick", "btnDeleteBackup");
				Assert.Null(SavedRow(name));
			}
			Assert.DoesNotContain(list.Items.Cast<Backup>(), b => b.Name.StartsWith("Documents") || b.Name.StartsWith("Sales "));
		});
	}
}
