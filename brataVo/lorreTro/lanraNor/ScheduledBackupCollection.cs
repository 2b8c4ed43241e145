/*
 * Holds the backups that belong to the backup solution's next scheduled run and shows them on the
 * scheduled backups form. Refresh rebuilds the list from the backups whose schedule is the next
 * schedule. It then sends the form the next execution time, the schedule name and each backup's
 * scheduled item. Showing the form triggers a refresh.
 */
using System;
using System.Collections;


using brataVo.lorreTro.syraDex;
using brataVo.lorreTro.syraDex.ulSchedule;
using brataVo.talmeRen.lanraNor;
using brataVo.talmeRen.syraDex;

namespace brataVo.lorreTro.lanraNor
{
    public class ScheduledBackupCollection
    {

        private BackupSolution m_bsBackup = null;
        protected ArrayList m_alBackups=new ArrayList();
        protected frmScheduledBackups m_fForm = frmScheduledBackups.Singleton;

        public ScheduledBackupCollection(BackupSolution pbsBackup)
        {   
            m_bsBackup = pbsBackup;
            // Wired only when the event is empty, so only the first collection built answers the
            // form being shown.
            if (m_fForm.OnShowScheduledBackupsForm == null) m_fForm.OnShowScheduledBackupsForm += OnShowForm;
        }

		public int Count 
		{ 
			get 
			{ 
				return m_alBackups.Count; 
			} 
		}
		
		public void Add(Backup pbBackup )
		{
			// Null and deleted backups are left out of the list.
			if (pbBackup!=null  && !pbBackup.Deleted) 
			{
				m_alBackups.Add(pbBackup);
			}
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
			m_alBackups.Insert(piIndex,pbBackup);
		}

		public int IndexOf(Backup pbBackup)
		{
			return m_alBackups.IndexOf(pbBackup);
		}

		public IEnumerator GetEnumerator()
		{
			return m_alBackups.GetEnumerator();
		}

		public void Clear()
		{
			m_alBackups.Clear();
		}

		public void Refresh()
		{
			Clear();

			// With no next schedule the list stays empty and the form shows "-" as the schedule
			// name.
			if (m_bsBackup.NextSchedule!=null) 
			{
				foreach (Backup loBackup in m_bsBackup.Backups) 
				{
					// Only backups whose BackupSchedule compares equal to the next schedule are
					// kept.
					if (loBackup.BackupSchedule==m_bsBackup.NextSchedule) Add(loBackup);
				}
			}

			string lsName="-";

			if (m_bsBackup.NextSchedule!=null) lsName=m_bsBackup.NextSchedule.ScheduleName;

			m_fForm.SetNextExecution(m_bsBackup.Schedules.NextExecution,lsName);

			m_fForm.ClearBackups();

			foreach (Backup loBackup in m_alBackups) 
			{
				m_fForm.AddBackup(loBackup.ScheduledItem);
			}

		}

		#region Form related
		public delegate void delOnShowForm();

		private void OnShowForm()
		{	
			Refresh();
		}
		#endregion
    }
}
