using System;
using brataVo.lorreTro.syraDex.ulAttributes;
using System.Windows.Forms;
using brataVo.talmeRen.syraDex.priteRia;
using brataVo.lorreTro.lanraNor;

namespace brataVo.lorreTro.syraDex.ulSchedule
{
    /// <summary>
    /// Runs on a day counted from the end of the month. The day offset is kept in the Days part of
    /// the TimeSpan.
    /// </summary>
    public class MonthMinusSchedule : Schedule
    {
        protected override void ResetAssociatedForm()
        { AssociatedForm = frmMonthMinusSchedule.Singleton; }

        private TimeSpan m_tsDayAndTime;

        [DBField("SC_M_Day")]
        public int Day
        {
            // Days is zero-based, so 1 is added. Days = 0 gives Day 1.
            get { return m_tsDayAndTime.Days + 1; }
        }

        [DBField("SC_M_Time")]
        public string Hour
        {
            get { return DateTime.Today.Add(m_tsDayAndTime).ToLongTimeString(); }
        }

        [ExchangeValue]
        public TimeSpan Time
        {
            get { return m_tsDayAndTime; }
            set
            {
                m_tsDayAndTime = value;
                UpdateListItemProps();
            }
        }

        public MonthMinusSchedule(string psName, BackupSolution pbsBackup)
            : this(pbsBackup.GetID("US_SCHEDULE"), new TimeSpan(8, 0, 0), psName, pbsBackup)
        {
            m_bIsNew = true;
            InsertValues();
        }

        public MonthMinusSchedule(int piID, TimeSpan ptsDateTime, string psName, BackupSolution pbsBackup)
            : base(piID, psName, "MM", pbsBackup)
        {
            base.ImageIndex = 5;
            m_iID = piID;
            Time = ptsDateTime;
        }

        private void UpdateListItemProps()
        {
            if (base.SubItems.Count == 1)
                base.SubItems.Add("");
            // Column 1 holds the description; column 0 holds the name.
            base.SubItems[1].Text = "Backup every " + Day + "-th day from end of the month at " + Hour;
        }

        public override DateTime GetNextTime(DateTime dtNow)
        {
            DateTime dtTmp = dtNow;

            // Cut to midnight on the 1st of the month. The full offset, days plus time, is added
            // back later.
            dtTmp = dtTmp.Add(-dtTmp.TimeOfDay);
            DateTime dtMonth = dtTmp.AddDays(1 - dtTmp.Day);
            // The last day of the month is the day before the 1st of the next one. For example,
            // 15 March becomes 31 March.
            dtTmp = dtMonth.AddMonths(1).AddDays(-1);
            dtTmp = dtTmp.AddDays(-m_tsDayAndTime.Days * 2);
            dtTmp = dtTmp.Add(m_tsDayAndTime);

            // If the computed time has already passed, count back from the end of the next month.
            if ((dtTmp - dtNow) < TimeSpan.Zero)
                dtTmp = dtMonth.AddMonths(2).AddDays(-1).AddDays(-m_tsDayAndTime.Days * 2).Add(m_tsDayAndTime);

                return dtTmp;
        }
    }
}
