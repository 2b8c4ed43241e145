/*
 * Base for the schedule kinds: each subclass supplies GetNextTime, and GetExecDates steps it
 * forward to list every run in a time range. A schedule keeps its ID, name and type code, binds
 * itself to the SCHEDULE table of its owning BackupSolution's dataset, and shows its name in the
 * first list sub-item, which the ScheduleName setter refreshes. Subclasses fill the second
 * sub-item through their own private UpdateListItemProps, because the one here is private and not
 * virtual.
 */
using System;
using System.Windows.Forms;
using brataVo.lorreTro.syraDex.ulAttributes;
using brataVo.lorreTro.lanraNor;

namespace brataVo.lorreTro.syraDex
{
    public abstract class Schedule : DBEditable
    {
        protected BackupSolution m_bsBackup = null;

        protected int m_iID = -1;
        [DBID("SC_ID")]
        public int ID
        {
            get { return m_iID; }
        }

        protected string m_sName = "";
        [DBField("SC_Name"), ExchangeValue]
        public string ScheduleName
        {
            get { return m_sName; }
            set
            {
                m_sName = value;
                UpdateListItemProps();
            }
        }

        protected string m_sType = "";
        [DBField("SC_Type")]
        public string Type
        {
            get { return m_sType; }
            set { m_sType = value; }
        }

        [ExchangeValue]
        public bool NewCreated
        {
            get { return m_bIsNew; }
            set { m_bIsNew = value; }
        }

        public Schedule(int piID, string psName, string psType, BackupSolution pbsBackup)
        {
            m_iID = piID;
            m_sType = psType;
            ScheduleName = psName;
            m_bsBackup = pbsBackup;
            // The table is reached through the owning solution, so this line must stay after
            // m_bsBackup is assigned.
            m_dtDBTable = m_bsBackup.dsBackup.SCHEDULE;
        }

        private void UpdateListItemProps()
        {
            base.SubItems[0].Text = ScheduleName;
        }

        public override void SaveData()
        {
            base.SaveData();
            m_bsBackup.SaveData();
            talmeRen.frmBackupManage.Singleton.ResetTimer();
        }

        public abstract DateTime GetNextTime(DateTime dtNow);

        /// <summary>
        /// Collects each run time before pdtToDate by calling GetNextTime again and again from
        /// pdtFromDate. The first result at or after pdtToDate ends the loop, and so does
        /// DateTime.MaxValue from a schedule with no further run. Example: a daily 08:00 schedule
        /// from Monday 07:00 to Wednesday 07:00 yields Monday 08:00 and Tuesday 08:00, then
        /// Wednesday 08:00 stops the loop.
        /// </summary>
        public virtual DateTimeCollection GetExecDates(DateTime pdtFromDate, DateTime pdtToDate)
        {
            DateTimeCollection dtcList = new DateTimeCollection();

            while (pdtFromDate < pdtToDate)
            {
                DateTime dtTmp = GetNextTime(pdtFromDate);
                if (dtTmp < pdtToDate)
                    dtcList.Add(dtTmp);
                else
                    break;

                // Stepping 0.1 s past the last hit is needed because a GetNextTime can return its
                // own input when that input is exactly a run time, and the loop would then repeat
                // that time forever.
                pdtFromDate = dtTmp.AddSeconds(.1);
            }
            return dtcList;
        }
    }
}
