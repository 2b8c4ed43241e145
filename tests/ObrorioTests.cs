/*
 * Burns a folder tree with obrorio's Record into a drive folder under the test root, then checks
 * the written files and verification. BurnSourceTree writes three source files, hooks BurnComplete
 * to store the status in m_iStatus, and calls Init before building the Folder tree and Burn.
 */
using System.Collections;
using System.IO;
using System.Linq;
using obrorio;
using Record = obrorio.Record;
using File = System.IO.File;
using Xunit;

public class ObrorioTests : TestFolder
{
	/// <summary>
	/// It holds -1 until BurnComplete reports a status.
	/// </summary>
	private int m_iStatus = -1;

	private Folder BurnSourceTree(Record record)
	{
		Write("src/20240101120000/bk/a.txt", "first file");
		Write("src/20240101120000/bk/sub/b.txt", "second file");
		// A one-byte binary file, so verification covers bytes as well as text.
		File.WriteAllBytes(Path.Combine(Root, "src", "20240101120000", "bk", "c.bin"), new byte[] { 0x80 });
		record.BurnComplete = delegate (int status) { m_iStatus = status; };
		record.Init();
		Folder root = new Folder();
		root.AddSubFolderRecursively(Path.Combine(Root, "src", "20240101120000"), "20240101120000");
		// ParentDestination makes the burn write under drive, where the asserts read the files
		// back.
		root.ParentDestination = Path.Combine(Root, "drive");
		record.Burn(root, "TEST");
		return root;
	}

	[Fact]
	public void RecordsAFolderTreeOnTheDiscAndReportsCompletionWithoutAProgressHandler()
	{
		Record record = new Record();
		BurnSourceTree(record);
		Assert.Equal(0, m_iStatus);
		Assert.Equal("first file", File.ReadAllText(Path.Combine(Root, "drive", "20240101120000", "bk", "a.txt")));
		Assert.Equal("second file", File.ReadAllText(Path.Combine(Root, "drive", "20240101120000", "bk", "sub", "b.txt")));
		Assert.True(record.Recorders[0].FreeSpace > 0);
	}

	[Fact]
	public void VerifyReportsAFileThatDiffersOnTheDisc()
	{
		Folder root = BurnSourceTree(new Record());
		// Null means no file differs right after the burn.
		Assert.Null(root.VerifyDataSingleThread());
		File.WriteAllText(Path.Combine(Root, "drive", "20240101120000", "bk", "sub", "b.txt"), "changed file");
		File.WriteAllBytes(Path.Combine(Root, "drive", "20240101120000", "bk", "c.bin"), new byte[] { 0x81 });
		ArrayList bad = root.VerifyDataSingleThread();
		// The changed text file and the changed binary file are both reported, sorted here by
		// name.
		Assert.Equal(new[] { "b.txt", "c.bin" }, bad.Cast<obrorio.File>().Select(f => f.Name).OrderBy(n => n));
	}
}
