using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Windows.Forms;

namespace brataVo.lorreTro.syraDex
{
    /// <summary>
    /// The FileZipBackup class implements zipping of a selection of folders and subfolders.
    /// It's allowed to select as  criterion the file archive only so only the files that
    /// have changed since last backup are added.
    /// </summary>
    public class FileZipBackup
    {
        #region Datamembers        
        //Zipping engine used to create the archive
        private Zip m_zip;
        
		/// <summary>
		/// This is the denominator for progress; it has the same single-measurement limits as the
		/// copy backup.
		/// </summary>
		private long m_lFilesSize=0; //the size in bytes of the source (to be archived)

		#endregion

		#region Events to update UI based on operation progress
        public delegate void UpdateProgressEventHandler(double pdProgress);
        public UpdateProgressEventHandler UpdateProgress = null;
        
        public delegate void ByteTransferEventHandler(long plBytesSource, long plBytesDest);
        public ByteTransferEventHandler ByteTransfer = null;
        
        public delegate void FileTransferEventHandler(int piFilesSource, int piFilesDest);
        public FileTransferEventHandler FileTransfer = null;

        public delegate void ShowFileNameEventHandler(string psFileName);
        public ShowFileNameEventHandler ShowFileName = null;
        
        #endregion

        #region Progress datamembers
        private double m_dProgress = 0;
        /// <summary>
        /// Fraction reached when the current file finishes; UpdateFileProgress interpolates between
        /// m_dProgress and this value.
        /// </summary>
        private double m_dNextProgress = 0;
		
        //This is used by the FileDAO to update the db last update information
		public ArrayList m_alZippedFiles = new ArrayList(); 
		// The source files already zipped, so a file matching two patterns is added once.
		private HashSet<string> m_hsZipped = new HashSet<string>();
		
		#endregion


        #region Properties
        private bool m_bIncludeSubfolder=true;

        public bool IncludeSubfoder
        {
            get { return m_bIncludeSubfolder; }
            set { m_bIncludeSubfolder = value; }
        }
        #endregion

		#region Methods
        /// <summary>
        /// Maps the zip engine's per-file fraction into the overall range. Example: current 0.2,
        /// next 0.5, per-file 0.5 gives 0.35.
        /// </summary>
        private void UpdateFileProgress(double pdProgress)
        {
            if (UpdateProgress != null)
                UpdateProgress(m_dProgress + (m_dNextProgress - m_dProgress) * pdProgress);
        }

		private void AddFolderRecurse(string sFolderName, string sFileFilter, bool bArchiveFilesOnly, 
			string sAbsoluteRootFolderName, string psZipFullName)
        {
			DirectoryInfo dirInfo = new DirectoryInfo(sFolderName);
			
			// The folder entry is added before the existence check, so the zip engine receives it
			// even for a folder that does not exist.
			m_zip.AddFolderRelative(sFolderName, sAbsoluteRootFolderName);
            
			if (dirInfo.Exists)
			{
				FileInfo[] fileInfList = dirInfo.GetFiles(sFileFilter);
            
				for (int i = 0; i < fileInfList.Length; i++)
				{
					if ((!bArchiveFilesOnly || IsArchive(fileInfList[i].FullName)) && m_hsZipped.Add(fileInfList[i].FullName))
					{
						// The next value is set before AddFileRelative so that progress callbacks
						// during the add interpolate toward it. If m_lFilesSize is 0, every file is
						// empty and adds nothing.
						m_dNextProgress = m_dProgress + (m_lFilesSize > 0 ? ((double)fileInfList[i].Length) / ((double)m_lFilesSize) : 0);

						if (ShowFileName != null)
							ShowFileName(fileInfList[i].FullName);
				
						m_zip.AddFileRelative(fileInfList[i].FullName, sAbsoluteRootFolderName);
						
						// Zipped file entry added
						m_alZippedFiles.Add(new string[]{fileInfList[i].FullName, psZipFullName});
						
						m_dProgress = m_dNextProgress;
						if (m_dProgress > 1)
							m_dProgress = 1;
						if (UpdateProgress != null)
							UpdateProgress(m_dProgress);
					}
					// With archive-only mode, the archive flag is cleared on every file matching
					// the pattern, including those skipped above. The flag is cleared after the
					// add, so a failed add leaves it set.
					if (bArchiveFilesOnly)
						SetArchiveFlag(fileInfList[i].FullName, false);
				}
            
				// Recursion follows IncludeSubfoder, but GetFolderRecurseSize always recurses, so
				// the total can exceed what is zipped.
				if (IncludeSubfoder)
				{
					DirectoryInfo[] dirInflist = dirInfo.GetDirectories();
                
					foreach(DirectoryInfo di in dirInflist)
						AddFolderRecurse(di.FullName, sFileFilter, bArchiveFilesOnly, sAbsoluteRootFolderName, psZipFullName);
				}
			}
        }

		/// <summary>
		/// Ignores the file pattern and the subfolder flag; sAbsoluteRootFolderName is unused.
		/// </summary>
		private long GetFolderRecurseSize(string sFolderName, bool bArchiveFilesOnly, string sAbsoluteRootFolderName)
        {
			long lFolderSize=0;
			
			DirectoryInfo dirInfo = new DirectoryInfo(sFolderName);

			if (dirInfo.Exists)
			{
				FileInfo[] fileInfList = dirInfo.GetFiles();
            
				for (int i = 0; i < fileInfList.Length; i++)
				{
					if (!bArchiveFilesOnly || IsArchive(fileInfList[i].FullName))
						lFolderSize += (long)fileInfList[i].Length;
				}
            
				DirectoryInfo[] dirInflist = dirInfo.GetDirectories();
                
				foreach(DirectoryInfo di in dirInflist)
					lFolderSize += GetFolderRecurseSize(di.FullName, bArchiveFilesOnly, sAbsoluteRootFolderName);
			}
			return lFolderSize;
        }

        private bool IsArchive(string sFileFullPath)
        {
            return ((ArchiveAttribute.ArchiveFile.GetAttributes(sFileFullPath) & FileAttributes.Archive) == FileAttributes.Archive);
        }

        private void SetArchiveFlag(string pFileFullPath, bool bArchive)
        {
            if (bArchive)
				ArchiveAttribute.ArchiveFile.SetAttributes(pFileFullPath, ArchiveAttribute.ArchiveFile.GetAttributes(pFileFullPath) | FileAttributes.Archive);
			else
				ArchiveAttribute.ArchiveFile.SetAttributes(pFileFullPath, ArchiveAttribute.ArchiveFile.GetAttributes(pFileFullPath) & ~FileAttributes.Archive);
		}
		#endregion

		#region Constructor
        public FileZipBackup()
        {
            //Nothing to do here
        }
		#endregion

		#region Public methods
		/// <summary>
		/// Perfoms the actual zip archive operation
		/// </summary>
		/// <param name="sDestinationFolderFullName">The destination folder of the zip archive</param>
		/// <param name="sZipFileName">The name of the zip archive</param>
		/// <param name="sRootFolderPath">The source folder to be backuped</param>
		/// <param name="sFileFilter">specific fitler</param>
		/// <param name="bArchiveFilesOnly">flag used to determine whether to check or not the file archive flag for backup</param>
		public void Execute(string sDestinationFolderFullName, 
			                string sZipFileName, 
			                string sRootFolderPath, 
			                string[] sFileFilter,
							bool bArchiveFilesOnly)
        {
            // Plain concatenation, so the destination folder must already end with a separator.
            // Example: "D:\\bk\\" + "a.zip".
            string sZipFullName = sDestinationFolderFullName + sZipFileName;
			
			//Phase 0 - Show the progress bar at 0
			if (UpdateProgress != null)
                UpdateProgress(0);
			
			//Phase 1 - Preparatives
			m_zip = new Zip();
            // This handler is always attached, and it forwards only when UpdateProgress is set.
            m_zip.UpdateProgress += new Zip.UpdateProgressEventHandler(UpdateFileProgress);
            if (ByteTransfer != null)
                m_zip.ByteTransfer += new Zip.ByteTransferEventHandler(ByteTransfer);
            if (FileTransfer != null)
                m_zip.FileTransfer += new Zip.FileTransferEventHandler(FileTransfer);
			m_zip.CreateZipFile(sDestinationFolderFullName, sZipFileName);
			try
			{
				// The size must be measured before any file is added, because adding files in
				// archive-only mode clears the archive flags that the measurement reads.
				m_lFilesSize = GetFolderRecurseSize(sRootFolderPath, bArchiveFilesOnly, sRootFolderPath);
				m_dProgress = 0;

				//Phase 2 - Add the actual source files to the archive
				if (sFileFilter == null)
					AddFolderRecurse(sRootFolderPath, "*.*", bArchiveFilesOnly, sRootFolderPath, sZipFullName);
				else
				{
					// Each pattern makes a full pass; a file matching two patterns is added by the
					// first pass only.
					for (int i = 0; i < sFileFilter.Length; i++)
						AddFolderRecurse(sRootFolderPath, sFileFilter[i], bArchiveFilesOnly, sRootFolderPath, sZipFullName);
				}
			}
			finally
			{
				//Final phase - Finalization (clearing), also after a failed add, so the zip file
				// is closed
				m_zip.Finish();
			}
			if (UpdateProgress != null)
                UpdateProgress(1);
        }
		#endregion
    }
}
