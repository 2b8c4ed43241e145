// Stand-in for the database servers' backup tools that the program starts: the SQL Server
// maintenance tool sqlmaint.exe and the Oracle export tool EXP.exe, chosen by the name it is
// started under. They write a dump where the program looks for it, print their output and exit 0,
// or 1 with a message when the database or user is empty.
using System;
using System.IO;
using System.Text.RegularExpressions;

static class StandIn
{
	static int Main(string[] args)
	{
		string name = Path.GetFileNameWithoutExtension(Environment.GetCommandLineArgs()[0]).ToLowerInvariant();
		switch (name)
		{
			case "sqlmaint": return SqlMaint(args);
			case "exp": return Export(args);
			default:
				Console.Error.WriteLine("unknown tool " + name);
				return 2;
		}
	}

	/// <summary>sqlmaint -D db -U user -P pass -BkUpDB "folder" -BkUpMedia DISK</summary>
	static int SqlMaint(string[] args)
	{
		string database = Option(args, "-D"), user = Option(args, "-U"), folder = Option(args, "-BkUpDB");
		if (database.Length == 0 || user.Length == 0)
		{
			Console.WriteLine("[Microsoft SQL-DMO] Login failed: a database and a user are needed.");
			return 1;
		}
		string dump = Path.Combine(folder, database + "_db_" + DateTime.Now.ToString("yyyyMMddHHmm") + ".bak");
		File.WriteAllText(dump, "Backup of database " + database + " made for " + user + " at " + DateTime.Now + Environment.NewLine);
		Console.WriteLine("Backup database " + database + " to disk " + dump);
		Console.WriteLine("The backup of database " + database + " completed successfully.");
		return 0;
	}

	static string Value(string[] args, string name)
	{
		foreach (string arg in args)
			if (arg.StartsWith(name)) return arg.Substring(name.Length).Trim('\'');
		return "";
	}

	static string Option(string[] args, string option)
	{
		int i = Array.IndexOf(args, option);
		return i >= 0 && i + 1 < args.Length && !args[i + 1].StartsWith("-") ? args[i + 1] : "";
	}

	/// <summary>EXP userid=user/pass@db file='dump' LOG='log', the dump relative to the working folder.</summary>
	static int Export(string[] args)
	{
		string userid = Value(args, "userid="), dump = Value(args, "file="), log = Value(args, "LOG=");
		Match login = Regex.Match(userid, @"^([^/]*)/[^@]*@(.*)$");
		string user = login.Groups[1].Value, database = login.Groups[2].Value;
		string output;
		int exitCode = 0;
		if (user.Length == 0 || database.Length == 0)
		{
			output = "EXP-00056: ORACLE error 1017 encountered: a database and a user are needed." + Environment.NewLine
				+ "Export terminated unsuccessfully";
			exitCode = 1;
		}
		else
		{
			File.WriteAllText(dump, "Export of schema " + user + " from " + database + " at " + DateTime.Now + Environment.NewLine);
			output = "Connected to: " + database + Environment.NewLine + ". exporting schema " + user + Environment.NewLine
				+ "Export terminated successfully without warnings.";
		}
		if (log.Length > 0) File.WriteAllText(log, output + Environment.NewLine);
		Console.Error.WriteLine(output);
		return exitCode;
	}
}
