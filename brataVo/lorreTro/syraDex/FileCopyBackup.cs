using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace brataVo.lorreTro.syraDex
{
    /// <summary>
    /// This class allows to copy against the source folder to the target folder
    /// directories with restriction on the extension types copied to the target.
    /// </summary>
    public class FileCopyBackup
    {
        #region Events on copy progress
        
		/// <summary>
		/// Progress values run from 0 to 1, a fraction of the total bytes rather than a percentage.
		/// </summary>
		public delegate void UpdateProgressEventHandler(double pdProgress);
        public UpdateProgressEventHandler UpdateProgress = null;
        /// <summary>
        /// Raised once for each copied file, with the file's length passed as both source and
        /// destination bytes.
        /// </summary>
        public delegate void ByteTransferEventHandler(long plBytesSource, long plBytesDest);
        public ByteTransferEventHandler ByteTransfer = null;
        /// <summary>
        /// Raised with (1, 1) once for each copied file.
        /// </summary>
        public delegate void FileTransferEventHandler(int piFilesSource, int piFilesDest);
        public FileTransferEventHandler FileTransfer = null;
        public delegate void ShowFileNameEventHandler(string psFileName);
        public ShowFileNameEventHandler ShowFileName = null;
		
		#endregion
        
		#region Data members
		
        private string m_sSource;

        /// <summary>
        /// Total bytes under the source folder, measured once in the constructor without any file
        /// pattern, so it is the denominator for every progress step.
        /// </summary>
        private long m_lSizeOfAllFiles = 0;
        private double m_dProgress = 0;
        
		//This is used by FileDAO
		public ArrayList m_alCopiedBackups = new ArrayList();
        // The source files already copied, so a file matching two patterns is copied once.
        private HashSet<string> m_hsCopied = new HashSet<string>();
        /// <summary>
        /// Declared but never invoked in this class; copied files are recorded in m_alCopiedBackups
        /// instead.
        /// </summary>
        public delegate ArrayList AddCopiedFileToList(string psFileName);
        public AddCopiedFileToList AddCopiedFile = null;

        private bool m_bIncludeSubfolder = true;

        #endregion

		#region Properties
		
        public bool IncludeSubfoder
        {
            get { return m_bIncludeSubfolder; }
            set { m_bIncludeSubfolder = value; }
        }
		
		#endregion

		#region Methods
		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="sFolderForCopy">folder to be copied</param>
		/// <param name="pbIncludeSubfolders">flag to indicate whether the 
		/// operation should be perfomed recurse sub directories</param>
        public FileCopyBackup(string sFolderForCopy, bool pbIncludeSubfolders)
        {
            // This must be set before GetSizeOfAllFiles runs, because the size walk uses it to
            // decide whether to recurse.
            IncludeSubfoder = pbIncludeSubfolders;
            DirectoryInfo dirXml = new DirectoryInfo(sFolderForCopy);
            // The size is fixed at construction, so files added or grown before Copy is called are
            // not reflected in the progress.
            m_lSizeOfAllFiles = GetSizeOfAllFiles(dirXml);
            m_sSource = sFolderForCopy;
        }
		/// <summary>
		/// Get the total amount of bytes that have to be copied.
		/// </summary>
		/// <param name="d">the folder to be searched for the files that have to be copied</param>
		/// <returns>the number of bytes that have to be processed</returns>
        private long GetSizeOfAllFiles(DirectoryInfo d)
        {
            long lSize = 0;
            FileInfo[] fileInfo = d.GetFiles();
            foreach (FileInfo fileInfo1 in fileInfo)
                lSize += fileInfo1.Length;

            // The size walk ignores the folder and file patterns, so the total can exceed the
            // bytes actually copied, and progress may end below 1 until the final
            // UpdateProgress(1).
            if (IncludeSubfoder)
            {
                DirectoryInfo[] directoryInfo2 = d.GetDirectories();
                foreach (DirectoryInfo directoryInfo1 in directoryInfo2)
                    lSize += GetSizeOfAllFiles(directoryInfo1);
            }

            return lSize;
        }

		/// <summary>
		/// Perform the copy of all subdirectories and the corrsponding files.
		/// </summary>
		/// <param name="DestinationPath">the destination path of the copy</param>
		/// <param name="psFileFilter">the filter to be used to filter the files that
		/// have to be copied. Can be used to filter out by extension.</param>
		/// <param name="psFolderFilter">the filter to be used to filter the directories that
		/// have to be copied. Can be used to filter out by subdirectory name.</param>
		/// <param name="Overwrite">boolean flag to indicate whether files that exist should be 
		/// overwritten.</param>
		/// <param name="pdtDate">the datetime of the last copy.</param>
        public void Copy(string DestinationPath, 
                            string[] psFileFilter, 
                            string psFolderFilter,
                            bool Overwrite, 
                            DateTime pdtDate)
        {
            if (UpdateProgress != null)
                UpdateProgress(0);
            m_dProgress = 0;

            // Each pattern makes a full pass over the tree; a file matching two patterns is copied
            // by the first pass only. pdtDate is not used here.
            for (int i = 0; i < psFileFilter.Length; i++)
                Copy(new DirectoryInfo(m_sSource.Trim()), 
                        new DirectoryInfo(DestinationPath.Trim()), psFolderFilter, psFileFilter[i], Overwrite);
            

            if (UpdateProgress != null)
                UpdateProgress(1);
        }
        
		/// <summary>
		/// Performed the recurs loop for the copy of all directories
		/// </summary>
		/// <param name="SourceDirectory">source file to get files from</param>
		/// <param name="DestinationDirectory">destination directory to copy files to</param>
		/// <param name="SourceDirectoryFilter">filter for the subdirectories that have to be cheched</param>
		/// <param name="SourceFileFilter">filter for the files that have to copied</param>
		/// <param name="Overwrite">flag to show whether the files that already exists have to be overriden</param>
        private void Copy(DirectoryInfo SourceDirectory, DirectoryInfo DestinationDirectory, string SourceDirectoryFilter, string SourceFileFilter, bool Overwrite)
        {
            DirectoryInfo[] directoryInfo;
            FileInfo[] fileInfo ;
            // A null pattern means every file in the folder.
            if (SourceFileFilter != null)
                fileInfo = SourceDirectory.GetFiles(SourceFileFilter.Trim());
            else
                fileInfo = SourceDirectory.GetFiles();
            

            // The folder pattern is reapplied at each level, so a subfolder is only entered if its
            // own name matches.
            if (SourceDirectoryFilter != null)
                directoryInfo = SourceDirectory.GetDirectories(SourceDirectoryFilter.Trim());
            else
                directoryInfo = SourceDirectory.GetDirectories();

            // The destination folder is created before any recursion or copy, so nested targets
            // exist top-down.
            if (!DestinationDirectory.Exists) DestinationDirectory.Create();

            // Subfolders are handled before this folder's own files.
            if (IncludeSubfoder)
            {
                foreach (DirectoryInfo dirInfo in directoryInfo)
                    Copy(dirInfo, new DirectoryInfo(Path.Combine(DestinationDirectory.FullName, dirInfo.Name)), 
                                    SourceDirectoryFilter, SourceFileFilter, Overwrite);
            }

            foreach (FileInfo ffile in fileInfo)
            {
                if (!m_hsCopied.Add(ffile.FullName))
                    continue;
                if (ShowFileName != null)
                    ShowFileName(ffile.FullName);

				//Added the file to the list of copied files
				//so it can be used to update the database entries
				m_alCopiedBackups.Add( new string[]{ffile.FullName, DestinationDirectory.FullName} );
				
				//Actual copy
				ffile.CopyTo(Path.Combine(DestinationDirectory.FullName, ffile.Name), Overwrite);

                //Update progress indicators
                if (ByteTransfer != null)
                    ByteTransfer(ffile.Length, ffile.Length);

                // Example: a 250-byte file out of 1000 total bytes adds 0.25. If the total is 0,
                // every file is empty and adds nothing.
                if (m_lSizeOfAllFiles > 0)
                    m_dProgress += (double)ffile.Length / ((double)m_lSizeOfAllFiles);
                if (m_dProgress > 1) 
                    m_dProgress = 1;

                if (FileTransfer != null)
                    FileTransfer(1, 1);

                if (UpdateProgress != null)
                    UpdateProgress(m_dProgress);
            }
        }
		#endregion
	}
}
