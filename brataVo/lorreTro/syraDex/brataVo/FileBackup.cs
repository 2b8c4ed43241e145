/*
 * Runs a folder backup and keeps its editor form and list rows in sync with its settings. Execute
 * checks that the source and destination folders exist, then hands the work to a zip helper or a
 * copy helper, rescaling their progress into the 0.1 to 0.9 band and sharing their list of copied
 * files. Each run writes a temporary log file. Its text is appended to the solution's main log
 * when detailed or summary logging is on, and to the error file when an error was recorded, and
 * then the temporary file is deleted. The logging and error flags are fields that Execute resets
 * before the log helpers read them, so those helpers rely on Execute running first.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Xml.Serialization;
using brataVo.lorreTro.syraDex.ulAttributes;
using brataVo.talmeRen;
using brataVo.talmeRen.lanraNor;
using brataVo.talmeRen.syraDex;
using System.Data.SqlTypes;

namespace brataVo.lorreTro.syraDex.brataVo
{
    public class FileBackup : Backup
    {
        #region Delegates
        /// <summary>
        /// Callback the editor form uses to open the editor of the file type at a combo index;
        /// SetValues binds it to EditFileTypesFromCombo.
        /// </summary>
        public delegate void delEditFileTypes(int piIndex);
        /// <summary>
        /// Callback the form uses to ask for the file type combo to be refilled; SetValues binds it
        /// to AddFileTypesToCombo.
        /// </summary>
        public delegate void delFileTypeToCombo();
        #endregion

        #region Variables
        /// <summary>
        /// Passed straight to the zip helper's Execute; the copy path does not read it.
        /// </summary>
        protected bool	m_bIncremental = false;
        protected bool	m_bIncludeSubfolder = false;
		protected FileType	m_ftFileType = null;
        protected bool bErrorGenerated = false;

        /// <summary>
        /// Replaced during Execute by the helper's own list, so entries the helper adds while it
        /// runs are visible here for TempLog. Each entry is read as a string array holding the file
        /// and where it went.
        /// </summary>
        protected ArrayList m_alCopiedFiles = new ArrayList ();
        #endregion

        #region TempLog Variables

        /// <summary>
        /// These four flags are copied from the solution settings or reset at the start of every
        /// Execute, and are read by TempLog and CreateLogFile during that run.
        /// </summary>
        private bool bLog = false;
        private bool bDetails = false;
        private bool bSummary = false;
        private bool bErrorLogCreated = false;
        #endregion

        #region AssociatedForm methods
        /// <summary>
        /// Every file backup edits through the one singleton form, so the form's combos and
        /// callbacks are shared between instances.
        /// </summary>
        protected override void	ResetAssociatedForm ()
        {
            AssociatedForm = frmFileBackup.Singleton;
        }
        #endregion

        #region DB and Exchange properties
        public override string  TypeDB
        {
            // Type code stored with the backup row; it also appears in the temporary log file name
            // as "logDIR".
            get { return "DIR"; }
        }
        [DBField ("BC_DRsource")]
        [ExchangeValue]
        public string Source
        {
            get { return m_sSource; }
            // Refreshes all three list rows on each assignment, so the constructor sets the other
            // fields before assigning Source.
            set 
            {
                m_sSource = value;
                UpdateListViewItem();
            }
        }
        [ExchangeValue]
        public bool Incremental
        {
            get { return  m_bIncremental; }
            set { m_bIncremental = value; }
        }
        [DBField("BC_Incremental")]
        public string IncrementalDB
        {
            // Stored as "Y" or "N" rather than as a bool.
            get { return m_bIncremental ? "Y" : "N"; }
        }
        [ExchangeValue]
        public bool IncludeSubfolder
        {
            get { return m_bIncludeSubfolder; }
            set { m_bIncludeSubfolder = value; }

        }
        [DBField("BC_DRincludeSub")]
        public string   IncludeSubfolderDB
        {
            get { return m_bIncludeSubfolder ? "Y" : "N"; }
        }

        [ExchangeValue]
        public int BackupFileTypeID
        {
            // Returns -1 when no file type is chosen.
            get {return BackupFileType != null ? BackupFileType.ID : -1; }
            // Looks the value up in the solution's FileTypes collection, the same lookup
            // EditFileTypesFromCombo uses.
            set {BackupFileType = m_bsBackup.FileTypes[value]; }
        }
        [DBField("BC_FT_ID")]
        public object   BackupFileTypeIDDB
        {
            get 
            {
                // Writes DBNull rather than -1 when no file type is chosen, so the column is left
                // empty.
                if (BackupFileType != null)
                    return BackupFileType.ID;
                return System.DBNull.Value; 
            }
        }

        public FileType  BackupFileType
        {
            get { return  m_ftFileType; }
            set { m_ftFileType = value; }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Builds a new backup with default name and source, no zip, no incremental mode, no
        /// subfolders, no schedule and no file type. It then marks the backup as new and inserts
        /// its values.
        /// </summary>
        public FileBackup (BackupSolution pbsBackup) : this	(
            pbsBackup.GetID ("US_BACKUP"),
            "New File Backup",
            pbsBackup.Settings.DefaultDestinationDir,
            "New Source",
            false,
            false,
            false,
            null,
            null,
            pbsBackup)
        {
            m_bIsNew = true;
            InsertValues ();
        }
        public FileBackup
            (
            int			piID,
			string		psName,
			string		psDestination,
			string		psSource,
			bool		pbZip,
			bool		pbIncremental,
			bool		pbIncldeSub,
			Schedule	pscSchedule,
			FileType	pftFileType,
			BackupSolution	pbsBackup)
		: base	(piID, psName, psDestination, pbZip, pscSchedule,  pbsBackup)
		{
			// These fields are set before Source, because the Source setter refreshes the list
			// rows and Update reads m_ftFileType for the row image.
			m_bIncremental = pbIncremental;
			m_bIncludeSubfolder = pbIncldeSub;
			m_ftFileType = pftFileType;

			Source = psSource;
			// The state image is set after Source, so the final UpdateListViewItem is what applies
			// it.
			StateImageIndex = (int) iiBackupStateImageIndex.PlainLittlePen;
			UpdateListViewItem();
		}
        #endregion

        #region OtherMethods       
        protected override void  GetValues()
        {
            // The list rows are refreshed after the base reads the form's values, so edits show at
            // once.
            base.GetValues();
            UpdateListViewItem();
        }

        /// <summary>
        /// The combos are cleared before refilling, so repeated calls do not duplicate entries.
        /// base.SetValues runs only after both combos are filled.
        /// </summary>
        protected override void  SetValues()
        {
            (AssociatedForm as frmFileBackup).ClearSchedules();                
            AddSchedulesToCombo ();
               
            (AssociatedForm as frmFileBackup).ClearFileTypes();
            AddFileTypesToCombo ();

            (AssociatedForm as frmFileBackup).SetFileTypeImageList(frmFileTypes.Singleton.m_ilFileTypesList);

            // Each callback is assigned only when it is still null, so the first backup to call
            // SetValues stays bound to it and later calls keep it.
            if	((AssociatedForm as frmFileBackup).FileTypeToCombo == null)
			{
				(AssociatedForm as frmFileBackup).FileTypeToCombo = new delFileTypeToCombo(AddFileTypesToCombo);
			}
            if	(frmSchedulesToolbar.Singleton.ScheduleToFileBkpCombo == null)
			{
				frmSchedulesToolbar.Singleton.ScheduleToFileBkpCombo = 
                    new delScheduleToFileBkpCombo(AddSchedulesToCombo);
			}

            if  ((AssociatedForm as frmFileBackup).EditSchedule == null)
            {
                (AssociatedForm as frmFileBackup).EditSchedule = 
                    new delEditSchedule(EditScheduleFromCombo);

            }

            if ((AssociatedForm as frmFileBackup).EditFileTypes == null)
            {
                (AssociatedForm as frmFileBackup).EditFileTypes =
                    new delEditFileTypes(EditFileTypesFromCombo);
            }

			base.SetValues();
        }

        /// <summary>
        /// Adds one combo entry per schedule in the solution, giving its name and ID.
        /// </summary>
        private void	AddSchedulesToCombo ()
        {
            IDictionaryEnumerator	idEnum = m_bsBackup.Schedules.GetEnumerator ();
            while	(idEnum.MoveNext ())
            {
                (AssociatedForm as frmFileBackup).AddScedule 
                    (
                        (idEnum.Value as Schedule).ScheduleName,
                        (idEnum.Value as Schedule).ID
                    );
            }
        }
        /// <summary>
        /// Adds one combo entry per file type, giving its display name, ID and image index.
        /// </summary>
        private void	AddFileTypesToCombo ()
        {
            IDictionaryEnumerator	idEnum = m_bsBackup.FileTypes.GetEnumerator ();
            while	(idEnum.MoveNext ())
            {
                (AssociatedForm as frmFileBackup).AddFileType
                    (
                        (idEnum.Value as FileType).DisplayName,
                        (idEnum.Value as FileType).ID,
                        (idEnum.Value as FileType).ImageIndex
                    );
            }
        }

        public override string ToString()
        {
            return "File backup: " + Name + " for source " + 
                Source + " to destination " + Destination;
        }

        public void EditFileTypesFromCombo (int  piIndex)
        {
            // Looks up the file type by the given index and shows its editor only when the lookup
            // returned one.
            FileType ftFileType = m_bsBackup.FileTypes [piIndex];
            if	(ftFileType != null)
                ftFileType.ShowEditor ();
        }

        #region GetDirectorySize
        /// <summary>
        /// Sums file lengths recursively through every nested folder, whatever IncludeSubfolder
        /// says. A path that does not exist gives 0. Example: two files of 100 and 50 bytes plus a
        /// subfolder holding 25 bytes gives 175.
        /// </summary>
        public static long  GetDirectorySize(string  sDirectoryFullPath)
        {
            long	lSize = 0;
            
            if (Directory.Exists (sDirectoryFullPath))
                {
                    DirectoryInfo	diDirectoryInfo = new DirectoryInfo (sDirectoryFullPath);

                    FileInfo[]	fiFileInfoCollection = diDirectoryInfo.GetFiles ();

			        foreach (FileInfo fiFileInfo in fiFileInfoCollection)
				        lSize += fiFileInfo.Length;

                    DirectoryInfo[]	diDirInfoCollection = diDirectoryInfo.GetDirectories ();


                    foreach (DirectoryInfo diDirInfo in diDirInfoCollection)
                        lSize += GetDirectorySize (diDirInfo.FullName);
                }
            return lSize;
        }
        #endregion

        #region GetSourceSize
        private static long GetSourceSize(string pSourceFullName)
        {
            long SourceSize = GetDirectorySize(pSourceFullName);
            return SourceSize;
        }
        #endregion

        #region GetValidNameForZipFile
        /// <summary>
        /// Turns a full path into a flat file name by dropping everything up to and including the
        /// first ":\" and replacing each "\", ":" and "/" with "_". Example: "C:\Data\Docs" has
        /// ":\" at 1, so Substring(3) gives "Data\Docs" and then "Data_Docs". With no ":\", IndexOf
        /// returns -1 and only the first character is dropped, so "\\srv\share" becomes
        /// "_srv_share".
        /// </summary>
        public  static string GetValidNameForZipFile (string sFullZipName)
        {
            int iTemp = sFullZipName.IndexOf (":\\");

            sFullZipName = sFullZipName.Substring (iTemp + 2);
            sFullZipName = sFullZipName.Replace ("\\", "_");
            sFullZipName = sFullZipName.Replace (":", "_");
            sFullZipName = sFullZipName.Replace ("/", "_");


                return sFullZipName;
        }
        #endregion

        #region ShowFileName
        /// <summary>
        /// Raised for zip and copy alike, so the text always reads "Copying".
        /// </summary>
        private void ShowFileName(string psFileName)
        {
            if (ShowDetailText != null)
                ShowDetailText ("Copying " + psFileName);
        }
        #endregion

        #region UpdateFilesProgress
        /// <summary>
        /// Maps the helper's 0 to 1 progress into the 0.1 to 0.9 band that Execute leaves between
        /// its own steps. Example: 0 gives 0.1, 0.5 gives 0.5 and 1 gives 0.9.
        /// </summary>
        private void UpdateFilesProgress (double pdProgress)
        {
            if (UpdateProgress != null)
                UpdateProgress (pdProgress * 0.8 + 0.1);
        }
        #endregion

        #region Execute
        /// <summary>
        /// Progress runs 0, then 0.1 before the helper starts, the helper's range mapped into 0.1
        /// to 0.9, then 0.9 and finally 1. Whatever branch is taken, the temporary log is merged
        /// into the logs and deleted at the end.
        /// </summary>
        public override void Execute (DateTime pdtTimeNow)
        {

            #region TempLog Variables
            // These are read from the settings on every run, so a settings change applies to the
            // next execution. The error flags are cleared so that a previous run's result does not
            // carry over.
            bLog = m_bsBackup.Settings.Log;
            bDetails = m_bsBackup.Settings.FileDetails;
            bSummary = m_bsBackup.Settings.FileSummary;
            bErrorGenerated = false;
            bErrorLogCreated = false;
            #endregion

            if	(UpdateProgress != null)
                UpdateProgress (0);

            String sTimeExt = GetTimeExtension(pdtTimeNow);

            long	lSourceSize = GetSourceSize(Source);

            // The backup goes into a folder named from the time extension, with a subfolder for
            // this backup's name under the destination. Example: destination "D:\Bk" and name
            // "Docs" give "D:\Bk\<time>\Docs".
            String sDest = Path.Combine(Destination, sTimeExt, Name);

            // The temporary log sits in the solution's logs folder, and its name carries the same
            // time extension as the backup folder.
            string sLogFile = Path.Combine(m_bsBackup.LogsFolder, string.Format("logDIR{0}.txt", sTimeExt));

            #region CheckDestinationPath

            #region If Destination or Source Folder doesn't exist
            // When both folders are missing, a single combined error is logged. The branches below
            // cover the source missing and the destination missing on their own.
            if (!Directory.Exists (Destination) && !Directory.Exists (Source))
            {
                string sLog = string.Format("DESTINATION AND SOURCE FOLDER ERROR!!! Could not find destination {0} and source {1} folders .", Destination,Source);
                // ErrorLog 
                ErrorTempLog(sLogFile, pdtTimeNow, sLog);
                bErrorLogCreated = true;

            }
            else if	(Directory.Exists (Destination))
            {
                if	(Directory.Exists (Source))
                {
                    #endregion

                    #region Compress data
                    if (Zip)
                    {
                        string sFullZipFile;
                      
                        // The zip file name comes from the source path, so backups of different
                        // sources do not collide in name.
                        sFullZipFile = GetValidNameForZipFile (Source) + ".zip";

                        FileZipBackup fzbfFileZipBackup = new FileZipBackup ();

                        fzbfFileZipBackup.UpdateProgress += new FileZipBackup.UpdateProgressEventHandler(UpdateFilesProgress);

                        if	(ByteTransfer != null)
                            fzbfFileZipBackup.ByteTransfer += new FileZipBackup.ByteTransferEventHandler(ByteTransfer);
                        if	(FileTransfer != null)
                            fzbfFileZipBackup.FileTransfer += new FileZipBackup.FileTransferEventHandler(FileTransfer);

                        fzbfFileZipBackup.ShowFileName += new FileZipBackup.ShowFileNameEventHandler(ShowFileName);
                        // The zip helper takes the subfolder choice as a property, while the copy
                        // helper takes it in its constructor.
                        fzbfFileZipBackup.IncludeSubfoder = IncludeSubfolder;

                        m_alCopiedFiles.Clear ();
                        // The field now holds the helper's own list, so the entries it adds during
                        // the run can be read afterwards.
                        m_alCopiedFiles = fzbfFileZipBackup.m_alZippedFiles;

                        if (UpdateProgress != null)
                            UpdateProgress(0.1);

                        try
                        {
                            // With no file type chosen, every file is matched with "*.*".
                            // Otherwise the file type's extension list filters the files.
                            if (BackupFileType == null)
                                fzbfFileZipBackup.Execute(
                                    sDest + Path.DirectorySeparatorChar,
                                    sFullZipFile,
                                    Source,
                                    new string[1]{"*.*"},
                                    Incremental);
                            else
                                fzbfFileZipBackup.Execute(
                                    sDest + Path.DirectorySeparatorChar, 
                                    sFullZipFile, 
                                    Source, 
                                    BackupFileType.ExtensionsArray, 
                                    Incremental);


                        }
                            #region DestinationZip catch
                        catch (Exception e)
                        {

                            // Setting bErrorGenerated skips the success log below, so the
                            // temporary log keeps this exception text.
                            string strException = e.Message + " The compressed file is corupted and incomplete.";
                            // ExceptionLog
                            ExceptionTempLog (sLogFile, pdtTimeNow, strException, sDest);
                            bErrorGenerated = true;
                            bErrorLogCreated = true;
                        }
                        #endregion
                    }
                    #endregion

                    #region Copy data
                    else
                    {

                        FileCopyBackup fcbfFileCopyBackup = new FileCopyBackup (Source, IncludeSubfolder);

                        fcbfFileCopyBackup.UpdateProgress += new FileCopyBackup.UpdateProgressEventHandler(UpdateFilesProgress);

                        if	(ByteTransfer != null)
                            fcbfFileCopyBackup.ByteTransfer += new FileCopyBackup.ByteTransferEventHandler(ByteTransfer);

                        if	(FileTransfer != null)
                            fcbfFileCopyBackup.FileTransfer += new FileCopyBackup.FileTransferEventHandler(FileTransfer);

                        fcbfFileCopyBackup.ShowFileName += new FileCopyBackup.ShowFileNameEventHandler(ShowFileName);
                        
                        m_alCopiedFiles.Clear ();
                        // This list, like the zip list, is shared with the helper so that TempLog
                        // can list what was copied.
                        m_alCopiedFiles = fcbfFileCopyBackup.m_alCopiedBackups;

                        if (UpdateProgress != null)
                            UpdateProgress(0.1);

                        try
                        {
                            if (BackupFileType == null)
                                fcbfFileCopyBackup.Copy (
                                    sDest,
                                    new string[1]{"*.*"},
                                    "*",
                                    true,
                                    pdtTimeNow);

                            else
                                fcbfFileCopyBackup.Copy (
                                    sDest,
                                    BackupFileType.ExtensionsArray,
                                    "*",
                                    true,
                                    pdtTimeNow);
                
 
                        }
                            #region DestinationCopy catch
                        catch (Exception ee)
                        {
                            
                            // ExceptionTempLog
                            ExceptionTempLog (sLogFile, pdtTimeNow, ee.Message, sDest);
                            // Both flags are set: one stops the success log from overwriting the
                            // exception text, and the other makes the end of Execute append it to
                            // the error file.
                            bErrorGenerated = true;
                            bErrorLogCreated = true;
                        }
                        #endregion
                    }
                    #endregion

                    if (UpdateProgress != null)
                         UpdateProgress(0.9);


                        // On success an empty temporary log is created first. TempLog then
                        // rewrites it only when logging is on, so otherwise it stays empty and is
                        // later deleted.
                        if (!bErrorGenerated)  
                        {
                                //Create a new log file for temp log
                                using (FileStream fs = File.Create(sLogFile)) { }

                                TempLog(sLogFile, pdtTimeNow, sDest);
             
                        }

                }

                #region If Source folder doesn't exist
                else
                {
                    string sLog = string.Format("SOURCE FOLDER ERROR!!! Could not find the source {0} folder .", Source);
                    // ErrorLog 
                    ErrorTempLog(sLogFile, pdtTimeNow, sLog);
                    bErrorLogCreated = true;

                }
                #endregion
            }

            #region If Destination folder doesn't exist
            else
            {
                string sLog = string.Format("DESTINATION FOLDER ERROR!!! Could not find the destination {0} folder .", Destination);
                // ErrorLog 
                ErrorTempLog(sLogFile, pdtTimeNow, sLog);
                bErrorLogCreated = true;

            }
            #endregion

            #endregion

                        // This runs on every branch. With logging and detail or summary on, the
                        // temporary log is added to the main log, error text included.
                        CreateLogFile(sLogFile);
                        // Create the final ErrorLog file
                        if (bErrorLogCreated)
                        {

                            CreateErrorFile(sLogFile);
                            frmBackupManage.Singleton.SetErrorLogsIcons();
                        }
                        // The temporary log only exists for the length of the run.
                        if(File.Exists(sLogFile))  File.Delete(sLogFile);


			
			if	(UpdateProgress != null)
				UpdateProgress (1);
        }
        #endregion

        #region TemLog method

        #region TempLog
        /// <summary>
        /// Writes the success entry into the temporary log: a header when details or summary are
        /// on, one line per copied file for details, and a total line for summary. Nothing is
        /// written unless logging is on.
        /// </summary>
        private void TempLog(string psLogFile, DateTime pdtTime, string psDestination)
        {

            DirectoryInfo diDestination = new DirectoryInfo(psDestination);
            DirectoryInfo diSource = new DirectoryInfo(Source);

            DirectoryInfo[] diDestSubDirs = diDestination.GetDirectories();
            DirectoryInfo[] diSourceSubDirs = diSource.GetDirectories();


            FileInfo[] DestinationFilesInfo = diDestination.GetFiles();
            FileInfo[] SourceFilesInfo = diSource.GetFiles();


            int iTotalFiles = m_alCopiedFiles.Count;

            string sSucces = string.Format("> Successful FILE backup with name : {0} , executed on {1} .", Name, pdtTime);
            string sStar = string.Format("------------------------------------------------------------------------------------------------------------------------");


            if (bLog)
            {
                if (bDetails || bSummary)
                {
                    

                    // CreateText replaces the empty file made by Execute. The detail and summary
                    // sections after it use AppendText.
                    using (StreamWriter sw = File.CreateText(psLogFile))
                    {
                        sw.WriteLine();
                        sw.WriteLine(sSucces);
                        sw.WriteLine(sStar);

                        sw.Close();
                    }
                }

                if (bDetails)
                {
                    
                    int iCount = 0;

                    IEnumerator ie = m_alCopiedFiles.GetEnumerator();
                    while (ie.MoveNext())
                    {
                        string[] sFilesArray = ie.Current as string[];


                        string sFiles = string.Format("File {0} copied in {1} .", sFilesArray[0].ToString(), sFilesArray[1].ToString());

                        using (StreamWriter sw = File.AppendText(psLogFile))
                        {
                            sw.WriteLine(sFiles);
                            sw.WriteLine();

                            iCount++;

                            // The closing rule comes after the last file only when no summary
                            // follows, because the summary writes its own. Example: with 3 files
                            // and details only, it comes after the third entry. With no files, no
                            // closing rule is written.
                            if (iCount == iTotalFiles && !bSummary)
                                sw.WriteLine(sStar);

                            sw.Close();
                        }
                    }

                }


                if (bSummary)
                {
                    int iFilesCount = m_alCopiedFiles.Count;

                    string sFiles = string.Format("Total {0} files copied from {1} to {2} .", iFilesCount, Source, psDestination);

                    using (StreamWriter sw = File.AppendText(psLogFile))
                    {
                        // When details are also written, a row of asterisks separates them from
                        // the total.
                        if (bDetails)
                        {
                            sw.WriteLine();
                            sw.WriteLine("**********************************************************************************************************************");
                            
                        }

                            sw.WriteLine(sFiles);
                            sw.WriteLine();

                            

                            sw.WriteLine(sStar);

                        sw.Close();
                    }
                 

                }
            }

        }
        #endregion

        #region ErrorTempLog
        /// <summary>
        /// Overwrites the temporary log with an error header and the message. Execute calls it when
        /// a folder is missing.
        /// </summary>
        private void ErrorTempLog(string psLogFile, DateTime pdtTime, string psError)
        {

            string sStar = string.Format("------------------------------------------------------------------------------------------------------------------------");
            string sError = string.Format("> ERROR made by FILE BACKUP with name : {0} made on {1} .", Name, pdtTime);
                        
            using (StreamWriter sw = File.CreateText(psLogFile))
            {
                sw.WriteLine();
                sw.WriteLine(sError);
                sw.WriteLine(sStar);

                sw.WriteLine(psError);

                sw.WriteLine(sStar);
            }
        }
        #endregion

        #region CreateErrorFile
        /// <summary>
        /// When the solution's error file exists, the temporary log is appended to it line by line.
        /// Otherwise the log is copied in as the new error file, which is then added to
        /// ErrorAttachment, so it is registered only when the file is first created.
        /// </summary>
        private void CreateErrorFile(string psLogFile)
        {
            if (File.Exists(m_bsBackup.ErrorFile))
            {

                StreamReader sr = System.IO.File.OpenText(psLogFile);

                string sLine = sr.ReadLine();
                while (sLine != null)
                {
                    using (StreamWriter sw = File.AppendText(m_bsBackup.ErrorFile))
                    {
                        sw.WriteLine(sLine);

                        sLine = sr.ReadLine();
                    }
                }
                sr.Close();

            }

            else
            {
                File.Copy(psLogFile, m_bsBackup.ErrorFile);
                m_bsBackup.ErrorAttachment.Add(m_bsBackup.ErrorFile);
            }
        }

        #endregion

        #region ExceptionTempLog
        /// <summary>
        /// Same layout as ErrorTempLog, plus a hint that depends on whether the destination folder
        /// exists after the failure: a partly filled folder or a folder that could not be created.
        /// </summary>
        private void ExceptionTempLog(string psLogFile, DateTime pdtTime, string psError, string psDestination)
        {

            string sStar = string.Format("------------------------------------------------------------------------------------------------------------------------");
            string sError = string.Format("> ERROR made by FILE BACKUP with name : {0} made on {1} .", Name, pdtTime);
            string sDeletePartial = "";

            if (Directory.Exists(psDestination))
                sDeletePartial = string.Format("The content of the folder {0} is not complete, you can delete it .", psDestination);
            else
                sDeletePartial = string.Format("Could not create destination folder {0} .", psDestination);

            using (StreamWriter sw = File.CreateText(psLogFile))
            {
                sw.WriteLine();
                sw.WriteLine(sError);
                sw.WriteLine(sStar);

                sw.WriteLine();
                sw.WriteLine(psError);
                sw.WriteLine();

                sw.WriteLine(sDeletePartial);
                sw.WriteLine();

                sw.WriteLine(sStar);
            }
        }
        #endregion

        #region CreateLogFile
        /// <summary>
        /// Merges the temporary log into the solution's main log only when logging is on with
        /// details or summary. It appends line by line if the log exists, and copies the file
        /// otherwise.
        /// </summary>
        private void CreateLogFile(string psLogFile)
        {

            if (bLog)
            {
                if (bDetails || bSummary)
                {
                    if (File.Exists(m_bsBackup.LogFile))
                    {

                        StreamReader sr = System.IO.File.OpenText(psLogFile);

                        string sLine = sr.ReadLine();
                        while (sLine != null)
                        {
                            using (StreamWriter sw = File.AppendText(m_bsBackup.LogFile))
                            {
                                sw.WriteLine(sLine);

                                sLine = sr.ReadLine();
                            }
                        }
                        sr.Close();

                    }

                    else
                        File.Copy(psLogFile, m_bsBackup.LogFile);
                }
            }

        }
        #endregion

        #region GetTotalFilesCount
        /// <summary>
        /// Counts files at the top level of the destination and in each immediate subfolder, one
        /// level deep only. Example: 2 top-level files and subfolders holding 3 and 4 gives 9.
        /// </summary>
        private int GetTotalFilesCount(string psDestination)
        {
            int iTotalFilesCount = 0;

            DirectoryInfo diDestination = new DirectoryInfo(psDestination);


            DirectoryInfo[] diDestSubDirs = diDestination.GetDirectories();


            iTotalFilesCount = iTotalFilesCount + diDestination.GetFiles().Length;

            foreach (DirectoryInfo diSubDestination in diDestSubDirs)
            {

                iTotalFilesCount = iTotalFilesCount + diSubDestination.GetFiles().Length;
            }

            return iTotalFilesCount;
        }
        #endregion
        #endregion

        #region Item management
        /// <summary>
        /// Fills name, source and destination columns, adding the two extra subitems first when the
        /// row has only its first one. The row image comes from the file type, and is -1 when there
        /// is none. The state image is only updated when asked.
        /// </summary>
        protected override void  Update(ListViewItem plviBackup, bool pbUpdateStateImage)
        {
            if (plviBackup.SubItems.Count == 1)
            {
                plviBackup.SubItems.Add ("");
                plviBackup.SubItems.Add ("");
            }
            plviBackup.SubItems [0].Text = Name;
            plviBackup.SubItems [1].Text = Source;
            plviBackup.SubItems [2].Text = Destination;
            if (m_ftFileType != null)
                plviBackup.ImageIndex = m_ftFileType.ImageIndex;
            else
                plviBackup.ImageIndex = -1;
            if	(pbUpdateStateImage)
                plviBackup.StateImageIndex = StateImageIndex;

        }

        /// <summary>
        /// The backup itself is one list row, and it has two more for the execute and schedule
        /// lists. Only the scheduled row takes the state image.
        /// </summary>
        protected override void  UpdateListViewItem()
        {
            Update (this, false);
            Update (m_lviExecuteItem, false);
            Update (m_lviScheduledItem, true);
        }
        #endregion
        #endregion
    }
}
