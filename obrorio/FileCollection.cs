using System.Collections;

namespace obrorio
{
	/// <summary>
	/// The files of a Folder.
	/// </summary>
	public class FileCollection : CollectionBase
	{
		public int Add(File pFile)
		{
			return List.Add(pFile);
		}

		public File this[int i]
		{
			get { return (File)List[i]; }
		}
	}
}
