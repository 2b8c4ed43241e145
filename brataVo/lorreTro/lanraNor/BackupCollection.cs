/*
 * Keeps an in-memory list of Backup objects, fills it from the BACKUP table of the solution's
 * dataset, and connects the singleton backups form to create, delete and save actions. Each class
 * in the chain adds one layer: list operations and password encryption, then form handlers, then
 * loading from the dataset, then a constructor that starts the load. Construction order matters:
 * base field initializers and the handler-wiring constructor run first, and only then does
 * BackupCollection set the solution and call GetBackups. Rows are turned into SQL, Oracle or
 * directory backups according to their type code.
 */
using System;
using System.Collections;
using System.Data;
using System.Threading;
using System.Windows.Forms;

using Jalsatia;
using brataVo.lorreTro.syraDex;
using brataVo.lorreTro.syraDex.brataVo;
using brataVo.lorreTro.syraDex.ulLog;
using brataVo.talmeRen;
using brataVo.talmeRen.lanraNor;

namespace brataVo.lorreTro.lanraNor
{
	/// <summary>
    /// Summary description for BackupCollection.
	/// </summary>
    public class BackupCollectionBase
	{

		/// <summary>
		/// The solution whose dataset, schedules and file types this collection reads. It is null
		/// until the BackupCollection constructor assigns it, so handlers that use it must not run
		/// before that.
		/// </summary>
		protected BackupSolution    m_bsBackup   = null;

        protected ProgressBar m_MainProgress = null;
        protected Label m_lBackupName = null;
        protected Label m_lBackupPercent = null;

		/// <summary>
		/// Holds the backups in load or add order. The indexer, IndexOf and the enumerator all work
		/// over this order.
		/// </summary>
		protected ArrayList			m_alBackups  = new ArrayList();
		/// <summary>
		/// The shared singleton form, so every collection instance talks to the same window.
		/// </summary>
		protected frmBackups		m_fForm      = frmBackups.Singleton;
		protected frmBackupManage	m_fBackupManage = frmBackupManage.Singleton;

		protected int				m_FileBackupsCount = 0;
		protected int				m_ProgressValue = 0;
        protected double            m_LastProgressValue = 0;
		protected string			m_sBackupName   = "";
		protected System.Threading.Thread m_session	= null;

		/// <summary>
		/// The getter casts the stored item to Backup. The setter stores the value as given,
		/// without the null and Deleted checks that Add applies.
		/// </summary>
		public Backup this[int piIndex]   
		{
			get{ return (Backup)m_alBackups[piIndex] ; }
			set{ m_alBackups[piIndex] = value; }
		}

		public int Count
		{
			get{ return m_alBackups.Count; }
		}

        public BackupCollectionBase()
		{
		}

		/// <summary>
		/// Null and Deleted backups are skipped without any error, so Count stays the same for
		/// them.
		/// </summary>
		public void Add(Backup pbBackup)
		{
			if (pbBackup != null)
				if (!pbBackup.Deleted)
					m_alBackups.Add(pbBackup);
		}

		public void Remove(Backup pbBackup)
		{
			m_alBackups.Remove(pbBackup);
		}

		public void RemoveAt(int piIndex)
		{
			m_alBackups.RemoveAt(piIndex);
		}

		public void Insert(int piIndex, Backup pbBackup)
		{
			m_alBackups.Insert(piIndex, pbBackup);
		}

		public int IndexOf(Backup pbBackup)
		{
			return m_alBackups.IndexOf(pbBackup);
		}

		public IEnumerator GetEnumerator()
		{
			return m_alBackups.GetEnumerator();
		}

        /// <summary>
        /// Encrypt and Decrypt each build a new SymCryptography with the same fixed key, so a
        /// password stored through Encrypt can be read back through Decrypt in GetBackups.
        /// </summary>
        protected string Encrypt(string psPassword)
        {
            SymCryptography objCrypt = new SymCryptography();
            objCrypt.Key = "ENCRYPTION_KEY_PLACEHOLDER";

            return objCrypt.Encrypt(psPassword);
        }

        protected string Decrypt(string psPassword)
        {
            SymCryptography objCrypt = new SymCryptography();
            objCrypt.Key = "ENCRYPTION_KEY_PLACEHOLDER";

            return objCrypt.Decrypt(psPassword);
        }
        
        public delegate void delDeleteBackup(Backup pbBackup);
        public delegate SQLDBBackup delNewSQLBackup();
        public delegate OracleDBBackup delNewOracleBackup();
        public delegate FileBackup delNewFileBackup();
        public delegate FileBackup delShowFileBackup(int piID);
        public delegate void delUpdateBackup();
    }


    public class BackupFormManager : BackupCollectionBase
    {
		/// <summary>
		/// A handler is bound only where the form has none, so the first instance created wires the
		/// form and later instances leave it unchanged. This runs before the derived constructor
		/// sets m_bsBackup, which is read only later, when a handler is invoked.
		/// </summary>
		protected BackupFormManager()
		{
			if (m_fForm.NewFileBackup == null)
				m_fForm.NewFileBackup += new delNewFileBackup(NewFileBackup);
			if (m_fForm.NewSQLBackup == null)
				m_fForm.NewSQLBackup  += new delNewSQLBackup(NewSQLBackup);
			if (m_fForm.NewOracleBackup == null)
				m_fForm.NewOracleBackup  += new delNewOracleBackup(NewOracleBackup);
			if (m_fForm.DeleteBackup == null)
				m_fForm.DeleteBackup  += new delDeleteBackup(DeleteBackup);
			if (m_fForm.UpdateBackup == null)
				m_fForm.UpdateBackup   = new delUpdateBackup(UpdateBackup);
		}

		/// <summary>
		/// The editor is shown first, and Add runs afterwards. Add drops the backup if it is
		/// Deleted by then, but the New* callers still return it.
		/// </summary>
		private void NewBackup(Backup pbBackup)
		{
			pbBackup.ShowEditor();
			Add(pbBackup);
		}

		public SQLDBBackup NewSQLBackup()
		{
			SQLDBBackup backup = new SQLDBBackup(m_bsBackup);
			NewBackup(backup);

			return backup;
		}

		public OracleDBBackup NewOracleBackup()
		{
			OracleDBBackup backup = new OracleDBBackup(m_bsBackup);
			NewBackup(backup);

			return backup;
		}

		public FileBackup NewFileBackup()
		{
			FileBackup backup = new FileBackup(m_bsBackup);
			NewBackup(backup);
            
			return backup;
		}

		/// <summary>
		/// The backup leaves the list before DeleteValues runs, so the view and the stored values
		/// are both cleared for it.
		/// </summary>
		public void DeleteBackup(Backup pbBackup)
		{
			Remove(pbBackup);
			pbBackup.DeleteValues();
		}

		/// <summary>
		/// Writes the whole dataset, including any rows changed by editors, to the solution's XML
		/// file path.
		/// </summary>
		public void UpdateBackup()
		{
			m_bsBackup.dsBackup.WriteXml(m_bsBackup.m_sBackupXML);
		}

		/// <summary>
		/// Rebuilds the list view: it sets the file-type image list so icons resolve, clears the
		/// view, then re-adds each backup in list order.
		/// </summary>
		public void SetValues()
		{
			m_fForm.lvBackups.SmallImageList = frmFileTypes.Singleton.m_ilFileTypesList;
			m_fForm.ClearBackups();

			foreach(Backup backup in m_alBackups)
				m_fForm.AddBackup(backup);
		}
	}


	public class BackupCollDB : BackupFormManager
	{
		protected void GetBackups()
		{
			// Getting backups from XML
			DataTable dtBackups = m_bsBackup.dsBackup.Tables["BACKUP"];

			// The notation DataTyDataRow[DataRow index]["field name"] will contain
			// the object from the XML element "field name" 
			
			for (int i=0; i<dtBackups.Rows.Count; i++)
			{
				int		 BackupID      = Convert.ToInt32(dtBackups.Rows[i]["BC_ID"]);
				// The "as String" cast gives null for a DBNull column instead of throwing.
				string	 BackupName    = dtBackups.Rows[i]["BC_Name"] as String;

				/* the following line of code can be used occuring an exception, id the object is DBNull */
				string	 Target        = dtBackups.Rows[i]["BC_Destination"] as String;

				object   oScheduleID   = dtBackups.Rows[i]["BC_SC_ID"];

				string   sTypeBackup   = dtBackups.Rows[i]["BC_Type"] as String;
				
				// For a DBNull column ToString gives an empty string, so bZip is false. Only an
				// exact "Y" turns compression on.
				string   sZip		   = dtBackups.Rows[i]["BC_Zip"].ToString();
				bool	 bZip          = sZip    =="Y" ? true : false;

				int      ScheduleID    = -1;
				Schedule oSchedule     = null;

				// The schedule is looked up only when an ID is present. Otherwise ScheduleID stays
				// -1 and oSchedule stays null.
				if (oScheduleID != System.DBNull.Value)
				{
					ScheduleID = Convert.ToInt32(oScheduleID);
					oSchedule  = m_bsBackup.Schedules[ScheduleID];
				}

				Backup backup = null;

				// "ORC" and "SQL" rows build database backups and "DIR" rows build file backups.
				// Any other code leaves backup null, so that row is skipped.
				if (sTypeBackup == "ORC" || sTypeBackup == "SQL")
				{
					string sourceDB   = dtBackups.Rows[i]["BC_DBdatabase"] as String;
					string sourceUser = dtBackups.Rows[i]["BC_DBusername"] as String;
					string sourcePass = dtBackups.Rows[i]["BC_DBpass"] as String;
					string sourceTool = dtBackups.Rows[i]["BC_DBtool"] as String;
					// The stored password is decrypted here, so the backup objects get plain text.
					sourcePass = Decrypt(sourcePass);

					if (sTypeBackup == "ORC")
						backup = new OracleDBBackup(BackupID, BackupName, 
							Target, sourceDB, sourceUser, sourcePass,sourceTool,
							bZip, oSchedule, m_bsBackup);
					else if (sTypeBackup == "SQL")
						backup = new SQLDBBackup(BackupID, BackupName,
							Target, sourceDB, sourceUser, sourcePass, sourceTool,
							bZip, oSchedule, m_bsBackup);

				}
				else if (sTypeBackup == "DIR")
				{
					string sourceDir     = dtBackups.Rows[i]["BC_DRsource"] as String;

					object oFileTypeID = dtBackups.Rows[i]["BC_FT_ID"];

					int FileTypeID = -1;
					FileType oFileType = null;
					if (oFileTypeID != System.DBNull.Value)
					{
						FileTypeID = Convert.ToInt32(oFileTypeID);
						oFileType  = m_bsBackup.FileTypes[FileTypeID];	
					}
				
					// This is a direct cast, unlike the "as String" reads, so a DBNull value here
					// throws InvalidCastException.
					string sIncremental   = (string)dtBackups.Rows[i]["BC_Incremental"];
					bool bIncremental     = sIncremental == "Y" ? true : false;

					string sIncludeSubDirs = (string)dtBackups.Rows[i]["BC_DRIncludeSub"];

					bool bIncludeSubDirs  = sIncludeSubDirs == "Y" ? true : false;

					backup = new FileBackup(BackupID, BackupName, Target, sourceDir,
						bZip, bIncremental, bIncludeSubDirs, oSchedule, 
						oFileType, m_bsBackup);
			   }

				// The backup goes into the list directly, without the Deleted check in Add.
				if (backup != null)
					m_alBackups.Add(backup);
			}
			// The form is filled only when the solution is not running as a scheduled job.
			if (!m_bsBackup.IsScheduled)
				SetValues();
		}
	}


	public class BackupCollection : BackupCollDB
	{
		public BackupCollection(BackupSolution pbsBackup)
		{
			// The solution must be assigned before GetBackups, because GetBackups reads the
			// dataset through m_bsBackup.
			m_bsBackup = pbsBackup;
			GetBackups();
		}
	}
}
