/*
 * Loads file types and their extensions and icons from the solution's dataset into a list sorted
 * by ID, and shows them on the file types form. The constructor binds form handlers for creating,
 * deleting and saving types, including the creation handler on the file backup form, and then
 * loads the data. New types go through the editor before being added, deletes remove the entry
 * before clearing its values, and saving writes the whole dataset to XML.
 */
using System.IO;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using brataVo.lorreTro.syraDex;
using brataVo.talmeRen.lanraNor;
using brataVo.talmeRen.syraDex;

namespace brataVo.lorreTro.lanraNor
{
	/// <summary>
	/// Summary description for FileTypeCollection.
	/// </summary>
	/// 
	public class FileTypeCollection
	{
		private BackupSolution		m_bsBackup    = null;
		/// <summary>
		/// The key is the file type ID, so enumeration and SetValues go in ascending ID order.
		/// </summary>
		private SortedList          m_slFileTypes = new SortedList();

		public brataVo.talmeRen.lanraNor.frmFileTypes m_fForm = brataVo.talmeRen.lanraNor.frmFileTypes.Singleton;

		public FileTypeCollection(BackupSolution pbsBackup)
		{
			m_bsBackup = pbsBackup;

			// Handlers are bound only where none exist. The file backup form gets the same
			// NewFileType handler so it can create types from there.
			if (m_fForm.NewFileType == null)
				m_fForm.NewFileType = new delFileType(NewFileType);
			if (m_fForm.DeleteFileType == null)
				m_fForm.DeleteFileType = new delDeleteFileType(DeleteFileType);
			if (m_fForm.UpdateFileType == null)
				m_fForm.UpdateFileType = new delUpdateFileType(UpdateFileType);
			if (frmFileBackup.Singleton.NewFileType == null)
				frmFileBackup.Singleton.NewFileType = new delFileType(NewFileType);
			LoadFileTypes();
		}

		/// <summary>
		/// The argument is used as an ID key, not a position. A missing ID returns null, and the
		/// setter adds or replaces the entry for that key.
		/// </summary>
		public FileType this[int piIndex]   
		{
			get{ return (FileType)m_slFileTypes[piIndex]; }
			set{ m_slFileTypes[piIndex] = value; }
		}

		public int Count
		{
			get{ return m_slFileTypes.Count; }
		}

		/// <summary>
		/// SortedList.Add throws ArgumentException if the ID is already present. Null or Deleted
		/// types are skipped.
		/// </summary>
		public void Add(FileType pftFileType)
		{
			if (pftFileType != null)
				if (!pftFileType.Deleted)
					m_slFileTypes.Add(pftFileType.ID, pftFileType);
		}

		public void Remove(FileType pftFileType)
		{
			m_slFileTypes.Remove(pftFileType.ID);
		}

		public void SetValues()
		{
		    m_fForm.ClearFileTypes();
		    foreach(FileType pFileType in m_slFileTypes.Values)	
				m_fForm.AddFileType(pFileType);
		}


		public FileType NewFileType()
		{
			FileType pNewFileType = new FileType(m_bsBackup);
			AddNewFileType(pNewFileType);
			return pNewFileType;
		}

		private void AddNewFileType(FileType pftFileType)
		{
			pftFileType.ShowEditor();
			Add(pftFileType);
		}

		public void DeleteFileType(FileType pFileType)
		{
			Remove(pFileType);
			pFileType.DeleteValues();
		}

		public void UpdateFileType()
		{
			m_bsBackup.dsBackup.WriteXml(m_bsBackup.m_sBackupXML);
		}

		public void LoadFileTypes()
		{
			foreach(BackupXML.FILE_TYPERow row in m_bsBackup.dsBackup.FILE_TYPE.Rows)
			{
				int iID = row.FT_ID;
				string sName = row.FT_Name;
				string sIconName = "";
				if (!row.IsFT_IconNameNull())
					sIconName = row.FT_IconName;
				Image finIcon = null;
				// The icon bytes are decoded into an Image. The MemoryStream is not closed here,
				// because the image reads from it.
				if (!row.IsFT_IconBinaryDataNull())
				{
					byte[] bibyNewIcon = null;
					bibyNewIcon = row.FT_IconBinaryData;
					MemoryStream memStream = new MemoryStream(bibyNewIcon);
					finIcon = Image.FromStream(memStream);
				}
				FileType ftTemp = new FileType(iID , sName, sIconName, GetExtensions(iID), finIcon, m_bsBackup);
				// Entries are added straight to the list, without the Deleted check, and a
				// repeated FT_ID throws.
				m_slFileTypes.Add(ftTemp.ID, ftTemp);
				ftTemp.RefreshListView();
			}
			if (!m_bsBackup.IsScheduled)
				SetValues();
		}

		/// <summary>
		/// Scans every EXTENSIONS row for each type. It returns null rather than an empty list when
		/// the type has no extensions.
		/// </summary>
		private ArrayList GetExtensions(int piID)
		{
			ArrayList alExtensions = new ArrayList();

			foreach(BackupXML.EXTENSIONSRow row in m_bsBackup.dsBackup.EXTENSIONS.Rows)
				if (row.EX_FT_ID == piID)
					alExtensions.Add(row.EX_Extension);

			if (alExtensions.Count == 0)
				return null;
			else
				return alExtensions;
		}

		/// <summary>
		/// Each entry is a DictionaryEntry whose key is the ID and whose value is the FileType.
		/// </summary>
		public IDictionaryEnumerator GetEnumerator()
		{
			return m_slFileTypes.GetEnumerator();
		}

		public delegate FileType delFileType();
		public delegate void delDeleteFileType(FileType fileType);
		public delegate void delUpdateFileType();

	}
}
