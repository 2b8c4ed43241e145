/*
 * Runs, on a worker thread, the backups whose schedule has the ID of the schedule passed to Start,
 * showing progress on the shared frmExecuteSchedule form. Start stores the schedule before
 * launching the thread, and StartExec reads it to choose the backups. StartExec splits the bar
 * into equal shares and runs the chosen backups in list order. Its finally block hides the form,
 * resets the main form's icon and mails collected error files.
 */
using System;
using System.IO;
using System.Collections;
using System.Threading;
using brataVo.talmeRen;
using brataVo.talmeRen.lanraNor;
using System.Windows.Forms;
using System.Web;
using System.Web.Mail;
using Jalsatia;

namespace brataVo.lorreTro.syraDex
{
	public class ExecuteSchedule
	{
		public delegate void UpdateProgressEventHandler(double pdProgress);
		public delegate void delExecuteScheduleClick();

		private Thread						m_tBackupExecution							= null;
		
		public double BackupProgress
		{
			set { m_fForm.BackupProgress = value; }
			get { return m_fForm.BackupProgress; }
		}
		public double BackupDetailProgress
		{
			set { m_fForm.BackupDetailProgress = value; }
			get { return m_fForm.BackupDetailProgress; }
		}

		public string CurrentBackup
		{
			set { m_fForm.CurrentBackup = value; }
			get { return m_fForm.CurrentBackup; }
		}

		private bool						m_bIsWorking								= false;
		private Schedule					m_sSchedule									= null;
		private frmExecuteSchedule			m_fForm										= frmExecuteSchedule.Singleton;
		private BackupSolution				m_bsBackup									= null;

		/// <summary>
		/// Progress already completed by finished backups in this schedule, from 0 to 1.
		/// </summary>
		private double						m_dBigProgress								= 0.0;
		private double						m_dOneBackup								= 1.0;

		public ExecuteSchedule(BackupSolution pbsBackup)
		{
			m_bsBackup																= pbsBackup;
		}
		public bool IsWorking
		{
			get { return m_bIsWorking; }
		}

		private void UpdateProgress(double pdProgress)
		{
			BackupDetailProgress												= pdProgress;
			// With 3 matching backups, one finished and a detail value of 0.5, the bar shows 1/3 +
			// 1/3 × 0.5, about 0.5.
			BackupProgress														= m_dBigProgress + (m_dOneBackup * pdProgress);
		}

		private void StartExec()
		{
			m_bIsWorking														= true;
			try
			{
				ArrayList alBackupsInSchedule									= new ArrayList();
				foreach(Backup backup in m_bsBackup.Backups)
				{
					// Backups are chosen by schedule ID alone, without the Executable flag Execute
					// uses; a backup with no schedule is skipped.
					if(backup.BackupSchedule != null && backup.BackupSchedule.ID == m_sSchedule.ID)
						alBackupsInSchedule.Add(backup);
				}
				DateTime dtNow													= DateTime.Now;
				string sTimeExtension											= GetTimeExtension(dtNow);

				m_bsBackup.LogFile												= Path.Combine(m_bsBackup.LogsFolder, string.Format("BkpLog{0}.txt", sTimeExtension));
				m_bsBackup.ErrorFile											= Path.Combine(m_bsBackup.LogsFolder, string.Format("ErrLog{0}.txt", sTimeExtension));
				if(alBackupsInSchedule.Count									!= 0)
				{
					m_dBigProgress												= 0;
					// Each matching backup gets an equal share of the bar. With no matches this
					// branch is skipped and the bar still jumps to 1.0 below.
					m_dOneBackup												= (1.0 / alBackupsInSchedule.Count);
					for(int i = 0; i < alBackupsInSchedule.Count; i++)
					{
						Backup backup											= (Backup)alBackupsInSchedule[i];
						CurrentBackup											= backup.Name;
						// Only progress is forwarded here; it is detached in finally so a failing
						// backup leaves no handler behind.
						backup.UpdateProgress									+= new Backup.UpdateProgressEventHandler(UpdateProgress);
						try
						{
							backup.Execute(dtNow);
						}
						finally
						{
							backup.UpdateProgress								-= new Backup.UpdateProgressEventHandler(UpdateProgress);
						}
						m_dBigProgress											= m_dOneBackup * (i + 1);
						BackupProgress											= m_dBigProgress;
					}
				}
				BackupProgress													= 1.0;
				BackupDetailProgress											= 1.0;
			}
			catch(Exception e)
			{
				Console.WriteLine(e.Message);
				// The failure shows on the Logs item, as a failed backup's error log does.
				if(!(e is ThreadAbortException))
					frmBackupManage.Singleton.BeginInvoke(new MethodInvoker(frmBackupManage.Singleton.SetErrorLogsIcons));
			}
			finally
			{
				// The form is hidden, the icon reset, the errors mailed and the busy flag cleared
				// after a failed or cancelled run too. The windows are changed on their own thread,
				// without waiting for it, as a cancel comes from that thread. A form the user has
				// closed has no window left to hide.
				if(m_fForm.IsHandleCreated)
					m_fForm.BeginInvoke(new MethodInvoker(m_fForm.Hide));
				frmBackupManage.Singleton.BeginInvoke(new MethodInvoker(frmBackupManage.Singleton.SetNormalIcon));
				if(m_bsBackup.ErrorAttachment.Count							!= 0)
				{
					SendMail();
					m_bsBackup.ErrorAttachment.Clear();
				}
				m_bIsWorking													= false;
			}
		}
		protected string GetTimeExtension(DateTime dtNow)
		{
			string sYear														= dtNow.Year.ToString("0000");
			string sMonth														= dtNow.Month.ToString("00");
			string sDay															= dtNow.Day.ToString("00");
			string sHour														= dtNow.Hour.ToString("00");
			string sMinute														= dtNow.Minute.ToString("00");
			string sSecond														= dtNow.Second.ToString("00");
			return sYear + sMonth + sDay + sHour + sMinute + sSecond;
		}

		public void Start(Schedule s)
		{
			// The schedule is stored before the thread starts because StartExec reads it to select
			// backups.
			m_sSchedule															= s;
			BackupProgress														= 0;
			BackupDetailProgress												= 0;
			m_tBackupExecution													= new Thread(new ThreadStart(StartExec));
			m_tBackupExecution.Start();
		}
		/// <summary>
		/// Aborts the worker; its finally block hides the form and clears IsWorking.
		/// </summary>
		public void Cancel()
		{
			if (m_tBackupExecution												!= null) m_tBackupExecution.Abort();
		}

		protected void SendMail()
		{
      // Same message as the manual run, but each error file is attached UU-encoded.
      MailMessage m															= new MailMessage();
		 
			foreach(string s in m_bsBackup.ErrorAttachment)
			{
				MailAttachment ma												= new MailAttachment(s, MailEncoding.UUEncode);
				m.Attachments.Add(ma);
			}
			m.To																= frmSettings.Singleton.DefaultMail;
			m.From																= "info@backupmailer.example";
			m.Subject															= "Error has occured while brataVo MANGER execution";
			m.BodyFormat														= MailFormat.Html;

 			string sMailBody													=
				"<html>\r\n" +
				"<body>\r\n" +
				"<h2>Dear " + frmSettings.Singleton.UserName + "</h2>\r\n" +
				"<p>An error has occurred while the brataVo Manager has been working. Please check the error log attached to this e-mail. Check the option for generating log files if you want. You can set up this option in the Settings form on the Logs tab.\r\n" +
				"<p>Have a nice work with <b>brataVo Manager</b> </p>\r\n" +
				"<p>Thank you for using it.</p>\r\n" +
				"</body>\r\n" +
				"</html>";
			m.Body																= sMailBody;

			// Only HttpException is caught and written to the console; any other exception from
			// sending propagates into StartExec's finally block.
			try
			{
				SmtpMail.SmtpServer												= frmSettings.Singleton.SMTP;
				SmtpMail.Send(m);
			}
			catch(HttpException e)
			{
				Console.WriteLine("Error while sending mail " + e.Message);
			}
		}
	}
}
