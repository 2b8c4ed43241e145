/*
 * A schedule with type code "O" that runs a single time, at a stored date and time. The value is
 * saved as separate short date and long time strings through Date and Time, and the second list
 * sub-item shows it as full date and time text. GetNextTime returns that moment only while it is
 * still ahead.
 */
using System;
using brataVo.lorreTro.syraDex.ulAttributes;
using brataVo.lorreTro.syraDex;
using brataVo.talmeRen.syraDex.priteRia;

namespace brataVo.lorreTro.syraDex.ulSchedule
{
    public class OnceSchedule : Schedule
    {
        protected override void ResetAssociatedForm()
        { AssociatedForm = frmOnceSchedule.Singleton; }

        private DateTime m_dtTime;

        [ExchangeValue]
        public DateTime DateAndTime
        {
            get { return m_dtTime; }
            set
            {
                m_dtTime = value;
                UpdateListItemProps();
            }
        }

        [DBField("SC_O_Date")]
        public string Date
        {
            get { return m_dtTime.ToShortDateString(); }
        }
        [DBField("SC_O_Time")]
        public string Time
        {
            get { return m_dtTime.ToLongTimeString(); }
        }

        /// <summary>
        /// A new schedule defaults to the current moment, so GetNextTime gives it no run for any
        /// dtNow taken at or after its creation until DateAndTime is changed.
        /// </summary>
        public OnceSchedule(string psName, BackupSolution pbsBackup)
            : this(pbsBackup.GetID("US_SCHEDULE"), DateTime.Now, psName, pbsBackup)
        {
            m_bIsNew = true;
            InsertValues();
        }

        public OnceSchedule(int piID, DateTime pdtDate, string psName, BackupSolution pbsBackup)
            : base(piID, psName, "O", pbsBackup)
        {
            m_iID = piID;
            DateAndTime = pdtDate;

            base.ImageIndex = 0;
        }

        private void UpdateListItemProps()
        {
            if (base.SubItems.Count == 1)
                base.SubItems.Add("");
            base.SubItems[1].Text = "Only one backup on " + DateAndTime.ToString();
        }

        public override DateTime GetNextTime(DateTime dtNow)
        {
            // The comparison is strict: at or after the stored time the result is
            // DateTime.MaxValue, which ends GetExecDates at its first step.
            if (m_dtTime > dtNow)
                return m_dtTime;
            else
                return DateTime.MaxValue;
        }
    }
}
