/*
 * A monthly schedule with type code "MP" that runs on a given day counted from the start of the
 * month. One TimeSpan holds both values: its whole days are the zero-based day offset and its
 * remainder is the time of day, and Day and Hour split them into the two database fields.
 * GetNextTime tries this month's date first and moves to the next month if that date has passed.
 */
using System;
using brataVo.lorreTro.syraDex.ulAttributes;
using brataVo.talmeRen.syraDex.priteRia;

namespace brataVo.lorreTro.syraDex.ulSchedule
{
    public class MonthPlusSchedule : Schedule
    {
        protected override void ResetAssociatedForm()
        { AssociatedForm = frmMonthPlusSchedule.Singleton; }

        /// <summary>
        /// Days is the offset from the 1st, so Day is Days plus one. The 8-hour default for a new
        /// schedule means the 1st at 08:00.
        /// </summary>
        private TimeSpan m_tsDayAndTime;

        [DBField("SC_M_Day")]
        public int Day
        {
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

        public MonthPlusSchedule(string psName, BackupSolution pbsBackup)
            : this(pbsBackup.GetID("US_SCHEDULE"), new TimeSpan(8, 0, 0), psName, pbsBackup)
        {
            m_bIsNew = true;
            InsertValues();
        }

        public MonthPlusSchedule(int piID, TimeSpan ptsDateTime, string psName, BackupSolution pbsBackup)
            : base(piID, psName, "MP", pbsBackup)
        {
            base.ImageIndex = 4;
            m_iID = piID;
            Time = ptsDateTime;
        }


        private void UpdateListItemProps()
        {
            if (base.SubItems.Count == 1)
                base.SubItems.Add("");
            base.SubItems[1].Text = "Backup every " + Day + "-th day from start of the month at " + Hour;
        }

        public override DateTime GetNextTime(DateTime dtNow)
        {
            DateTime dtTmp = dtNow;

            // Cuts to midnight, goes back to the 1st, then adds the whole offset. Example: an
            // offset of 4 days and 08:00 with now 10 March 12:00 gives 5 March 08:00, which has
            // passed, so 5 April 08:00 is returned. The offset is added as a plain span, so one
            // longer than the month carries into the next month.
            dtTmp = dtTmp.Add(-dtTmp.TimeOfDay);
            dtTmp = dtTmp.AddDays(-(dtTmp.Day - 1));

            dtTmp = dtTmp.Add(m_tsDayAndTime);
            if ((dtTmp - dtNow) < TimeSpan.Zero)
                dtTmp = dtTmp.AddMonths(1);

            return dtTmp;
        }
    }
}
