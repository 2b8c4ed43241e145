using System;
using System.IO;

using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;


namespace brataVo.lorreTro.syraDex
{
	/// <summary>
	/// Summary description for Compress.
	/// </summary>
	public class Zip
	{
		/// <summary>
		/// Only valid after CreateZipFile; AddFile, AddFolderRelative and Finish all use this
		/// stream without a null check.
		/// </summary>
		private ZipOutputStream m_zosZIP;

		public delegate void UpdateProgressEventHandler(double pdProgress);
		public delegate void ByteTransferEventHandler(long plBytesSource, long plBytesDest);
		public delegate void FileTransferEventHandler(int piFilesSource, int piFilesDest);

		public Zip.UpdateProgressEventHandler UpdateProgress = null;
		public Zip.ByteTransferEventHandler ByteTransfer = null;
		public Zip.FileTransferEventHandler FileTransfer = null;

		public Zip()
		{
		}

		/// <summary>
		/// Finish writes the zip central directory before Close; the archive is not a readable zip
		/// until this runs.
		/// </summary>
		public void Finish()
		{
			m_zosZIP.Finish();
			m_zosZIP.Close();

			if (this.FileTransfer != null)
				this.FileTransfer(0, 1);
		}

		public void CreateZipFile(string sDestinationFolderFullName,
			string sZipFileName)
		{
			DirectoryInfo objFolder = new DirectoryInfo(sDestinationFolderFullName);
			
			if (!objFolder.Exists)
				objFolder.Create();
			// Plain concatenation: the folder name must already end in a separator, or the zip
			// lands beside the folder with the two names joined.
			m_zosZIP = new ZipOutputStream(File.Create(sDestinationFolderFullName + sZipFileName));
			// Level 9 is the highest SharpZipLib compression, trading speed for size.
			m_zosZIP.SetLevel(9);
		}

		
		/// <summary>
		/// Adds the specified Folder to the Zip, given its path.
		/// Used for adding relative path instead of absolute folders.
		/// </summary>
		/// <param name="sFolderName"></param>
		/// <param name="sAbsoluteFolderRootName"></param>
		public void AddFolderRelative(string sFolderName,
			string sAbsoluteFolderRootName)
		{
			string sRelativeName = GetRelativeName(sFolderName, sAbsoluteFolderRootName);
			// The root folder itself maps to an empty name and gets no entry; the trailing "/"
			// marks a directory entry.
			if (sRelativeName.Length > 0)
			{
				ZipEntry zeEntry = new ZipEntry(sRelativeName + "/");
				m_zosZIP.PutNextEntry(zeEntry);
			}
		}

		private string GetRelativeName(string sName, string sAbsoluteFolderRootName)
		{
			// If the root is not found, IndexOf gives -1 and the cut starts at root length minus
			// one, so the entry name is wrong rather than an error.
			int iIndex = sName.IndexOf(sAbsoluteFolderRootName);
			int iAbsoluteFolderRootNameLength = sAbsoluteFolderRootName.Length;
			string sInternalName;
			
			// we build internal name starting after the backup folder name
			sInternalName = sName.Substring(iIndex + iAbsoluteFolderRootNameLength);
			// Zip requires a clean name for the internal files, meaning
			// cannot start with a '\', but only with a '/'.
			sInternalName = ZipEntry.CleanName(sInternalName);
			return sInternalName; 
		}

		public void AddFileRelative(string sFileFullPath,
			string sAbsoluteFolderRootName)
		{
			string sRelativeFileName = GetRelativeName(sFileFullPath, sAbsoluteFolderRootName);
			AddFile(sFileFullPath, sRelativeFileName);
		}

		public void AddFile(string sFileFullPath,
			string sZipFileName)
		{
			if (this.UpdateProgress != null)
				this.UpdateProgress(0);

			FileStream fs = File.OpenRead(sFileFullPath);

			try
			{
				// The file is read one chunk at a time, so memory use does not grow with its size.
				long lLength = fs.Length;
				const int PACK = 100000;
				byte[] by = new byte[PACK];
				ZipEntry zeEntry = new ZipEntry(sZipFileName);
				m_zosZIP.PutNextEntry(zeEntry);

				for (long i = 0; i < lLength; i += PACK)
				{
					int iBytesToRead = PACK;
					if (i + iBytesToRead > lLength)
						iBytesToRead = (int)(lLength - i);

					// The return value of Read is ignored; each chunk assumes the full requested
					// count was read.
					fs.Read(by, 0, iBytesToRead);				
					long lLenghtBeforeWrite = m_zosZIP.Length;
					m_zosZIP.Write(by, 0, iBytesToRead);
					// The difference in output length is the compressed bytes for this chunk,
					// possibly zero while the deflater buffers.
					long liBytesWritted = m_zosZIP.Length - lLenghtBeforeWrite;

					if (this.ByteTransfer != null)
						this.ByteTransfer(iBytesToRead, liBytesWritted);

					if (this.UpdateProgress != null)
						this.UpdateProgress((double)(i + iBytesToRead)/(double)lLength);
				}
			}
			finally
			{
				fs.Close();
			}
			if (this.FileTransfer != null)
				this.FileTransfer(1, 0);

			if (this.UpdateProgress != null)
				this.UpdateProgress(1);
		}
	}
}
