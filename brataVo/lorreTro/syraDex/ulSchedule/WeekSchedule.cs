/*
 * A weekly schedule with type code "W" that runs on one weekday at one time. A single TimeSpan
 * holds both: its whole days are the DayOfWeek number and its remainder is the time of day.
 * WeekDayIndex and WeekTime split these into the database fields, and WeekDay gives the day's name
 * for the list text. GetNextTime counts days and time forward to the next matching moment.
 */
using System;
using brataVo.lorreTro.syraDex.ulAttributes;
using brataVo.talmeRen.syraDex.priteRia;

namespace brataVo.lorreTro.syraDex.ulSchedule
{
    public class WeekSchedule: Schedule
    {
        protected override void ResetAssociatedForm()
        { AssociatedForm = frmWeekSchedule.Singleton; }

        /// <summary>
        /// Days is read as a DayOfWeek number, 0 for Sunday through 6 for Saturday; the rest of the
        /// span is the time of day.
        /// </summary>
        private TimeSpan m_tsDayAndHour;
        private string WeekDay
        {
            get { return ((DayOfWeek)m_tsDayAndHour.Days).ToString(); }
        }

        
        [ DBField("SC_W_Day")]
        public int WeekDayIndex
        {
            get { return m_tsDayAndHour.Days; }
        }

        [DBField("SC_W_Time")]
        public string WeekTime
        {
            get { return DateTime.Today.Add(m_tsDayAndHour).ToLongTimeString(); }
        }


        [ExchangeValue]
        public TimeSpan Time
        {
            get { return m_tsDayAndHour; }
            set
            {
                m_tsDayAndHour = value;
                UpdateListItemProps();
            }
        }

        /// <summary>
        /// The default span of 3 days and no hours means Wednesday at midnight.
        /// </summary>
        public WeekSchedule(string psName, BackupSolution pbsBackup)
            : this(pbsBackup.GetID("US_SCHEDULE"), new TimeSpan(3, 0, 0, 0), psName, pbsBackup)
        {
            m_bIsNew = true;
            InsertValues();
        }

        public WeekSchedule(int piID, TimeSpan ptsTime, string psName, BackupSolution pbsBackup)
            : base(piID, psName, "W", pbsBackup)
        {
            m_iID = piID;
            Time = ptsTime;
            base.ImageIndex = 2;
        }

        private void UpdateListItemProps()
        {
            if (base.SubItems.Count == 1)
                base.SubItems.Add("");
            base.SubItems[1].Text = "Backup every " + WeekDay + " at " + WeekTime;
        }

        public override DateTime GetNextTime(DateTime dtNow)
        {
            int iCurDayOfWeek = (int)dtNow.DayOfWeek;
            int iDayOfWeek = m_tsDayAndHour.Days;

            int iDaysToAdd = (int)iDayOfWeek - (int)iCurDayOfWeek;

            TimeSpan tsCurTime = dtNow.TimeOfDay;
            TimeSpan tsTime = m_tsDayAndHour.Add(-TimeSpan.FromDays(m_tsDayAndHour.Days));

            TimeSpan tsSpan = tsTime - tsCurTime;
            // If today's time has passed, the span gains a day and the day count loses one, so the
            // total still lands on the target weekday. The count is wrapped into range only after
            // that. Example: now Wednesday 10:00 with a target of Wednesday 08:00 gives 0 days and
            // -2 hours, then 22 hours and -1 day, wrapped to 6, so next Wednesday 08:00.
            if (tsSpan < TimeSpan.Zero)
            {
                tsSpan = tsSpan.Add(TimeSpan.FromDays(1));
                iDaysToAdd--;
            }

            if (iDaysToAdd < 0) iDaysToAdd += 7;

            tsSpan = tsSpan.Add(TimeSpan.FromDays(iDaysToAdd));
            return dtNow.Add(tsSpan);
        }
    }
}
