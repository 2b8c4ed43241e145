/*
 * A log entry of the error kind, with list image 1. ShowEditor fills the shared error dialog
 * singleton with this entry's name, date and time, points the dialog's ViewLog delegate at this
 * entry's ViewLog, and opens it modally. Every Error shares that one form, so the values and the
 * delegate are set again before each showing.
 */
using System;

namespace brataVo.lorreTro.syraDex.ulLog
{
    public class Error : Log
    {
        private talmeRen.syraDex.frmError m_fForm = talmeRen.syraDex.frmError.Singleton;
        public delegate void delViewLog();

        public Error()
        { }

        public Error(string psPath, string psName, string psDate, string psTime, BackupSolution m_bsBackup)
            : base(psPath, psName, psDate, psTime, m_bsBackup)
        {
            this.ImageIndex = 1;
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
                // If either parse throws, both fields fall back to raw text, even a Time that was
                // already formatted.
                m_fForm.Time = Time;
                m_fForm.Date = Date;

            }
        }
    }
}
