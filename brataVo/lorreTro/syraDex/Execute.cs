/*
 * Runs every backup marked Executable on a worker thread and mirrors its progress and its byte and
 * file counts into the shared frmExecute form. The form's Execute and Cancel buttons call Start
 * and Cancel. Start launches StartExec, which names this run's log files from a single timestamp
 * and runs the backups in list order with this object's handlers attached. StartExec then mails
 * any collected error files and calls EndExec to restore the buttons. Each executable backup gets
 * an equal share of the overall bar, and the running backup's own progress fills its share.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using brataVo.talmeRen.lanraNor;
using System.Web;
using System.Web.Mail;
using Jalsatia;

namespace brataVo.lorreTro.syraDex
{
	public class Execute
	{
		private Thread						m_tBackupExecution							= null;
		private frmExecute					m_fForm										= frmExecute.Singleton;


		public delegate void OnShowEventHandler();

		public delegate void ShowDetailTextEventHandler(string psText);

		public delegate void UpdateProgressEventHandler(double pdProgress);

		public delegate void delExecuteClick();

		public delegate void delCancelClick();

		private BackupSolution				m_bsBackup									= null;

		/// <summary>
		/// Progress already completed by finished backups, from 0 to 1.
		/// </summary>
		private double						m_dBigProgress								= 0.0;
		/// <summary>
		/// Share of the overall bar for one backup: 1 divided by the number of executable backups.
		/// </summary>
		private double						m_dOneBackup								= 1.0;

		private long						m_lBytesSourceTransfered					= 0;
		private long						m_lBytesDestTransfered						= 0;
		/// <summary>
		/// These two count files despite the i prefix; they are long like the byte totals.
		/// </summary>
		private long						m_iFilesSourceTransfered					= 0;
		private long						m_iFilesDestTransfered						= 0;

		private bool						m_bIsWorking								= false;

		public Execute(BackupSolution pbsBackup)
		{
			this.m_bsBackup															= pbsBackup;
			m_fForm.ExecuteClick													+= new delExecuteClick(Start);
			m_fForm.CancelClick														+= new delCancelClick(Cancel);
			m_fForm.Showing															+= new OnShowEventHandler(ShowAllBackups);
			m_fForm.ExecuteButtonEnabled											= true;
			m_fForm.CancelButtonEnabled												= false;
			ShowAllBackups();
		}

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
		public string CurrentDetail
		{
			set { m_fForm.CurrentDetail = value; }
			get { return m_fForm.CurrentDetail; }
		}

		/// <summary>
		/// With 4 executable backups and two finished, m_dBigProgress is 0.5 and each share is
		/// 0.25, so a detail value of 0.5 shows 0.5 + 0.125 = 0.625 overall.
		/// </summary>
		private void UpdateProgress(double pdProgress)
		{
			BackupDetailProgress												= pdProgress;
			BackupProgress														= m_dBigProgress + (m_dOneBackup * pdProgress);
		}
		private void ShowDetailText(string psText)
		{
			CurrentDetail														= psText;
		}
		/// <summary>
		/// Adds this step's counts to the run totals and shows the saving as a fraction. For
		/// example 1000 source bytes written as 250 destination bytes give 1 - 0.25 = 0.75.
		/// </summary>
		private void ByteTransfer(long plBytesSource, long plBytesDest)
		{
			m_lBytesSourceTransfered											+= plBytesSource;
			m_lBytesDestTransfered												+= plBytesDest;
			m_fForm.BackupSourceBytesTranfered									= m_lBytesSourceTransfered;
			m_fForm.BackupDestBytesTranfered									= m_lBytesDestTransfered;

			double dCompress													= 0;
			// When destination bytes are not below source bytes the ratio stays 0. This includes
			// the all-zero start, so no division by zero occurs.
			if(m_lBytesDestTransfered										< m_lBytesSourceTransfered)
				dCompress														= 1.0 - ((double)m_lBytesDestTransfered / (double)m_lBytesSourceTransfered);

			m_fForm.Compress													= dCompress;

		}
		private void FileTransfer(int piFilesSource, int piFilesDest)
		{
			m_iFilesSourceTransfered											+= piFilesSource;
			m_iFilesDestTransfered												+= piFilesDest;
			m_fForm.BackupSourceFilesTranfered									= m_iFilesSourceTransfered;
			m_fForm.BackupDestFilesTranfered									= m_iFilesDestTransfered;
		}

		public bool IsWorking
		{
			get { return m_bIsWorking; }
		}

		private void ResetParams()
		{
			this.BackupProgress													= 0;
			this.BackupDetailProgress											= 0;
			m_lBytesSourceTransfered											= 0;
			m_lBytesDestTransfered												= 0;
			m_iFilesSourceTransfered											= 0;
			m_iFilesDestTransfered												= 0;
			// The zero-count calls push the cleared totals and a zero ratio to the form.
			ByteTransfer(0, 0);
			FileTransfer(0, 0);
			m_fForm.ExecuteStart();
		}
		private void StartExec()
		{
			m_bIsWorking														= true;
			bool bNoBackups														= true;
			bool bBackupsExecuted												= false;
			try
			{
				ResetParams();
				DateTime dNow													= DateTime.Now;
				// One timestamp names both log files and is passed to every backup in this run.
				string sTimeExtension											= GetTimeExtension(dNow);

				m_bsBackup.LogFile												= Path.Combine(m_bsBackup.LogsFolder, string.Format("BkpLog{0}.txt", sTimeExtension));
				m_bsBackup.ErrorFile											= Path.Combine(m_bsBackup.LogsFolder, string.Format("ErrLog{0}.txt", sTimeExtension));
				if(m_bsBackup.Backups.Count										!= 0)
				{
					m_dBigProgress												= 0;
					int iBackupsExecutable										= 0;
					for(int i = 0; i < m_bsBackup.Backups.Count; i++)
						if(m_bsBackup.Backups[i].Executable)					iBackupsExecutable++;
					if(iBackupsExecutable										> 0)
					{
						// The share counts only Executable backups, so skipped ones take no room
						// on the bar.
						m_dOneBackup											= (1.0 / iBackupsExecutable);
						int iBackupsExecuted									= 0;
						for(int i = 0; i < m_bsBackup.Backups.Count; i++)
						{
							Backup b											= (Backup)m_bsBackup.Backups[i];
							if(b.Executable)
							{
								CurrentBackup									= b.Name;
								CurrentDetail									= "Starting backup " + b.Name;
								// Handlers are attached for this backup only and removed in
								// finally, so a backup that throws does not keep reporting into
								// this object.
								b.ShowDetailText								+= new Backup.ShowDetailTextEventHandler(ShowDetailText);
								b.UpdateProgress								+= new Backup.UpdateProgressEventHandler(UpdateProgress);
								b.ByteTransfer									+= new Backup.ByteTransferEventHandler(ByteTransfer);
								b.FileTransfer									+= new Backup.FileTransferEventHandler(FileTransfer);
								try
								{
									b.Execute(dNow);
								}
								finally
								{
									b.ShowDetailText							-= new Backup.ShowDetailTextEventHandler(ShowDetailText);
									b.UpdateProgress							-= new Backup.UpdateProgressEventHandler(UpdateProgress);
									b.ByteTransfer								-= new Backup.ByteTransferEventHandler(ByteTransfer);
									b.FileTransfer								-= new Backup.FileTransferEventHandler(FileTransfer);
								}
								// Setting progress from the count of finished backups fixes any
								// rounding the detail updates left behind.
								m_dBigProgress									= m_dOneBackup * (iBackupsExecuted + 1);
								BackupProgress									= m_dBigProgress;
								CurrentDetail									= "Backup " + b.Name + " finished";
								iBackupsExecuted++;
							}
						}
						CurrentBackup											= "All backups finished";
						CurrentDetail											= "";
						BackupProgress											= 1.0;
						BackupDetailProgress									= 1.0;
						bBackupsExecuted										= true;
						bNoBackups												= false;

					}
				}
			}
			catch(Exception e)
			{
				// After a cancel, the runtime raises ThreadAbortException again at the end of this
				// catch block, so the lines below do not run on this thread. In that case Cancel
				// calls EndExec itself.
				Console.WriteLine(e.Message);
				// A failed run is reported as such, not as a run without backups; a cancelled
				// run is not a failure.
				bNoBackups														= false;
				if(!(e is ThreadAbortException))
					MessageBox.Show("Execution of the selected backups failed: " + e.Message, "brataVos Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// Error files collected by the backups are mailed once and the list cleared, so the
			// next run does not send them again.
			if(m_bsBackup.ErrorAttachment.Count								!= 0)
			{
				SendMail();
				m_bsBackup.ErrorAttachment.Clear();
			}
			EndExec();
			if(bBackupsExecuted)
			{
				if(m_bsBackup.Settings.ShowInfoMessageBoxes)
					MessageBox.Show("Executon of all selected backups finished!", "brataVos Manager", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			// Still true only when the list was empty or nothing was Executable, and no exception
			// occurred.
			if(bNoBackups) 
				MessageBox.Show("No backups to execute", "brataVos Manager", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
		private void EndExec()
		{
			// Also used by Cancel. Clearing LogFile before LoadLogs means no log stays in use once
			// the run has ended.
			m_fForm.ExecuteEnd();
			m_bsBackup.LogFile													= "";
			m_bsBackup.LoadLogs();
			m_fForm.ExecuteButtonEnabled										= true;
			m_fForm.CancelButtonEnabled											= false;
			m_bIsWorking														= false;

		}
		public void Start()
		{
			m_fForm.ExecuteButtonEnabled										= false;
			m_fForm.CancelButtonEnabled											= true;
			// A new thread is made for each start; the buttons are switched first so a second
			// click cannot start a parallel run.
			m_tBackupExecution													= new Thread(new ThreadStart(StartExec));
			m_tBackupExecution.Start();
		}
		/// <summary>
		/// Parameterless form of Cancel, matching the form's delCancelClick signature; it always
		/// shows the message.
		/// </summary>
		private void Cancel()
		{
			Cancel(true);
		}
		public void Cancel(bool pbShowMessage)
		{
			// Abort ends the worker, and EndExec then restores the form without waiting for that
			// thread.
			if (m_tBackupExecution												!= null) m_tBackupExecution.Abort();
			EndExec();
			if(pbShowMessage && m_bsBackup.Settings.ShowInfoMessageBoxes)
				MessageBox.Show("Executon of the selected backups has been aborted!", "brataVos Manager", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
		/// <summary>
		/// Builds a 14-digit stamp: year padded to 4 digits, then month, day, hour, minute and
		/// second each padded to 2, so month 3 gives "03".
		/// </summary>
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

		private void ShowAllBackups()
		{
			m_fForm.ClearBackups();
			// Lists every backup, executable or not; the constructor calls this, and so does each
			// Showing event of the form.
			foreach(Backup b in m_bsBackup.Backups)
			{
				m_fForm.AddBackup(b.ExecuteItem);
			}
		}

		protected void SendMail()
		{
      MailMessage m															= new MailMessage();
		 
			// Each path in ErrorAttachment is attached as its own file.
			foreach(string s in m_bsBackup.ErrorAttachment)
			{
				MailAttachment ma												= new MailAttachment(s);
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
			// sending reaches the caller.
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
