using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Linq;

namespace brataVo.lorreTro
{
	/// <summary>
	/// Contains all data and the methods to execute, save and find a backup
	/// </summary>
	public class BackupSolution
	{
		#region Classes and structs

		#endregion

		#region Properties

			#region Data groups

		/// <summary>
		/// Get the settings data group
		/// </summary>
		public brataVo.lorreTro.lanraNor.Settings Settings
		{
			get
			{
				return m_stSettings;
			}
		}

		/// <summary>
		/// Get the backups data group
		/// </summary>
		public lanraNor.BackupCollection Backups
		{
			get { return m_bcBackups; }
		}

		/// <summary>
		/// Get the scheduled backups collection data group
		/// </summary>
		public brataVo.lorreTro.lanraNor.ScheduledBackupCollection ScheduledBackups
		{
			get
			{
				return m_sbcScheduledBackups;
			}
		}

		/// <summary>
		/// Get the schedules data group
		/// </summary>
		public brataVo.lorreTro.lanraNor.ScheduleCollection Schedules
		{
			get
			{
				return m_scSchedules;
			}
		}
		
		/// <summary>
		/// Get the logs data group
		/// </summary>
		public lanraNor.LogCollection Logs
		{
			get { return m_lcLogs; }
		}
		
		/// <summary>
		/// Get the file types data group
		/// </summary>
		public lanraNor.FileTypeCollection FileTypes
		{
			get { return m_fcFileTypes; }
		}
		#endregion

		#region Data entities

		/// <summary>
		/// Get the next execution Schedule
		/// </summary>
		public brataVo.lorreTro.syraDex.Schedule NextSchedule
		{
			get
			{
				return m_scSchedules.NextSchedule;
			}
		}


		/// <summary>
		/// Get or set a log file to generate
		/// </summary>
		public string LogFile
		{
			get { return m_sLogFile; }
			set	{ m_sLogFile = value; }
		}

		/// <summary>
		/// Get or set an error file to generate when press yes
		/// </summary>
		public string ErrorFile
		{
			get { return m_sErrorFile; }
			set { m_sErrorFile = value; }
		}


		/// <summary>
		/// Returns true if some task is being executed
		/// </summary>
		public bool IsWorking
		{
			get
			{
				bool bReturn = false;

				// Either executor may be null, depending on the mode chosen in the constructor, so
				// each is checked before it is read.
				if (m_esExecuteSchedule !=null)
				{
					if (m_esExecuteSchedule.IsWorking==true)
						bReturn = true;
				}

				if (m_eExecute!=null)
				{
					if (m_eExecute.IsWorking==true)
						bReturn = true;
				}

				return bReturn;
			}
		}

		/// <summary>
		/// Returns if the program is in scheduled mode
		/// </summary>
		public bool IsScheduled
		{
			get{return m_bScheduledBackup;}
		}
		#endregion

		#endregion

		#region Data variables
		
		/// <summary>Store the Backup DataSet</summary>
		public BackupXML dsBackup = new BackupXML();
		/// <summary>Hold the whole XML file path</summary>
		public string m_sBackupXML = null;
		/// <summary>Hold the log file path</summary>
		private string m_sLogFile = "";
		/// <summary>Hold the error file path</summary>
		private string m_sErrorFile = "";
		/// <summary>Hold the logs path targer folder</summary>
		private string m_sLogsFolder = "";
		/// <summary>Store the attachment strings to add in the error mail</summary>
		private ArrayList m_alAttachment = null;

		/// <summary>The file types data group</summary>
		private lanraNor.FileTypeCollection m_fcFileTypes;
		/// <summary>The logs data group</summary>
		private lanraNor.LogCollection m_lcLogs;
		/// <summary>The backups data group</summary>
		private lanraNor.BackupCollection m_bcBackups;
		/// <summary>The scheduled backups data group</summary>
		private lanraNor.ScheduledBackupCollection m_sbcScheduledBackups;
		/// <summary>The backups' schedules data group</summary>
		private lanraNor.BackupsSchedulesCollection m_bscBackupsSchedules;
		/// <summary>The schedules data group</summary>
		private lanraNor.ScheduleCollection m_scSchedules;
		/// <summary>The settings data group</summary>
		private lanraNor.Settings m_stSettings;
		/// <summary>The burning component</summary>
		private syraDex.Burn m_bBurn;
		/// <summary>The normal execution component</summary>
		private syraDex.Execute m_eExecute;
		/// <summary>The scheduled execution component</summary>
		private syraDex.ExecuteSchedule m_esExecuteSchedule;
		/// <summary>The find backup component</summary>
		private syraDex.FindBackup m_fFindBackup;
		/// <summary>True if the program runs in scheduled mode</summary>
		private bool m_bScheduledBackup;

		/// <summary>
		/// Get or set the error attachments
		/// </summary>
		public ArrayList ErrorAttachment
		{
			get
			{
				// Created on first read, so callers never get null unless null was assigned
				// through the setter.
				if (m_alAttachment == null)
					m_alAttachment = new ArrayList();

				return m_alAttachment;
			}
			set { m_alAttachment = value; }
		}


		/// <summary>
		/// Get the logs folder
		/// </summary>
		public string LogsFolder
		{
			get
			{
				// An empty string means the folder has not been resolved yet, and after the first
				// lookup the result is cached.
				if (m_sLogsFolder=="")
				{
					// Reuses an existing "logs" subfolder of the working directory and creates
					// "Logs" only when none is found.
					DirectoryInfo diDir = new DirectoryInfo(talmeRen.frmBackupManage.Singleton.WorkingDirectory);
					//Look for "Logs"
					DirectoryInfo[] diChild = diDir.GetDirectories("logs");
					//if not exists, create it
					if (diChild.Length > 0)
						m_sLogsFolder = diChild[0].FullName;
					else
						m_sLogsFolder = diDir.CreateSubdirectory("Logs").FullName;
				}

				return m_sLogsFolder;
			}
			set
			{
				m_sLogsFolder = value;
			}
		}
		#endregion

		#region Methods

		#region Constructor

		/// <summary>
		/// Public constructor
		/// </summary>
		public BackupSolution(Boolean pbScheduledBackup)
		{
			// Scheduled mode builds only the scheduled executor, and normal mode builds the logs,
			// burn, execute, find and backup-schedule components instead, so members that use one
			// set find the other set null.
			m_bScheduledBackup = pbScheduledBackup;
			
			string s_XMLFile = "BackupXML.xml";
			// The relative file name resolves against the current directory, and the same name is
			// resolved again below to get m_sBackupXML.
			System.IO.StreamReader reader = new System.IO.StreamReader(s_XMLFile);
			//Load the DataSet from the XML
			dsBackup.ReadXml(reader);
			reader.Close();

			//Initialize  the schedule entities
			talmeRen.frmSplash.SetStatus("Loading schedules");
			// Every collection below receives this instance and is built only after the dataset
			// has been filled from the XML.
			m_scSchedules = new lanraNor.ScheduleCollection(this);

			//Initialize the fileType entities
			talmeRen.frmSplash.SetStatus("Loading file types");
			m_fcFileTypes = new lanraNor.FileTypeCollection(this);

			//Initialize the backup entities
			talmeRen.frmSplash.SetStatus("Loading backups");
			m_bcBackups = new lanraNor.BackupCollection(this);
			//Initialize the settings group
			talmeRen.frmSplash.SetStatus("Loading settings");
			m_stSettings = new lanraNor.Settings(this);
			talmeRen.frmSplash.SetStatus("Initializing scheduled backups");
			m_sbcScheduledBackups = new lanraNor.ScheduledBackupCollection(this);
			//Initialize the next schedule
			talmeRen.frmSplash.SetStatus("Initializing next schedule");
			// Computes the next schedule once, from the start-up time, after the schedules have
			// been loaded.
			m_scSchedules.GetNextTime(DateTime.Now);

			//if is in the normal mode of execution
			if (pbScheduledBackup == false)
			{
				//Initialize the logs entities
				talmeRen.frmSplash.SetStatus("Loading logs");
				m_lcLogs = new lanraNor.LogCollection(this);

				//Initialize the burning Backup component
				talmeRen.frmSplash.SetStatus("Initializing burning components");
				m_bBurn = new syraDex.Burn(this);

				//Initialize the backup execute component
				talmeRen.frmSplash.SetStatus("Initializing execute backup components" );
				m_eExecute = new syraDex.Execute(this);

				//Initialize the find backup component
				talmeRen.frmSplash.SetStatus("Initializing find backup components");
				m_fFindBackup = new syraDex.FindBackup();
				
				//Initialize the backup schedules group
				talmeRen.frmSplash.SetStatus("Initializing backups' schedules");
				m_bscBackupsSchedules = new lanraNor.BackupsSchedulesCollection(this);
			}
			else
			{
				//Initialize the Scheduled execute mode
				m_esExecuteSchedule = new syraDex.ExecuteSchedule(this);

				//Free the dataset, no more need
				dsBackup.Dispose();
				// From here on scheduled mode has no dataset, so SaveData and GetID need normal
				// mode.
				dsBackup = null;
			}

			//Get the XML file
			System.IO.FileInfo fileXML = new System.IO.FileInfo("BackupXML.xml");
			//Get the XML full path
			m_sBackupXML = fileXML.FullName;
			// The splash form closes only after every component for the chosen mode has been
			// built.
			talmeRen.frmSplash.CloseForm();
		}
		#endregion

		#region Database methods

		/// <summary>
		/// Save all data
		/// </summary>
		public void SaveData()
		{
			// Overwrites the whole file at the absolute path captured at start-up, so later
			// changes to the current directory do not move it.
			dsBackup.WriteXml(m_sBackupXML);
		}

		/// <summary>
		/// Get the actual ID from an index
		/// </summary>
		/// <param name="psTable">The name of the index</param>
		/// <returns>Int with the new ID</returns>
		public int GetID(string psTable)
		{
			// Reserves the next ID for the named table. With US_CURR_ID 7 the method returns 7 and
			// stores 8. When no USER row has that exact table name, it returns -1 and nothing is
			// saved.
			int iID=-1;
			
			foreach ( BackupXML.USERRow row in dsBackup.USER.Rows)
			{
				if (row.US_TABLE==psTable)
				{
					iID = row.US_CURR_ID;
					row.US_CURR_ID = iID + 1;
					// Saves at once so that a reserved ID is kept even if no later save happens.
					SaveData();
					break;
				}
			}

			return iID;
		}
		#endregion

		#region Load methods

		/// <summary>
		/// Used by components, to load the Logs.
		/// </summary>
		public void LoadLogs()
		{
			// Logs is built only in normal mode.
			Logs.LoadLogs();
		}
		#endregion

		#region Scheduled force methods

		/// <summary>
		/// Used by components, to cancel the scheduled execution
		/// </summary>
		public void CancelScheduledBackup()
		{
			// The scheduled executor exists only in scheduled mode.
			m_esExecuteSchedule.Cancel();
		}

		#endregion

		#region Execute force methods

		/// <summary>
		/// Used by components, to cancel the normal execution
		/// </summary>
		public void CancelBackup()
		{
			// The normal executor exists only in normal mode.
			m_eExecute.Cancel(false);

		}
		#endregion

		/// <summary>
		/// Used by the ScheduledBackup mode, to excute the next Backup
		/// </summary>
		/// <param name="s">The schedule that comes form the scheduler</param>
		public void ExecuteNextBackup(brataVo.lorreTro.syraDex.Schedule s)
		{
			// The scheduled executor exists only in scheduled mode.
			m_esExecuteSchedule.Start(s);
		}
		#endregion
	}
}
