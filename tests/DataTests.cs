/*
 * Checks data kept in BackupXML.xml under App.Folder: the per-table counters handed out by GetID
 * and the settings stored as name and value rows of SETINGS. It also checks that SymCryptography
 * decrypts only with the key it encrypted with. The first two tests write through the shared
 * App.Solution and read the file or rows back.
 */
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using brataVo.lorreTro;
using brataVo.lorreTro.lanraNor;
using Xunit;

public class DataTests
{
	[Fact]
	public void GetIDHandsOutTheNextCounterValueAndKeepsItInTheFile()
	{
		BackupSolution solution = App.Solution;
		App.Run(delegate
		{
			int first = solution.GetID("US_FILE_TYPE");
			// Each call hands out the next value for the table, and a table with no USER row gives
			// -1.
			Assert.Equal(first + 1, solution.GetID("US_FILE_TYPE"));
			Assert.Equal(-1, solution.GetID("US_NO_SUCH_TABLE"));

			BackupXML saved = new BackupXML();
			saved.ReadXml(Path.Combine(App.Folder, "BackupXML.xml"));
			// After two calls the file holds first + 2. For example, calls returning 5 and 6 leave
			// 7 stored, so the stored counter is the next value to hand out.
			Assert.Equal(first + 2, saved.USER.Rows.Cast<BackupXML.USERRow>().Single(r => r.US_TABLE == "US_FILE_TYPE").US_CURR_ID);
		});
	}

	[Fact]
	public void SettingsAreKeptInTheSetingsRowsAndReadBack()
	{
		BackupSolution solution = App.Solution;
		App.Run(delegate
		{
			solution.Settings.FileDetails = false;
			solution.Settings.WindowState = FormWindowState.Maximized;
			solution.Settings.UpdateValues();
			var rows = solution.dsBackup.SETINGS.Rows.Cast<BackupXML.SETINGSRow>().ToDictionary(r => r.SE_Name, r => r.SE_Value);
			// A false FileDetails is stored as the text "N", and the window state as its enum
			// name.
			Assert.Equal("N", rows["FileDetails"]);
			Assert.Equal("Maximized", rows["WindowState"]);

			Settings reloaded = new Settings(solution);
			Assert.False(reloaded.FileDetails);
			Assert.Equal(FormWindowState.Maximized, reloaded.WindowState);
			// Both settings are put back so later tests on the shared solution start from file
			// details shown and a normal window.
			solution.Settings.FileDetails = true;
			solution.Settings.WindowState = FormWindowState.Normal;
			solution.Settings.UpdateValues();
		});
	}

	[Fact]
	public void PasswordsRoundTripThroughSymCryptographyOnlyWithTheirKey()
	{
		Jalsatia.SymCryptography crypt = new Jalsatia.SymCryptography();
		crypt.Key = "ENCRYPTION_KEY_PLACEHOLDER";
		string cipher = crypt.Encrypt("secret password");
		Assert.NotEqual("secret password", cipher);
		Assert.Equal("secret password", crypt.Decrypt(cipher));

		Jalsatia.SymCryptography other = new Jalsatia.SymCryptography();
		other.Key = "another key";
		string result = null;
		// With the wrong key, Decrypt may throw CryptographicException or return other text;
		// either outcome leaves result unequal to the plaintext.
		try { result = other.Decrypt(cipher); } catch (CryptographicException) { }
		Assert.NotEqual("secret password", result);
	}
}
