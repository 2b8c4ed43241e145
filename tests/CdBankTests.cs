/*
 * Drives the CD bank end to end. Backups run into a destination, the Burn page writes a run to a
 * recorder folder, and the bank files under CDInfo are then searched from the Find Backup page.
 * The bank files are the CdsNames list and one brataVo_CD_ catalogue per mark. A second test
 * covers a destination too big to burn, a verified burn that fails, and saving its log. A third
 * imports a read-only mounted folder as a CD made elsewhere. Bank reads one bank file, and Find
 * drives the search button and returns the CD names listed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using brataVo.lorreTro.syraDex;
using brataVo.talmeRen.lanraNor;
using Xunit;

public class CdBankTests
{
	/// <summary>
	/// Bank files sit in CDInfo under App.Folder, and ReadAllText throws if the file is absent, so
	/// a missing catalogue fails the test there.
	/// </summary>
	private static string Bank(string file)
	{
		return File.ReadAllText(Path.Combine(App.Folder, "CDInfo", file));
	}

	/// <summary>Searches the bank from the Find Backup page; returns the CDs listed.</summary>
	private static string[] Find(DateTime date, string text)
	{
		// The page is a singleton, so each Find reuses one form and replaces its list with the
		// newest search.
		frmFindBackup page = frmFindBackup.Singleton;
		App.Open(page);
		((DateTimePicker)App.Field(page, "dtpBackupDate")).Value = date;
		App.Set(page, "txtSearch", text);
		App.Call(page, "btnFind_Click", null, EventArgs.Empty);
		// Each name is a list item's Text, of the form "CD #" plus the mark, as the asserts
		// compare.
		return page.lwCdsLIst.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
	}

	[Fact]
	public void BurnRecordsPendingBackupsOnTheChosenRecorderAndFindBackupFindsThem()
	{
		App.Run(delegate
		{
			string source = RunTests.SourceTree("burn-source");
			string destination = Directory.CreateDirectory(Path.Combine(App.Folder, "burn-destination")).FullName;
			// Both backups share one source and destination and run together, so the run folder
			// found for the copy holds the zipped one as well.
			Backup copy = RunTests.NewFileBackup("Plain", source, destination, false, false);
			Backup zip = RunTests.NewFileBackup("Packed", source, destination, true, false);
			RunTests.Execute(copy, zip);
			// The run folder name begins with the date as yyyyMMdd, so its first eight characters
			// are checked against the bank record and parsed into the search date.
			string run = Path.GetFileName(RunTests.RunFolder(copy));

			frmBurn page = frmBurn.Singleton;
			App.Open(page);
			TreeView destinations = (TreeView)App.Field(page, "tvDestinations");
			page.SelectDestination(destination);
			// Before the burn, the run's node under the chosen destination shows image 0; once the
			// burn succeeds, the same node is expected to show image 1.
			Assert.Equal(0, destinations.SelectedNode.Nodes[0].ImageIndex);
			ListView recorders = (ListView)App.Field(page, "lvRecorders");
			// Only the recorder at index 1 stays checked, which is why the burned file is read
			// from drive2 under App.Folder.
			foreach (ListViewItem recorder in recorders.Items) recorder.Checked = recorder.Index == 1;
			((CheckBox)App.Field(page, "cbVerifyWrittenData")).Checked = true;
			App.AnswerMessage(DialogResult.OK);
			App.Call(page, "bBurn_Click", null, EventArgs.Empty);
			// The burn ends off the calling path, so the test pumps events until the completion
			// message has been shown and answered.
			RunTests.WaitFor(() => App.Messages.Count == 1);
			Assert.Equal("Burn with verify written data complete successfuly.", App.Messages.Single());
			Assert.Equal("a", File.ReadAllText(Path.Combine(App.Folder, "drive2", run, "Plain", "a.txt")));
			// The newest record is the last line of CdsNames. Its first space-separated field is
			// the CD mark and its second is the run's eight-character date.
			string record = Bank("CdsNames").Trim().Split('\n').Last();
			Assert.Equal(run.Substring(0, 8), record.Split(' ')[1]);
			string mark = record.Split(' ')[0];
			Assert.Contains(run + "\\Plain\\sub\\b.txt", Bank("brataVo_CD_" + mark));
			Assert.Equal("CD Mark " + mark, ((Control)App.Field(page, "glCDMark")).Text);
			destinations = (TreeView)App.Field(page, "tvDestinations");
			Assert.Equal(1, destinations.Nodes.Cast<TreeNode>().Single(n => n.Text == destination).Nodes[0].ImageIndex);

			string cds = Path.Combine(App.Folder, "CDInfo", "CdsNames");
			// An extra first line is put before the existing records, so the search must still
			// find the burned CD with another record ahead of it.
			File.WriteAllText(cds, "0" + Environment.NewLine + File.ReadAllText(cds));
			// For example, a run folder named 20240101120000 gives the search day 1 January 2024.
			DateTime day = DateTime.ParseExact(run.Substring(0, 8), "yyyyMMdd", null);
			Assert.Equal(new[] { "CD #" + mark }, Find(day, "b.txt"));
			Assert.Equal("File with specified name and selected date exists on CD", frmFindBackup.Singleton.lFindBackupResult.Text);
			// Selecting the found CD and clicking it loads that CD's catalogue into tvCdStructure.
			frmFindBackup.Singleton.lwCdsLIst.Items[0].Selected = true;
			App.Call(frmFindBackup.Singleton, "lwCdsLIst_Click", null, EventArgs.Empty);
			Assert.NotEmpty(frmFindBackup.Singleton.tvCdStructure.Nodes);
			// The same date with a name no catalogue holds gives an empty list and the no-entry
			// text.
			Assert.Empty(Find(day, "missing.txt"));
			Assert.Equal("No entry on CD for specified Date and File name", frmFindBackup.Singleton.lFindBackupResult.Text);
		});
	}

	[Fact]
	public void AFolderTooBigBurnsNothingAndAFailedBurnWithVerifyIsReportedAndLogged()
	{
		App.Run(delegate
		{
			string destination = Directory.CreateDirectory(Path.Combine(App.Folder, "bank-destination")).FullName;
			RunTests.NewFileBackup("Banked", RunTests.SourceTree("bank-source"), destination, false, false);
			string big = Directory.CreateDirectory(Path.Combine(destination, "20000101000000", "Big")).FullName;
			// SetLength makes a 700 × 1024 × 1024 = 734,003,200 byte file without writing data.
			// The burn is then expected to refuse the destination: burning stays enabled and no
			// progress is shown.
			using (FileStream file = File.Create(Path.Combine(big, "big.bin"))) file.SetLength(700L * 1024 * 1024);
			Directory.CreateDirectory(Path.Combine(destination, "20000102000000", "Small"));
			File.WriteAllText(Path.Combine(destination, "20000102000000", "Small", "a.txt"), "a");

			frmBurn page = frmBurn.Singleton;
			App.Open(page);
			page.SelectDestination(destination);
			ListView recorders = (ListView)App.Field(page, "lvRecorders");
			foreach (ListViewItem recorder in recorders.Items) recorder.Checked = recorder.Index == 0;
			((CheckBox)App.Field(page, "cbVerifyWrittenData")).Checked = false;
			App.Call(page, "bBurn_Click", null, EventArgs.Empty);
			Assert.True(page.BurningEnabled);
			Assert.False(page.BurnProgressVisible);

			// With the big run gone, only Small is left to burn. A plain file named Small sits
			// under drive where the Small folder would be written, so the verified burn fails.
			Directory.Delete(Path.Combine(destination, "20000101000000"), true);
			Directory.CreateDirectory(Path.Combine(App.Folder, "drive", "20000102000000"));
			File.WriteAllText(Path.Combine(App.Folder, "drive", "20000102000000", "Small"), "not a folder");
			((CheckBox)App.Field(page, "cbVerifyWrittenData")).Checked = true;
			App.AnswerMessage(DialogResult.OK);
			App.Call(page, "bBurn_Click", null, EventArgs.Empty);
			RunTests.WaitFor(() => App.Messages.Count == 1);
			Assert.Equal("Burn complete fail!", App.Messages.Single());

			string log = Path.Combine(App.Folder, "burn.log");
			// The log is filled with 100,000 x characters first, so the last assert shows that
			// saving replaces the file rather than appending to it.
			File.WriteAllText(log, new string('x', 100000));
			// The save dialog is answered through reflection on FileDialog's private fields: the
			// path goes into its file name box and its save button is pressed.
			App.Answer("DialogForm", delegate (Form dialog)
			{
				object save = App.Field(page, "saveLog");
				Func<string, object> field = name => typeof(FileDialog).GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(save);
				((ComboBox)field("fileNameComboBox")).Text = log;
				((Button)field("openSaveButton")).PerformClick();
			});
			App.AnswerMessage(DialogResult.Yes);
			App.Call(page, "bSaveLog_Click", null, EventArgs.Empty);
			Assert.Contains("found bad files", File.ReadAllText(log));
			Assert.DoesNotContain("xxx", File.ReadAllText(log));
		});
	}

	[Fact]
	public void ImportReadsACdMadeElsewhereIntoTheBank()
	{
		// The media folder is bind-mounted at imported-cd and then remounted read-only, so the
		// import reads a read-only tree. This needs the mount command and the right to use it; the
		// finally block unmounts even when the test fails.
		string cd = Path.Combine(App.Folder, "imported-cd");
		string media = Directory.CreateDirectory(Path.Combine(App.Folder, "media")).FullName;
		Directory.CreateDirectory(Path.Combine(media, "20230405060708", "Elsewhere"));
		File.WriteAllText(Path.Combine(media, "20230405060708", "Elsewhere", "report.txt"), "r");
		Directory.CreateDirectory(cd);
		Process.Start("mount", "--bind " + media + " " + cd).WaitForExit();
		Process.Start("mount", "-o remount,bind,ro " + cd).WaitForExit();
		try
		{
			App.Run(delegate
			{
				App.Open(frmFindBackup.Singleton);
				DirectoryInfo bank = Directory.CreateDirectory(Path.Combine(App.Folder, "CDInfo"));
				// The catalogue count is taken before importing, so the two imports must add
				// exactly two catalogues.
				int catalogues = bank.GetFiles("brataVo_CD_*").Length;
				// Each pass imports the same media once and shows one message, so after each pass
				// the message count equals the pass number.
				for (int opening = 1; opening <= 2; opening++)
				{
					App.Answer("frmImportBackup", delegate (Form dialog)
					{
						ComboBox drives = (ComboBox)App.Field(dialog, "cbDrives");
						// Single fails unless exactly one drive entry's text contains the mount
						// path.
						drives.SelectedItem = drives.Items.Cast<object>().Single(d => d.ToString().Contains(cd));
						((DateTimePicker)App.Field(dialog, "dtpDateFrom")).Value = new DateTime(2023, 4, 1);
						App.Call(dialog, "button1_Click", null, EventArgs.Empty);
					});
					App.AnswerMessage(DialogResult.OK);
					App.Call(frmFindBackup.Singleton, "btnImport_Click", null, EventArgs.Empty);
					Assert.Equal(opening, App.Messages.Count);
				}
				Assert.Equal(catalogues + 2, bank.GetFiles("brataVo_CD_*").Length);
				Assert.StartsWith("Import done! Mark CD as #", App.Messages.Last());
				// The mark is the text after '#' in the last message; for example, "Import done!
				// Mark CD as #7" gives "7".
				string mark = App.Messages.Last().Split('#')[1];
				Assert.Contains("20230405060708\\Elsewhere\\report.txt", Bank("brataVo_CD_" + mark));
				Assert.Contains("CD #" + mark, Find(new DateTime(2023, 4, 2), "report.txt"));
			});
		}
		finally
		{
			Process.Start("umount", cd).WaitForExit();
		}
	}
}
