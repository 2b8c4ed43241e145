using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs in a new temporary folder, which is also the current directory (the program
/// keeps BackupXML.xml and CDInfo there); the recorder stand-in's drive is a folder inside it.
/// </summary>
public abstract class TestFolder : IDisposable
{
	protected readonly string Root = Path.Combine(Path.GetTempPath(), "bvtest" + Guid.NewGuid().ToString("N"));
	private readonly string m_sPrevious = Environment.CurrentDirectory;

	protected TestFolder()
	{
		Directory.CreateDirectory(Root);
		Environment.CurrentDirectory = Root;
		Environment.SetEnvironmentVariable("XPBURN_DRIVES", Path.Combine(Root, "drive"));
	}

	protected string Write(string relativePath, string text)
	{
		string sPath = Path.Combine(Root, relativePath);
		Directory.CreateDirectory(Path.GetDirectoryName(sPath));
		File.WriteAllText(sPath, text);
		return sPath;
	}

	public virtual void Dispose()
	{
		Environment.CurrentDirectory = m_sPrevious;
		try { Directory.Delete(Root, true); } catch (IOException) { }
	}
}
