using System.Collections;
using System.IO;
using obrorio;
using Record = obrorio.Record;
using File = System.IO.File;
using Xunit;

public class ObrorioTests : TestFolder
{
	private int m_iStatus = -1;

	private Folder BurnSourceTree(Record record)
	{
		Write("src/20240101120000/bk/a.txt", "first file");
		Write("src/20240101120000/bk/sub/b.txt", "second file");
		record.UpdateProgressBar = delegate { };
		record.BurnComplete = delegate (int status) { m_iStatus = status; };
		record.Init();
		Folder root = new Folder();
		root.AddSubFolderRecursively(Path.Combine(Root, "src", "20240101120000"), "20240101120000");
		root.ParentDestination = Path.Combine(Root, "drive");
		record.Burn(root, "TEST");
		return root;
	}

	[Fact]
	public void RecordsAFolderTreeOnTheDisc()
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
		Assert.Null(root.VerifyDataSingleThread());
		File.WriteAllText(Path.Combine(Root, "drive", "20240101120000", "bk", "sub", "b.txt"), "changed file");
		ArrayList bad = root.VerifyDataSingleThread();
		Assert.Single(bad);
		Assert.Equal("b.txt", ((obrorio.File)bad[0]).Name);
	}
}
