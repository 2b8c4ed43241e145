/*
 * Runs the main window through App on the UI thread. The tests cover page switching from the left
 * list, the close question and the saving of the window size, and the splash closing. A last test
 * covers the trial check, which rewrites the trial start file and restores it in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using brataVo.talmeRen;
using brataVo.talmeRen.lanraNor;
using Xunit;

public class StartTests
{
	[Fact]
	public void MainWindowOpensEachPageFromItsLeftList()
	{
		frmBackupManage main = App.Main;
		App.Run(delegate
		{
			Assert.Equal("brataVos Manager (TRIAL Version)", main.Text);
			ListView left = (ListView)App.Field(main, "lvLeft");
			Panel right = (Panel)App.Field(main, "pRight");
			// The order matches the left list's items, so item i must open pages[i] in the right
			// panel.
			Type[] pages = { typeof(frmFileTypes), typeof(frmSchedules), typeof(frmBackupTabs), typeof(frmExecute),
				typeof(frmLogs), typeof(frmBurn), typeof(frmFindBackup), typeof(frmSettings) };
			for (int i = 0; i < pages.Length; i++)
			{
				left.Items[i].Selected = true;
				App.Call(main, "lvLeft_ItemActivate", left, EventArgs.Empty);
				Assert.IsType(pages[i], right.Controls[0]);
			}
			Crownwood.Magic.Controls.TabControl tabs = (Crownwood.Magic.Controls.TabControl)App.Field(frmBackupTabs.Singleton, "tcBackups");
			// Tabs are selected from last to first, so each one is shown and the first tab, which
			// holds the backups view, ends up selected.
			for (int i = tabs.TabCount - 1; i >= 0; i--)
				tabs.SelectedIndex = i;
			Assert.IsType<frmBackups>(tabs.SelectedTab.Controls[0]);
		});
	}

	[Fact]
	public void ClosingAsksFirstAndKeepsTheWindowsSizeAndPlace()
	{
		frmBackupManage main = App.Main;
		App.Run(delegate
		{
			main.WindowState = FormWindowState.Normal;
			main.Size = new System.Drawing.Size(700, 520);
			// Cancel keeps the window open, yet the size is already in the file when the close is
			// refused.
			App.AnswerMessage(DialogResult.Cancel);
			main.Close();
			Assert.Equal("Are you sure that you want to close this program?", App.Messages.Single());
			Assert.True(main.Visible);
			brataVo.lorreTro.BackupXML saved = new brataVo.lorreTro.BackupXML();
			saved.ReadXml(Path.Combine(App.Folder, "BackupXML.xml"));
			Assert.Equal(main.Width.ToString(), saved.SETINGS.Rows.Cast<brataVo.lorreTro.BackupXML.SETINGSRow>().Single(r => r.SE_Name == "StartSizeX").SE_Value);
		});
	}

	[Fact]
	public void TheSplashClosesOnceAMessageShownWhileLoadingIsAnswered()
	{
		App.Run(delegate
		{
			frmSplash.ShowSplashScreen();
			App.AnswerMessage(DialogResult.OK);
			MessageBox.Show("The trial version has expired! Please purchase the licence");
		});
		bool open = true;
		// The open-forms check runs on the UI thread and is polled until no splash remains.
		RunTests.WaitFor(delegate { App.Run(delegate { open = Application.OpenForms.OfType<frmSplash>().Any(); }); return !open; });
	}

	[Fact]
	public void TrialRefusesToRunAfterThirtyDays()
	{
		string trial = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "brataVo", "trialstart");
		Registration.ulRegistration registration = new Registration.ulRegistration();
		Assert.True(registration.CanRun());
		string kept = File.ReadAllText(trial);
		try
		{
			// A start 31 days back in UTC ticks is one day past the thirty allowed; registering a
			// key then fails as well.
			File.WriteAllText(trial, DateTime.UtcNow.AddDays(-31).Ticks.ToString());
			Assert.False(registration.CanRun());
			Assert.False(registration.RegistrateProduct("AAAABBBBCCCCDDDDEEEE"));
		}
		finally
		{
			File.WriteAllText(trial, kept);
		}
	}
}
