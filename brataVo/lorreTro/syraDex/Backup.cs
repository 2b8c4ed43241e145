/*
 * Abstract base for one backup job. Its name, destination, zip flag and schedule map to BACKUP
 * table columns through DBField attributes, and to editor form properties through ExchangeValue
 * attributes. The owning BackupSolution supplies the table, the schedules and the final save.
 * Subclasses provide the type column, the list view refresh and Execute, and report progress
 * through the four public delegate fields.
 */
using System;
using System.Windows.Forms;
using brataVo.lorreTro.syraDex.ulAttributes;

namespace brataVo.lorreTro.syraDex
{
	public abstract class Backup : DBEditable
	{
		public delegate void UpdateProgressEventHandler(double pdProgress);
		public delegate void ShowDetailTextEventHandler(string psText);
		public delegate void ByteTransferEventHandler(long plBytesSource, long plBytesDest);
		public delegate void FileTransferEventHandler(int piFilesSource, int piFilesDest);

		public delegate void delEditSchedule(int piIndex);
		public delegate void delScheduleToFileBkpCombo();
		public delegate void delScheduleToOracleBkpCombo();
		public delegate void delScheduleToSqlBkpCombo();

		protected int m_iID = -1;
		protected string m_sName = "";
		protected string m_sDestination = "";
		protected string m_sSource = "";
		protected string m_sType = "";
		protected bool m_bZip = false;
		protected Schedule m_scSchedule = null;
		protected BackupSolution m_bsBackup = null;
		
		/// <summary>
		/// The execute row's check box drives Executable, and only this row gets ParentBackup set
		/// in the constructor.
		/// </summary>
		protected BackupChildListViewItem m_lviExecuteItem = new BackupChildListViewItem();
		protected BackupChildListViewItem m_lviScheduledItem = new BackupChildListViewItem();

		public BackupChildListViewItem ExecuteItem
		{
			get
			{
				return m_lviExecuteItem;
			}
		}

		public BackupChildListViewItem ScheduledItem
		{
			get
			{
				return m_lviScheduledItem;
			}
		}

		/// <summary>
		/// These stay null until a caller assigns them, and invoking one while it is null throws.
		/// </summary>
		public UpdateProgressEventHandler UpdateProgress = null;
		public ShowDetailTextEventHandler ShowDetailText = null;
		public ByteTransferEventHandler ByteTransfer = null;
		public FileTransferEventHandler FileTransfer = null;
		
		protected abstract void UpdateListViewItem();

		public bool Executable
		{
			get
			{
				return m_lviExecuteItem.Checked;
			}
		}

		[DBID("BC_ID")]
		public int DBID
		{
			get
			{
				return m_iID;
			}
		}

		[ExchangeValue]
		public bool NewCreated
		{
			get 
			{
				return m_bIsNew;
			}
			set
			{
				m_bIsNew = value;
			}
		}

		[DBField("BC_Name")]
		[ExchangeValue]
		public string Name
		{
			get 
			{
				return m_sName;
			}
			set
			{
				m_sName = value;
			}
		}

		[DBField("BC_Destination")]
		[ExchangeValue]
		public string Destination
		{
			get 
			{
				return m_sDestination;
			}
			set
			{
				m_sDestination = value;
				UpdateListViewItem();
			}
		}

		[ExchangeValue]
		public bool Zip
		{
			get 
			{
				return m_bZip;
			}
			set
			{
				m_bZip = value;
			}
		}

		/// <summary>
		/// Reads -1 when no schedule is attached; the setter indexes the solution's Schedules, so
		/// m_bsBackup must already be set.
		/// </summary>
		[ExchangeValue]
		public int BackupScheduleID
		{
			get 
			{
				if(m_scSchedule != null)
					return m_scSchedule.ID;
				else
					return -1;
			}
			set
			{
				m_scSchedule = m_bsBackup.Schedules[value];
			}
		}

		/// <summary>
		/// Gives the same schedule ID for the BC_SC_ID column, but DBNull instead of -1 when no
		/// schedule is attached, so the column gets a null.
		/// </summary>
		[DBField("BC_SC_ID")]
		public object BackupScheduleIDDB
		{
			get 
			{
				if(m_scSchedule != null)
					return m_scSchedule.ID;
				else
					return DBNull.Value;
			}
		}

		[DBField("BC_Type")]
		public abstract string TypeDB
		{
			get;
		}

		[DBField("BC_Zip")]
		public string ZipDB
		{
			get 
			{
				return m_bZip?"Y":"N";
			}
		}

		public Schedule BackupSchedule
		{
			get 
			{
				return m_scSchedule;
			}
			set
			{
				m_scSchedule = value;
			}
		}

		protected Backup(int piID, string psName, string psDestination, bool pbZip, Schedule pscSchedule, BackupSolution pbsBackup)
		{
			m_iID = piID;
			m_sName = psName;
			// Destination is assigned through its property, so UpdateListViewItem runs here before
			// m_bsBackup and the schedule are assigned.
			Destination = psDestination;
			m_scSchedule = pscSchedule;
			m_bsBackup = pbsBackup;
			m_bZip = pbZip;
			
			m_lviExecuteItem.ParentBackup = this;
			
			m_dtDBTable = m_bsBackup.dsBackup.BACKUP;
		}

		/// <summary>
		/// Zero-pads each part to a fixed width, so month 3 and hour 9 appear as 03 and 09, and a
		/// four-digit year yields a 14-digit string.
		/// </summary>
		protected string GetTimeExtension(DateTime dtNow)
		{
			return 	(dtNow.Year).ToString("0000") +
					(dtNow.Month).ToString("00") +
					(dtNow.Day).ToString("00") +
					(dtNow.Hour).ToString("00") +
					(dtNow.Minute).ToString("00") +
					(dtNow.Second).ToString("00");
		}

		/// <summary>
		/// Once the form values are copied in, the first non-empty destination becomes the
		/// solution's default destination, but only while that default is still empty.
		/// </summary>
		protected override void GetValues()
		{
			base.GetValues();
			if(m_bsBackup.Settings.DefaultDestinationDir == "" && Destination != "")
				m_bsBackup.Settings.DefaultDestinationDir = Destination;			
		}

		/// <summary>
		/// Editable.SaveData does nothing, so saving one backup persists the whole solution.
		/// </summary>
		public override void SaveData()
		{
			base.SaveData();
			m_bsBackup.SaveData();
		}

		public void EditScheduleFromCombo(int piIndex)
		{
			Schedule oSchedule = m_bsBackup.Schedules[piIndex];

			// A null entry at that index opens no editor.
			if(oSchedule != null)
				oSchedule.ShowEditor();
		}

		public abstract void Execute(DateTime pdtTimeNow);

		protected virtual void Update(ListViewItem plviBackup, bool pbUpdateStateImage)
		{
		}
		
		/// <summary>
		/// Update fills the backup columns (the base version adds nothing), and the run time is
		/// appended as one more column.
		/// </summary>
		public ListViewItem GetAsScheduled(DateTime pdtDate)
		{
			ListViewItem _listViewItem = new ListViewItem();
			this.Update(_listViewItem, true);
			_listViewItem.SubItems.Add(pdtDate.ToString());
			return _listViewItem;
		}
	}
}
