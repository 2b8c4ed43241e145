using System.Collections;

namespace obrorio
{
	/// <summary>
	/// The subfolders of a Folder.
	/// </summary>
	public class FolderCollection : CollectionBase
	{
		public int Add(Folder pFolder)
		{
			return List.Add(pFolder);
		}

		public Folder this[int i]
		{
			get { return (Folder)List[i]; }
		}
	}
}
