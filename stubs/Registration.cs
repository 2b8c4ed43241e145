// Stand-in for the maker's licensing component, whose key check cannot be had. It keeps the trial
// in force and never registers: the program runs for 30 days from its first start, kept in the
// file brataVo/trialstart under the user's application-data folder, written on that start.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Registration
{
	public class ulRegistration
	{
		private const int TrialDays = 30;

		private static string TrialFile
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "brataVo", "trialstart"); }
		}

		private static DateTime FirstStart()
		{
			if (!File.Exists(TrialFile))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(TrialFile));
				File.WriteAllText(TrialFile, DateTime.UtcNow.Ticks.ToString());
			}
			return new DateTime(long.Parse(File.ReadAllText(TrialFile).Trim()), DateTimeKind.Utc);
		}

		public bool CanRun()
		{
			return (DateTime.UtcNow - FirstStart()).TotalDays < TrialDays;
		}

		public bool IsTrialVersion()
		{
			return true;
		}

		public bool RegistrateProduct(string key)
		{
			return false;
		}

		/// <summary>A code computed from this machine's name and id.</summary>
		public string GenerateRequestCode()
		{
			string sMachine = Environment.MachineName + Environment.UserName;
			if (File.Exists("/etc/machine-id")) sMachine += File.ReadAllText("/etc/machine-id").Trim();
			byte[] bHash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(sMachine));
			string sHex = BitConverter.ToString(bHash, 0, 8).Replace("-", "");
			return sHex.Substring(0, 4) + "-" + sHex.Substring(4, 4) + "-" + sHex.Substring(8, 4) + "-" + sHex.Substring(12, 4);
		}
	}

	/// <summary>The same component under the name Settings uses.</summary>
	public class zenroLio : ulRegistration
	{
	}
}
