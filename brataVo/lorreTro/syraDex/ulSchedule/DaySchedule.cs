/*
 * A schedule with type code "D" that runs once a day at a fixed time of day. The time is kept in a
 * TimeSpan, written to the database as a long time string through Hour, and shown in the second
 * list sub-item each time the Time setter runs. GetNextTime returns the next moment that time of
 * day is reached.
 */
using System;
using System.Windows.Forms;
using brataVo.lorreTro.syraDex.ulAttributes;
using brataVo.lorreTro.syraDex;
using brataVo.talmeRen.syraDex.priteRia;
using brataVo.lorreTro.lanraNor;

namespace brataVo.lorreTro.syraDex.ulSchedule
{
    public class DaySchedule : Schedule
    {
        protected override void ResetAssociatedForm()
        { AssociatedForm = frmDaySchedule.Singleton; }

        private TimeSpan m_tsTime;

        [ExchangeValue]
        public TimeSpan Time
        {
            get { return m_tsTime; }
            set
            {
                m_tsTime = value;
                UpdateListItemProps();
            }
        }

        [DBField("SC_D_Time")]
        public string Hour
        {
            get { return DateTime.Today.Add(Time).ToLongTimeString(); }
        }

        /// <summary>
        /// New schedules take their ID from GetID("US_SCHEDULE") and default to 08:00. The chained
        /// constructor runs first, so InsertValues sees the filled fields.
        /// </summary>
        public DaySchedule(string psName, BackupSolution pbsBackup)
            : this(pbsBackup.GetID("US_SCHEDULE"), new TimeSpan(8, 0, 0), psName, pbsBackup)
        {
            m_bIsNew = true;
            InsertValues();
        }

        public DaySchedule(int piID, TimeSpan ptsHour, string psName, BackupSolution pbsBackup)
            : base(piID, psName, "D", pbsBackup)
        {
            base.ImageIndex = 1;
            m_iID = piID;
            Time = ptsHour;
        }

        private void UpdateListItemProps()
        {
            // Only the name sub-item may exist yet, so a second one is added before index 1 is
            // written.
            if (base.SubItems.Count == 1)
                base.SubItems.Add("");
            base.SubItems[1].Text = "Backup every day at " + Hour;
        }

        public override DateTime GetNextTime(DateTime dtNow)
        {
            // Example: at 08:00 with now 09:30 the span is -1:30, so a day is added and the result
            // is 08:00 tomorrow. At exactly 08:00 the span is zero and dtNow itself is returned.
            TimeSpan tsSpan = m_tsTime - dtNow.TimeOfDay;
            if (tsSpan < TimeSpan.Zero)
                tsSpan = tsSpan.Add(TimeSpan.FromDays(1));

            return dtNow.Add(tsSpan);
        }
    }
}
