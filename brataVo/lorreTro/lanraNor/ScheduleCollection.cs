/*
 * Keeps a backup solution's schedules sorted by ID, builds them from the SCHEDULE rows of its
 * dataset, and finds the earliest upcoming run among them. The constructor wires the schedules
 * form and toolbar requests to this instance, loads the rows, and fills the form when the solution
 * is not scheduled. A creation request builds a schedule, opens its editor, adds it and resets the
 * manage timer. A delete removes the schedule from the list before clearing its stored values, and
 * an update writes the dataset to its XML file. GetNextTime stores the chosen schedule and time in
 * fields that GetNextTimeInMilli then reads.
 */
using System;
using System.Collections;


using brataVo.lorreTro.syraDex;
using brataVo.lorreTro.syraDex.ulSchedule;
using brataVo.talmeRen.lanraNor;
using brataVo.talmeRen.syraDex;

namespace brataVo.lorreTro.lanraNor
{
    public class ScheduleCollection
    {   

        #region Definitions
        public DateTime NextExecution { get => m_dtNextExecution; }
        public Schedule NextSchedule { get => m_scNextSchedule; set => m_scNextSchedule=value; }

        private BackupSolution m_bsBackup = null;
        private Schedule m_scNextSchedule = null;

        private SortedList m_slSchedules=new SortedList();
        private DateTime m_dtNextExecution = DateTime.MaxValue;
        public ArrayList m_alTime = new ArrayList();

        frmSchedules m_fForm = frmSchedules.Singleton;

        public ScheduleCollection(BackupSolution pbsBackup)
        {   
            m_bsBackup = pbsBackup;

            // A handler is added only when the event has none, so the first collection built wires
            // the singleton forms and later ones add nothing; the toolbar gets no delete or update
            // handler.
            if (m_fForm.NewScheduleOnce == null) m_fForm.NewScheduleOnce += NewScheduleOnce;
            if (m_fForm.NewScheduleDaily == null) m_fForm.NewScheduleDaily += NewScheduleDaily;
            if (m_fForm.NewScheduleWeekly == null) m_fForm.NewScheduleWeekly += NewScheduleWeekly;
            if (m_fForm.NewScheduleWeeklyMulti == null) m_fForm.NewScheduleWeeklyMulti += NewScheduleWeeklyMulti;
            if (m_fForm.NewScheduleMonthPlus == null) m_fForm.NewScheduleMonthPlus += NewScheduleMonthPlus;
            if (m_fForm.NewScheduleMonthMinus == null) m_fForm.NewScheduleMonthMinus += NewScheduleMonthMinus;
            if (m_fForm.DeleteSchedule == null) m_fForm.DeleteSchedule += DeleteSchedule;
            if (m_fForm.UpdateSchedule == null) m_fForm.UpdateSchedule += UpdateSchedules;

            if (frmSchedulesToolbar.Singleton.NewScheduleOnce==null) frmSchedulesToolbar.Singleton.NewScheduleOnce += NewScheduleOnce;
            if (frmSchedulesToolbar.Singleton.NewScheduleDaily == null) frmSchedulesToolbar.Singleton.NewScheduleDaily += NewScheduleDaily;
            if (frmSchedulesToolbar.Singleton.NewScheduleWeekly == null) frmSchedulesToolbar.Singleton.NewScheduleWeekly += NewScheduleWeekly;
            if (frmSchedulesToolbar.Singleton.NewScheduleWeeklyMulti == null) frmSchedulesToolbar.Singleton.NewScheduleWeeklyMulti += NewScheduleWeeklyMulti;
            if (frmSchedulesToolbar.Singleton.NewScheduleMonthPlus == null) frmSchedulesToolbar.Singleton.NewScheduleMonthPlus += NewScheduleMonthPlus;
            if (frmSchedulesToolbar.Singleton.NewScheduleMonthMinus == null) frmSchedulesToolbar.Singleton.NewScheduleMonthMinus += NewScheduleMonthMinus;

            LoadSchedules();
        }

        private void LoadSchedules()
        {
			Schedule lsSchedule=null;

			// SC_Type picks the subclass. The time columns are parsed with Convert.ToDateTime and
			// only their time of day is kept, except for once schedules, which join date and time
			// into one moment.
			foreach (BackupXML.SCHEDULERow loRow in m_bsBackup.dsBackup.SCHEDULE.Rows)				
			{
				int liScheduleID=loRow.SC_ID;
				string lsScheduleName=loRow.SC_Name;
				string lsType=loRow.SC_Type;

				if (lsType=="D") 
				{
					DateTime ldtTime=Convert.ToDateTime(loRow.SC_D_Time);
					lsSchedule=new DaySchedule(liScheduleID,ldtTime.TimeOfDay,lsScheduleName,m_bsBackup);
				}
				else if (lsType=="O") 
				{
					string lsDate=loRow.SC_O_Date;
					string lsTime=loRow.SC_O_Time;					

					DateTime ldtTime=Convert.ToDateTime(lsDate+" "+lsTime);
					lsSchedule=new OnceSchedule(liScheduleID,ldtTime,lsScheduleName,m_bsBackup);
				}
				else if (lsType=="W") 
				{					
					int liDays=loRow.SC_W_Day;
					DateTime ldtTime = Convert.ToDateTime(loRow.SC_W_Time);
					// Day count and time are packed into one TimeSpan: SC_W_Day 2 at 14:30 gives
					// 2.14:30:00.
					TimeSpan ltmTime=TimeSpan.FromDays(liDays);
					ltmTime=ltmTime.Add(ldtTime.TimeOfDay);
					lsSchedule=new WeekSchedule(liScheduleID,ltmTime,lsScheduleName,m_bsBackup);
				}
				else if (lsType=="WM")
				{
					string lsDays=loRow.SC_WM_Days;
					DateTime ldtTime = Convert.ToDateTime(loRow.SC_WM_Time);
					TimeSpan ltmTime=ldtTime.TimeOfDay;
					lsSchedule=new WeekScheduleMulti(liScheduleID,lsDays,ltmTime,lsScheduleName,m_bsBackup);
				}
				else if (lsType=="MP" || lsType=="MM") 
				{					
					// The stored day is lowered by one before packing, so SC_M_Day 1 at 08:00
					// gives 0.08:00:00 and SC_M_Day 15 gives 14 days plus 08:00.
					int liDays=loRow.SC_M_Day-1;
					DateTime ldtTime = Convert.ToDateTime(loRow.SC_M_Time);
					TimeSpan ltmTime=TimeSpan.FromDays(liDays);
					ltmTime=ltmTime.Add(ldtTime.TimeOfDay);
					if (lsType=="MP") lsSchedule=new MonthPlusSchedule(liScheduleID,ltmTime,lsScheduleName,m_bsBackup);
					else if (lsType=="MM") lsSchedule=new MonthMinusSchedule(liScheduleID,ltmTime,lsScheduleName,m_bsBackup);
				}
				// SortedList.Add throws on an ID already present, so schedule IDs in the table
				// must be unique.
				if (lsSchedule!=null) m_slSchedules.Add(lsSchedule.ID,lsSchedule);
			}

			if (!m_bsBackup.IsScheduled) SetValues();

		}

		/// <summary>
		/// Empties the form list, then adds every schedule in ascending ID order.
		/// </summary>
		public void SetValues()
		{
			m_fForm.ClearSchedules();

			IDictionaryEnumerator loSchedules=m_slSchedules.GetEnumerator();
			while (loSchedules.MoveNext()) 
			{
				m_fForm.AddSchedule(loSchedules.Value);
			}
		}

		/// <summary>
		/// piIndex is used as the ID key of the SortedList, not as a position. The getter returns
		/// null for an absent ID, and the setter replaces the schedule with that ID or adds a new
		/// one.
		/// </summary>
		public Schedule this[int piIndex] 
		{
			get 
			{
				return (Schedule)m_slSchedules[piIndex];
			}
			set
			{
				m_slSchedules[piIndex]=value;
			}
		}

		public int Count 
		{ 
			get 
			{ 
				return m_slSchedules.Count; 
			} 
		}

		public IDictionaryEnumerator GetEnumerator()
		{
			return m_slSchedules.GetEnumerator();
		}

		/// <summary>
		/// Null and deleted schedules are skipped, and a second schedule with an existing ID makes
		/// SortedList.Add throw.
		/// </summary>
		public void Add(Schedule psSchedule)
		{
			if (psSchedule!=null  && !psSchedule.Deleted) 
			{
				m_slSchedules.Add(psSchedule.ID,psSchedule);
			}
		}

		/// <summary>
		/// Removing an ID that is not present does nothing.
		/// </summary>
		public void Remove(Schedule psSchedule)
		{
			m_slSchedules.Remove(psSchedule.ID);
		}

		/// <summary>
		/// The editor runs before adding, so a schedule deleted in the editor is dropped by Add;
		/// the timer is reset once the new schedule is in the collection.
		/// </summary>
		private void AddNewSchedule(Schedule psSchedule)
		{
			psSchedule.ShowEditor();
			Add(psSchedule);
			talmeRen.frmBackupManage.Singleton.ResetTimer();
		}


		/// <summary>
		/// Asks each schedule for its next time after pdtNow and keeps the earliest, ignoring
		/// DateTime.MaxValue answers. With answers of 10:00, MaxValue and 09:00 it returns 09:00
		/// and records that schedule. On a tie the lower ID wins, because only a strictly earlier
		/// time replaces the current pick. When no answer qualifies, the result is
		/// DateTime.MinValue and NextSchedule is null.
		/// </summary>
		public DateTime GetNextTime(DateTime pdtNow)
		{			
			DateTime ldtLowest = DateTime.MinValue;

			m_scNextSchedule = null;

			IDictionaryEnumerator loSchedules=m_slSchedules.GetEnumerator();
			while (loSchedules.MoveNext()) 
			{
				Schedule loSchedle=(Schedule)loSchedules.Value;
				DateTime ldtDate=loSchedle.GetNextTime(pdtNow);
				if (ldtLowest==DateTime.MinValue || ldtDate<ldtLowest) if (ldtDate!=DateTime.MaxValue) 
				{
					ldtLowest=ldtDate;
					m_scNextSchedule=loSchedle;
				}
			}

			// Stored before the refresh below, which reads the next schedule and execution time
			// through the backup solution.
			m_dtNextExecution = ldtLowest;

			if (m_bsBackup.ScheduledBackups != null) m_bsBackup.ScheduledBackups.Refresh();

			return ldtLowest;
		}

		/// <summary>
		/// Milliseconds from pdtNow to the next run; -1 when no run is found, and int.MaxValue
		/// (about 24.8 days) for a later run, which is then looked for again at that time.
		/// </summary>
		public int GetNextTimeInMilli(DateTime pdtNow)
		{
			// Called for its side effect of setting m_dtNextExecution. With pdtNow at 10:00:00 and
			// a next run at 10:00:30, the result is 30000.
			GetNextTime(pdtNow);
			if (m_dtNextExecution == DateTime.MinValue) return -1;
			TimeSpan ltsDifference = m_dtNextExecution - pdtNow;
			// Math.Min is applied to the double before the cast, so spans beyond the int range
			// clamp to int.MaxValue instead of overflowing.
			int liDifMilliSecs = (int)Math.Min(ltsDifference.TotalMilliseconds, int.MaxValue);
			return liDifMilliSecs;
		}

		#endregion
		#region New Schedule

		public delegate OnceSchedule delScheduleOnce();

		/// <summary>
		/// Each creator in this region gives its type a default name, runs the editor through
		/// AddNewSchedule and returns the instance, even when Add skipped it because the editor
		/// marked it deleted.
		/// </summary>
		private OnceSchedule NewScheduleOnce()
		{
			OnceSchedule loSchedule = new OnceSchedule("Once",m_bsBackup);
			AddNewSchedule(loSchedule);
			return(loSchedule);
		}	

		public delegate DaySchedule delScheduleDaily();

		private DaySchedule NewScheduleDaily()
		{
			DaySchedule loSchedule = new DaySchedule("Daily",m_bsBackup);
			AddNewSchedule(loSchedule);
			return(loSchedule);
		}



		public delegate WeekSchedule delScheduleWeekly();

		private WeekSchedule NewScheduleWeekly()
		{
			WeekSchedule loSchedule = new WeekSchedule("Weekly",m_bsBackup);
			AddNewSchedule(loSchedule);
			return(loSchedule);
		}



		public delegate WeekScheduleMulti delScheduleWeeklyMulti();

		private WeekScheduleMulti NewScheduleWeeklyMulti()
		{
			WeekScheduleMulti loSchedule = new WeekScheduleMulti("Weekly Multi Day",m_bsBackup);
			AddNewSchedule(loSchedule);
			return(loSchedule);
		}



		public delegate MonthPlusSchedule delScheduleMonthPlus();

		private MonthPlusSchedule NewScheduleMonthPlus()
		{
			MonthPlusSchedule loSchedule = new MonthPlusSchedule("Monthly plus",m_bsBackup);
			AddNewSchedule(loSchedule);
			return(loSchedule);
		}



		public delegate MonthMinusSchedule delScheduleMonthMinus();

		private MonthMinusSchedule NewScheduleMonthMinus()
		{
			MonthMinusSchedule loSchedule = new MonthMinusSchedule("Monthly minus",m_bsBackup);
			AddNewSchedule(loSchedule);
			return(loSchedule);
		}
		#endregion
		#region Delete Schedule

		public delegate void delScheduleDelete(Schedule pSchedule);

		/// <summary>
		/// The schedule leaves the list first, then clears its own stored values.
		/// </summary>
		public void DeleteSchedule(Schedule pSchedule)
		{
			Remove(pSchedule);
			pSchedule.DeleteValues();
		}

		#endregion
		#region Update Schedule
		public delegate void delScheduleUpdate();

		public void UpdateSchedules()
		{
			// Saves the whole dataset, not only the schedule rows, to the file path held by the
			// backup solution.
			m_bsBackup.dsBackup.WriteXml(m_bsBackup.m_sBackupXML); 
		}
		#endregion
    }
}
