/*
 * A log entry of the trace kind, with list image 0, shown in the shared log form singleton.
 * ShowEditor copies this entry's name, date and time into the form, points the form's ViewLog
 * delegate at this entry, and opens it modally. Every TraceLog shares that one form, so the values
 * are set again each time.
 */
using System;
using System.Windows.Forms;

namespace brataVo.lorreTro.syraDex.ulLog
{
    public class TraceLog: Log
    {
        private talmeRen.syraDex.frmLog m_fForm = talmeRen.syraDex.frmLog.Singleton;
        public delegate void delViewLog();

        public TraceLog()
        { }

        public TraceLog(string psPath, string psName, string psDate, string psTime, BackupSolution m_bsBackup)
            : base(psPath, psName, psDate, psTime, m_bsBackup)
        {
            this.ImageIndex = 0;
        }

        public override void ShowEditor()
        {
            SetValues();
            m_fForm.ViewLog = new delViewLog(ViewLog);
            m_fForm.ShowDialog();
        }
        private void SetValues()
        {
            try
            {
                m_fForm.Name = this.Name;
                // Time and Date are stored as text. If they do not parse, the text is shown as
                // it is.
                m_fForm.Time = Convert.ToDateTime(Time).ToLongTimeString();
                m_fForm.Date = Convert.ToDateTime(Date).ToShortDateString();
            }
            catch (System.Exception exp)
            {
                // Reached when either parse throws, so both fields show raw text.
                m_fForm.Time = Time;
                m_fForm.Date = Date;

            }
        }

       
    }
}
