/*
 * Checks the settings page, the registration page and the processes the program starts. The first
 * two tests run on the UI thread through App, answering queued message boxes and reading the saved
 * BackupXML.xml. The last test puts a local folder first on PATH so that the programs launched are
 * found there, then reads what each one logged.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using brataVo.lorreTro;
using brataVo.talmeRen;
using brataVo.talmeRen.lanraNor;
using Xunit;

public class SettingsTests
{
	private static readonly string StandIns = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "stubs");

	/// <summary>
	/// Returns the log text recorded under a program's name, or empty when there is no log yet, so
	/// WaitFor can keep polling.
	/// </summary>
	private static string Recorded(string name)
	{
		string log = Path.Combine(StandIns, name + ".log");
		return File.Exists(log) ? File.ReadAllText(log) : "";
	}

	[Fact]
	public void ASettingChangedOnThePageIsKeptInTheFileWhenThePageIsLeft()
	{
		BackupSolution solution = App.Solution;
		App.Run(delegate
		{
			App.Open(frmSettings.Singleton);
			frmSettings.Singleton.ShowInfoMessageBoxes = false;
			frmSettings.Singleton.SMTP = "127.0.0.1";
			App.AnswerMessage(DialogResult.OK);
			App.Call(frmSettings.Singleton, "button1_Click", null, EventArgs.Empty);
			Assert.Equal("An error has occurred while testing mail account, please fill all fields appropriately.", App.Messages.Single());
			// Leaving the settings page for the welcome page stores its values; the failed mail
			// test before it leaves the change in place.
			App.Open(frmWelcome.Singleton);

			BackupXML saved = new BackupXML();
			saved.ReadXml(Path.Combine(App.Folder, "BackupXML.xml"));
			// The switched-off flag is stored as the text N under its setting name, and reopening
			// the page shows the kept value.
			Assert.Equal("N", saved.SETINGS.Rows.Cast<BackupXML.SETINGSRow>().Single(r => r.SE_Name == "ShowInfoMessageBoxes").SE_Value);
			Assert.False(solution.Settings.ShowInfoMessageBoxes);
			App.Open(frmSettings.Singleton);
			Assert.False(frmSettings.Singleton.ShowInfoMessageBoxes);
		});
	}

	[Fact]
	public void RegistrationShowsTheRequestCodeAndRefusesAnyKey()
	{
		frmBackupManage main = App.Main;
		App.Run(delegate
		{
			App.Open(frmSettings.Singleton);
			frmSettings.Singleton.OpenRegistrationPage();
			// The code is generated again here and must equal the one shown, so generation gives
			// the same result on repeated calls.
			Assert.Equal(new Registration.ulRegistration().GenerateRequestCode(), ((TextBox)App.Field(frmSettings.Singleton, "tbRequestCode")).Text);
			foreach (string box in new[] { "tbReg1", "tbReg2", "tbReg3", "tbReg4", "tbReg5" }) App.Set(frmSettings.Singleton, box, "ABCD");
			App.AnswerMessage(DialogResult.OK);
			App.Call(frmSettings.Singleton, "bRegistrate_Click", null, EventArgs.Empty);
			Assert.Equal("Error in Registration.", App.Messages.Single());
			Assert.Equal("brataVos Manager (TRIAL Version)", main.Text);
		});
	}

	[Fact]
	public void LinksStartTheBrowserAndTheUninstallArgumentStartsWindowsInstaller()
	{
		string path = Environment.GetEnvironmentVariable("PATH");
		Environment.SetEnvironmentVariable("PATH", StandIns + Path.PathSeparator + path);
		try
		{
			App.Run(delegate { App.Call(frmWelcome.Singleton, "linkJalsatia_LinkClicked", null, null); });
			RunTests.WaitFor(() => Recorded("iexplore").Contains("www.jalsatia.example"));

			string code = Guid.NewGuid().ToString("B");
			// A braced GUID is accepted as the uninstall argument and reaches msiexec after /x;
			// the other value must not reach msiexec at all.
			foreach (string argument in new[] { "/u=not-a-code", "/u=" + code })
				Process.Start(new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "brataVo.exe") + " " + argument) { UseShellExecute = false }).WaitForExit();
			RunTests.WaitFor(() => Recorded("msiexec").Contains("/x " + code));
			Assert.DoesNotContain("not-a-code", Recorded("msiexec"));
		}
		finally
		{
			Environment.SetEnvironmentVariable("PATH", path);
		}
	}
}
