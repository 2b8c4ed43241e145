/*
 * Fills the schedules form with one row for each planned run of each scheduled backup between the
 * form's From and To dates. The form's show and refresh delegates both lead to Refresh, and each
 * refresh clears the form and rebuilds it from the solution's backups.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using brataVo.lorreTro.syraDex;
using brataVo.lorreTro.syraDex.ulLog;
using brataVo.talmeRen.lanraNor;

namespace brataVo.lorreTro.lanraNor
{
	/// <summary>
	/// A typed list of DateTime values over CollectionBase. Remove deletes the first equal value.
	/// </summary>
	public class DateTimeCollection : System.Collections.CollectionBase
	{
		public DateTime this[int index]
		{
			get{ return (DateTime)List[index]; }
			set{ List[index] = value; }
		}

		public int Add(DateTime value)
		{
			return List.Add(value);
		}

		public void Remove(DateTime value)
		{
			List.Remove(value);
		}

		public void Insert(int index, DateTime value)
		{
			List.Insert(index, value);
		}

		public int IndexOf(DateTime value)
		{
			return List.IndexOf(value);
		}
	}

	/// <summary>
	/// Summary description for BackupsSchedulesCollection.
	/// </summary>
	public class BackupsSchedulesCollection
	{
		private BackupSolution     m_bsBackup = null;
		protected frmBackupsSchedules m_fForm    = frmBackupsSchedules.Singleton;

		public BackupsSchedulesCollection(BackupSolution pbsBackup)
		{
			m_bsBackup = pbsBackup;
			
			// Each delegate is bound only if the form has none yet, so the first instance created
			// keeps control.
			if (m_fForm.OnShowForm == null)
				m_fForm.OnShowForm = new delOnShowForm(OnShowForm);

			if (m_fForm.OnRefresh == null)
				m_fForm.OnRefresh  = new delOnRefresh(Refresh);
		}

		/// <summary>
		/// A backup with no schedule, or whose schedule returns a null date collection, adds
		/// nothing. A backup with three run dates in range adds three rows, one from GetAsScheduled
		/// for each date.
		/// </summary>
		public void Refresh()
		{
			m_fForm.ClearBackups();

			foreach(Backup backup in m_bsBackup.Backups)
			{
				if (backup.BackupSchedule != null)
				{
					Schedule schedule     = backup.BackupSchedule;

					DateTimeCollection dtcExecDates = schedule.GetExecDates(m_fForm.FromDate, m_fForm.ToDate);

					if (dtcExecDates != null)
					{
						foreach(DateTime date in dtcExecDates)
						{
							ListViewItem objNewItem = backup.GetAsScheduled(date);

							m_fForm.AddBackup(objNewItem);
						}
					}
				}
			}
		}

		private void OnShowForm()
		{
			Refresh();
		}

		public delegate void delOnShowForm();
		public delegate void delOnRefresh();

	}
}
