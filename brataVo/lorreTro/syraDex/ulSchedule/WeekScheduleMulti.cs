/*
 * A weekly schedule with type code "WM" that runs at one time of day on any set of weekdays. The
 * chosen days live in a seven-character string of '0' and '1' indexed by DayOfWeek. The seven day
 * properties read and rewrite it one character at a time, and WeekDays saves it as it is.
 * GetNextTime works out the next run for each chosen day with the same arithmetic as the
 * single-day weekly schedule and returns the earliest. The list text is rebuilt only when Time is
 * set, at construction and after GetValues, because the day setters do not refresh it.
 */
using System;
using System.Collections.Generic;
using brataVo.lorreTro.syraDex.ulAttributes;
using System.Windows.Forms;
using brataVo.talmeRen.syraDex.priteRia;
using brataVo.lorreTro.lanraNor;

namespace brataVo.lorreTro.syraDex.ulSchedule
{
    public class WeekScheduleMulti : Schedule
    {
        protected override void ResetAssociatedForm()
        { AssociatedForm = frmWeekScheduleMulti.Singleton; }

        /// <summary>
        /// Holds the time of day only. It is added to midnight for WeekTime and compared with the
        /// current time of day in the private GetNextTime.
        /// </summary>
        private TimeSpan m_tsHour = new TimeSpan();

        [DBField("SC_WM_Time")]
        public string WeekTime
        {
            get { return DateTime.Today.Add(m_tsHour).ToLongTimeString(); }
        }

        [DBField("SC_WM_Days")]
        public string WeekDays
        {
            get { return m_sWeekDays; }
        }


        [ExchangeValue]
        public TimeSpan Time
        {
            get { return m_tsHour; }
            set
            {
                m_tsHour = value;
                UpdateListItemProps();
            }
        }

        [ExchangeValue]
        public bool Sunday
        {
            get { return IsOn(DayOfWeek.Sunday); }
            set { SetOn(DayOfWeek.Sunday, value); }
        }

        [ExchangeValue]
        public bool Monday
        {
            get { return IsOn(DayOfWeek.Monday); }
            set { SetOn(DayOfWeek.Monday, value); }
        }

        [ExchangeValue]
        public bool Tuesday
        {
            get { return IsOn(DayOfWeek.Tuesday); }
            set { SetOn(DayOfWeek.Tuesday, value); }
        }

        [ExchangeValue]
        public bool Wednesday
        {
            get { return IsOn(DayOfWeek.Wednesday); }
            set { SetOn(DayOfWeek.Wednesday, value); }
        }

        [ExchangeValue]
        public bool Thursday
        {
            get { return IsOn(DayOfWeek.Thursday); }
            set { SetOn(DayOfWeek.Thursday, value); }
        }

        [ExchangeValue]
        public bool Friday
        {
            get { return IsOn(DayOfWeek.Friday); }
            set { SetOn(DayOfWeek.Friday, value); }
        }

        [ExchangeValue]
        public bool Saturday
        {
            get { return IsOn(DayOfWeek.Saturday); }
            set { SetOn(DayOfWeek.Saturday, value); }
        }

        /// <summary>
        /// Index 0 is Sunday and index 6 is Saturday, as in DayOfWeek. IsOn and SetOn need at least
        /// seven characters, and SetOn keeps only the first seven.
        /// </summary>
        private string m_sWeekDays = "0000000";
        public WeekScheduleMulti(string psName, BackupSolution pbsBackup)
            : this(pbsBackup.GetID("US_SCHEDULE"), "0000000", new TimeSpan(8, 0,0), psName, pbsBackup)
        {
            m_bIsNew = true;
            InsertValues();
        }

        public WeekScheduleMulti(int piID, string psWeekDays, TimeSpan ptsHour, string psName, BackupSolution pbsBackup)
            : base(piID, psName, "WM", pbsBackup)
        {
            base.ImageIndex = 3;
            m_iID = piID;
            Time = ptsHour;
            m_sWeekDays = psWeekDays;
            // This second refresh is needed because the Time setter above ran UpdateListItemProps
            // while the string still held its initial value with no day chosen, so the text would
            // read NO DAYS SELECTED.
            UpdateListItemProps();
        }

        private void UpdateListItemProps()
        {
            if (base.SubItems.Count == 1)
                base.SubItems.Add("");

            string sDays = Sunday ? "Sunday, " : "";
            sDays += Monday ? "Monday, " : "";
            sDays += Tuesday ? "Tuesday, " : "";
            sDays += Wednesday ? "Wednesday, " : "";
            sDays += Thursday ? "Thursday, " : "";
            sDays += Friday ? "Friday, " : "";
            sDays += Saturday ? "Saturday, " : "";

            if (sDays.Length > 0)
            {
                // Drops only the last comma of the list, for example the one after Monday in
                // "Sunday, Monday, ".
                sDays = sDays.Remove(sDays.LastIndexOf(","), 1);
                base.SubItems[1].Text = "Backup every " + sDays + " at " + WeekTime;
            }
            else
                base.SubItems[1].Text = "NO DAYS SELECTED";
        }

        /// <summary>
        /// The day setters do not update the list text, so it is rebuilt once after the base
        /// GetValues has run.
        /// </summary>
        protected override void GetValues()
        {
            base.GetValues();
            UpdateListItemProps();
        }

        private bool IsOn(DayOfWeek pdDay)
        {
            return m_sWeekDays[(int)pdDay] == '1';
        }
        private void SetOn(DayOfWeek pdDay, bool pbOn)
        {
            string sVal = pbOn ? "1" : "0";
            // Rebuilds the string around the one changed character. Example: "0000000" with
            // Tuesday (2) set gives "00" + "1" + "0000" = "0010000".
            m_sWeekDays = m_sWeekDays.Substring(0, (int)pdDay) + sVal + m_sWeekDays.Substring((int)pdDay + 1, 7 - ((int)pdDay + 1));
        }

        /// <summary>
        /// Uses the same steps as the single-day weekly schedule. If today's time has passed, the
        /// span gains a day and the count loses one, and a negative count wraps by 7. Example: now
        /// Tuesday 09:00 with Thursday at 08:00 gives 2 days and -1 hour, then 23 hours and 1 day,
        /// so Thursday 08:00.
        /// </summary>
        private DateTime GetNextTime(int iDayOfWeek, DateTime dtNow)
        {
            int iCurDayOfWeek = (int)dtNow.DayOfWeek;
            int iDaysToAdd = iDayOfWeek - iCurDayOfWeek;

            TimeSpan tsCurTime = dtNow.TimeOfDay;
            TimeSpan tsTime = Time;

            TimeSpan tsSpan = tsTime - tsCurTime;
            if (tsSpan < TimeSpan.Zero)
            {
                tsSpan = tsSpan.Add(TimeSpan.FromDays(1));
                iDaysToAdd--;
            }

            if (iDaysToAdd < 0) iDaysToAdd += 7;

            tsSpan = tsSpan.Add(TimeSpan.FromDays(iDaysToAdd));
            return dtNow.Add(tsSpan);
        }

        /// <summary>
        /// Takes the earliest result over the chosen days. With no day chosen it stays
        /// DateTime.MaxValue, which GetExecDates treats as no further run. Example: Monday and
        /// Thursday at 08:00 with now Tuesday 09:00 give next Monday and this Thursday, so Thursday
        /// 08:00 is returned.
        /// </summary>
        public override DateTime GetNextTime(DateTime dtNow)
        {
            DateTime dtMin = DateTime.MaxValue;

            for (int i = 0; i < 7; i++)
                if (IsOn((DayOfWeek)i))
                {
                    DateTime dtTime = GetNextTime(i, dtNow);
                    if (dtTime < dtMin)
                        dtMin = dtTime;
                }
            return dtMin;
        }
    }
}
