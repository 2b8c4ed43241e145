/*
 * Runs an external export tool for one database user, writing a dump file into a timestamped
 * folder under Destination and optionally zipping it. Execute reads the log flags from settings,
 * runs the tool with stdin closed, and captures stderr. TempLog or ErrorTempLog then shapes a
 * temporary log from the exit code or failure. CreateLogFile and CreateErrorFile merge that log
 * into the solution's shared log and error files, after which Execute deletes it. The same backup
 * is shown in three list-view items, which Update keeps in step with Name, Username, Database and
 * Destination.
 */
using System;
using System.IO;
using System.Collections;

using brataVo.lorreTro.syraDex;
using brataVo.lorreTro.syraDex.ulAttributes;
using brataVo.talmeRen.syraDex;
using brataVo.talmeRen;



using System.Windows.Forms;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;
using System.Diagnostics;
using brataVo.lorreTro.syraDex.ulSchedule;

namespace brataVo.lorreTro.syraDex.brataVo 
{
	/// <summary>
	/// Summary description for OracleDBBackup.
	/// </summary>
	public class OracleDBBackup:DBBackup
	{
		#region Overrides

		protected override void ResetAssociatedForm()
		{
			AssociatedForm = frmOracleDBBackup.Singleton;
		}

		public override string TypeDB
		{
			get
			{
				return "ORC";
			}
		}

		#endregion

		[ExchangeValue()]
		public string DefaultPath
		{
			get
			{
				return m_bsBackup.LogsFolder;
			}
			set
			{}
		}

		/// <summary>
		/// These flags are reloaded from settings at the start of every Execute, and TempLog reads
		/// them. bErrorLogCreated is also raised by TempLog for exit codes 2 and 3, so Execute must
		/// check it only after TempLog has run.
		/// </summary>
		private bool bDetails=false;
		private bool bSummary=false;
		private bool bLog=false;
		private bool bErrorLogCreated=false;

		/// <summary>
		/// Builds a new backup with placeholder server, user and tool path. It then marks it new
		/// and inserts its values.
		/// </summary>
		public OracleDBBackup(BackupSolution pbsBackup):this(pbsBackup.GetID("US_BACKUP"),
			"",
			pbsBackup.Settings.DefaultDestinationDir,
			"New Oracle Server",
			"User",
			"",
			@"E:\oracle\ora92\bin\EXP.exe",
			false,
			null,
			pbsBackup)
		{
			m_bIsNew = true;
			InsertValues();
		}
	
		public OracleDBBackup(int piID, 
			string psName, 
			string psDestination, 
			string psDatabase, 
			string psUsername,
			string psPassword,
			string psBackupTool,
			bool pbZip,
			Schedule pscSchedule,
			BackupSolution pbsBackup) : base(piID,psName,psDestination,psDatabase,psUsername,psPassword,psBackupTool,pbZip,pscSchedule,pbsBackup)
		{
			base.StateImageIndex=2;
			UpdateListViewItem();
		}

		protected override void GetValues()
		{
			base.GetValues ();
			UpdateListViewItem();
		}

		/// <summary>
		/// Handlers are attached only while none is attached yet, so calling SetValues repeatedly
		/// does not stack duplicate subscriptions.
		/// </summary>
		protected override void SetValues()
		{
			(AssociatedForm as frmOracleDBBackup).ClearSchedules();
			AddSchedulesToCombo();
			if((AssociatedForm as frmOracleDBBackup).EditSchedule == null)
				(AssociatedForm as frmOracleDBBackup).EditSchedule += new delEditSchedule(EditScheduleFromCombo);
			if(frmSchedulesToolbar.Singleton.ScheduleToOracleBkpCombo==null)
				frmSchedulesToolbar.Singleton.ScheduleToOracleBkpCombo += new delScheduleToOracleBkpCombo(AddSchedulesToCombo);
			base.SetValues ();
		}

		/// <summary>
		/// Adds every schedule in the solution to the form's combo as a name and ID pair.
		/// </summary>
		private void AddSchedulesToCombo()
		{
			foreach(DictionaryEntry deEntry in m_bsBackup.Schedules)
					(AssociatedForm as frmOracleDBBackup).AddScedule((deEntry.Value as Schedule).ScheduleName,(deEntry.Value as Schedule).ID);
		}

		public override string ToString()
		{
			return "Oracle backup: "+Name+" for user "+Username+" on server "+Database;
		}

		/// <summary>
		/// Makes sure there are three columns before writing them. With the defaults, the row reads
		/// Name, "User@New Oracle Server", Destination.
		/// </summary>
		protected override void Update(ListViewItem plviBackup,bool pbUpdateStateImage)
		{
			if(plviBackup.SubItems.Count==1)
			{
				plviBackup.SubItems.Add("");
				plviBackup.SubItems.Add("");
			}
			plviBackup.SubItems[0].Text=Name;
			plviBackup.SubItems[1].Text=Username+"@"+Database;
			plviBackup.SubItems[2].Text=Destination;
			if(pbUpdateStateImage)
				plviBackup.StateImageIndex=base.StateImageIndex;
		}

		/// <summary>
		/// All three items get the same text, but only the scheduled item also copies the state
		/// image.
		/// </summary>
		protected override void UpdateListViewItem()
		{
			Update(this,false);
			Update(m_lviExecuteItem,false);
			Update(m_lviScheduledItem,true);
		}

		public override void Execute(DateTime pdtTimeNow)
		{
			bDetails=m_bsBackup.Settings.OracleDetails;
			bSummary=m_bsBackup.Settings.OracleSummary;
			bLog=m_bsBackup.Settings.Log;
			bErrorLogCreated=false;

			if(UpdateProgress!=null)
				UpdateProgress(0);

			string sTempLog;

			string sTimeExtension;

			sTimeExtension = GetTimeExtension(pdtTimeNow);

			// The temp log sits in LogsFolder as logORC plus the time extension, and the tool
			// writes into it through the LOG parameter.
			sTempLog = Path.Combine(m_bsBackup.LogsFolder, string.Format("logORC{0}.txt",sTimeExtension));


			string sBackupFolder, sDumpFile,sToExport,sToExportZip, sParameters;
			string sTargetFile;
			if(Directory.Exists(Destination))
			{
				// The output folder is Destination\timeExtension\Name; it is created only after
				// Destination is confirmed to exist.
				sBackupFolder=Path.Combine(Destination,sTimeExtension,Name);
			
				Directory.CreateDirectory(sBackupFolder);

				// The dump name is relative, so it resolves against the working directory,
				// sBackupFolder. sToExport has the same text and serves as the entry name inside
				// the zip.
				sDumpFile = string.Format("{0}_{1}.dmp",Username,sTimeExtension);
				sToExport = string.Format("{0}_{1}.dmp",Username,sTimeExtension);
				sToExportZip = string.Format("{0}_{1}",Username,sTimeExtension)+".zip";
				


				// Credentials are passed inline on the command line; the dump file is relative,
				// while the log path is absolute.
				sParameters = string.Format("userid={0}/{1}@{2} file='{3}' LOG='{4}'",Username,Password,Database,sDumpFile,sTempLog);

				// Execute the export tool Oracle EXP.EXE
				if(UpdateProgress!=null)
					UpdateProgress(0.10);
				System.Diagnostics.Process prMyProcess=new Process();
				prMyProcess.StartInfo.FileName=BackupTool;
				prMyProcess.StartInfo.WorkingDirectory= sBackupFolder;
				prMyProcess.StartInfo.Arguments=sParameters;
				prMyProcess.StartInfo.CreateNoWindow=true;
				prMyProcess.StartInfo.RedirectStandardOutput=true;
				prMyProcess.StartInfo.UseShellExecute=false;
				prMyProcess.StartInfo.RedirectStandardInput = true;
				prMyProcess.StartInfo.RedirectStandardError = true;

				if(File.Exists(BackupTool))
				{
					bool bErrorInProcess=false;
					int iExitCode=-1;
					string sProcessOutPut="";
					try
					{
						prMyProcess.Start();
						//Send null input so Exe doesn't wait for user answers
						prMyProcess.StandardInput.Close();
						// Stdout is read in the background and dropped, so the tool cannot block on it.
						prMyProcess.BeginOutputReadLine();
						//Read output from process:
						sProcessOutPut=prMyProcess.StandardError.ReadToEnd();
						// Stderr is read to the end before WaitForExit; waiting first could stall
						// if the tool fills the pipe.
						prMyProcess.WaitForExit();
						iExitCode=prMyProcess.ExitCode;
					}
					catch(Exception esException)
					{
						ErrorTempLog(sTempLog,pdtTimeNow,esException.Message);
						bErrorInProcess=true;
						bErrorLogCreated = true;
					}
					if(!bErrorInProcess)
					{
						// If the tool wrote no log of its own, its captured stderr becomes the
						// log, so TempLog always has a file to build on.
						if(!File.Exists(sTempLog))
						{
							using (StreamWriter swWriter = File.AppendText(sTempLog))
							{
								swWriter.Write(sProcessOutPut);
								swWriter.Close();
							}
							TempLog(sTempLog,pdtTimeNow,iExitCode);
						}
						else
							TempLog (sTempLog,pdtTimeNow,iExitCode);
					}
					sTargetFile=Path.Combine(sBackupFolder,sDumpFile);

					// The -1 values stay only when ByteTransfer has no subscriber, since the sizes
					// are measured only then.
					long lFileLengthBefore = -1;
					long lFileLengthAfter = -1;

					if(File.Exists(sTargetFile) && ByteTransfer!=null)
					{
						FileStream fsTargetFile = File.Open(sTargetFile,FileMode.Open,FileAccess.Read,FileShare.ReadWrite);
						lFileLengthBefore = fsTargetFile.Length;
						fsTargetFile.Close();
					}


					// With zipping on, the dump is packed into Username_ext.zip in the same folder
					// and then deleted. ByteTransfer then receives the dump size before and the
					// zip size after. Without zipping, it gets the dump size twice.
					if(File.Exists(sTargetFile) && Zip)
					{
						Zip zip = new Zip();
						string sTargetFolder = sBackupFolder+Path.DirectorySeparatorChar;
						string sTargetZip = sToExportZip;
						zip.CreateZipFile(sTargetFolder,sTargetZip);
						zip.AddFile(Path.Combine(sBackupFolder,sDumpFile), sToExport);
						zip.Finish();
						File.Delete(Path.Combine(sBackupFolder,sDumpFile));

						if(ByteTransfer!=null)
						{
							sTargetFile = sTargetFolder+sTargetZip;

							FileStream fsTargetZip = File.Open(sTargetFile,FileMode.Open,FileAccess.Read,FileShare.ReadWrite);
							lFileLengthAfter = fsTargetZip.Length;
							fsTargetZip.Close();

							ByteTransfer (lFileLengthBefore,lFileLengthAfter);
						}

					}
					else if(File.Exists(sTargetFile) && ByteTransfer!=null)
						ByteTransfer (lFileLengthBefore,lFileLengthBefore);

					// The file counter is reported after every run of the tool, whether or not a
					// dump was produced.
					if(FileTransfer!=null)
						FileTransfer(0,1);

				}
				else
				{
					string sError = string.Format("Could not find apropriate export tool.The EXP.EXE tool that is placed in [drive]:oracle\\ora92\\bin folder needs to be used .");
					ErrorTempLog(sTempLog,pdtTimeNow,sError);
					bErrorLogCreated = true;
				}
			}
			else 
			{
				string sError = string.Format("Could not find destination folder, bad path selection .");
				ErrorTempLog(sTempLog,pdtTimeNow, sError);
				bErrorLogCreated = true;
			}

			// The temp log is merged on every path, including errors. Error runs are also appended
			// to the error file and refresh the error icons before the temp log is removed.
			CreateLogFile(sTempLog);

			if(bErrorLogCreated)
			{
				CreateErrorFile(sTempLog);
				frmBackupManage.Singleton.SetErrorLogsIcons();
			}

			if(File.Exists(sTempLog))
				File.Delete(sTempLog);

			if(UpdateProgress!=null)
				UpdateProgress(1);
		}

		/// <summary>
		/// Exit codes 0 to 3 pick the header and status lines; any other code leaves both empty.
		/// Codes 2 and 3 flag the run as an error.
		/// </summary>
		private void TempLog(string psLogFile, DateTime pdtTime,int piExitCode)
		{
			string sBack="";
			string sLine = string.Format("------------------------------------------------------------------------------------------------------------------------");

			string sCommentary="";
			string sState="";

			switch(piExitCode)
			{
				case 0:
				{
					sCommentary = string.Format("> Successful ORACLE backup with name {3} made for user : {0}@{1} , executed on {2} .",Username,Database,pdtTime,Name);
					sState = "Export terminated successfully";
					break;
				}
				case 1:
				{
					sCommentary = string.Format("> Execution exited successifully with WARNINGS for ORACLE backup with name {3} made for user : {0}@{1} , executed on {2} .",Username,Database,pdtTime,Name);
					sState = "Export terminated successfully with warnings.";
					break;
				}
				case 2:
				{
					sCommentary = string.Format("> Execution exited UNSUCCESSIFULLY for ORACLE backup with name {3} made for user : {0}@{1} , executed on {2} .",Username,Database,pdtTime,Name);
					sState = "Export terminated unsuccessfully.";
					bErrorLogCreated = true;
					break;
				}
				case 3:
				{
					sCommentary = string.Format("> Execution encountered a FATAL ERROR for ORACLE backup with name {3} made for user : {0}@{1} , executed on {2} .",Username,Database,pdtTime,Name);
					sState = "Export caused fatal error.";
					bErrorLogCreated = true;
					break;
				}
			}

			if(bLog)
			{
				if(bDetails)
				{
					// Details mode rebuilds the log with a header on top. The log is copied to a
					// _temp file, rewritten with the header, and the copied lines are appended
					// back. When summary is off, a closing separator follows.
					sBack=psLogFile.Replace(".txt","_temp.txt");
					File.Copy (psLogFile,sBack);

					using (StreamWriter swWriter = File.CreateText(psLogFile))
					{
						swWriter.WriteLine();
						swWriter.WriteLine (sCommentary);
						swWriter.WriteLine(sLine);
						swWriter.Close();
					}
					StreamReader srReader = File.OpenText(sBack);

					string sFileLogLine;
					sFileLogLine = srReader.ReadLine();
					while(sFileLogLine!=null)
					{
						using (StreamWriter swWriter = File.AppendText(psLogFile))
						{
							swWriter.WriteLine(sFileLogLine);
							sFileLogLine =srReader.ReadLine();

							if(sFileLogLine==null && !bSummary)
							{
								swWriter.WriteLine();
								swWriter.WriteLine(sLine);
							}

						}
					}
					srReader.Close();
					File.Delete(sBack);
				}

				// Write log
				if(bSummary && bDetails)
				{
					using (StreamWriter swWriter = File.AppendText(psLogFile))
					{
						swWriter.WriteLine();
						swWriter.WriteLine("**********************************************************************************************************************");
						swWriter.WriteLine();
						swWriter.WriteLine(sState);
						swWriter.WriteLine(sLine);
						swWriter.Close();				
					}
				}
				else if (bSummary && !bDetails)								// if user wanted just the summary
				{
					using (StreamWriter swWriter = File.CreateText(psLogFile))
					{
						swWriter.WriteLine();
						swWriter.WriteLine(sCommentary);
						swWriter.WriteLine(sLine);
						swWriter.WriteLine(sState);
						swWriter.WriteLine(sLine);
						swWriter.Close();				
					}
				}
			}

		}

		
		/// <summary>
		/// Overwrites the temp log with an error header and the message; anything the tool wrote
		/// there is lost.
		/// </summary>
		private void ErrorTempLog(string psLogFile, DateTime pdtTime, string psError)
		{
			string sLine = string.Format("------------------------------------------------------------------------------------------------------------------------");
			string sError = string.Format("> ERROR made by ORACLE BACKUP with name : {0} made on {1} for user {2}@{3} .",Name,pdtTime,Username,Database);

			using (StreamWriter swWriter = File.CreateText(psLogFile))
			{
				swWriter.WriteLine();
				swWriter.WriteLine(sError);
				swWriter.WriteLine(sLine);
				swWriter.WriteLine(psError);
				swWriter.WriteLine(sLine);
				swWriter.Close();
			}
		}



		/// <summary>
		/// Appends the temp log line by line to an existing error file. Otherwise it copies the log
		/// to create the error file and registers it as an attachment, which happens only on first
		/// creation.
		/// </summary>
		private void CreateErrorFile(string psLogFile)
		{
			if(File.Exists(m_bsBackup.ErrorFile))
			{
				StreamReader srReader = File.OpenText(psLogFile);

				string sLogLine;

				sLogLine=srReader.ReadLine();

				while(sLogLine!=null)
				{
					using (StreamWriter swWriter = File.AppendText(m_bsBackup.ErrorFile))
					{
						swWriter.WriteLine(sLogLine);
						sLogLine=srReader.ReadLine();
					}
				}
				srReader.Close();
			}
			else
			{
				File.Copy(psLogFile,m_bsBackup.ErrorFile);
				m_bsBackup.ErrorAttachment.Add(m_bsBackup.ErrorFile);
			}
		}
	
		/// <summary>
		/// Merges only when logging is on and details or summary is selected; otherwise the shared
		/// log stays unchanged.
		/// </summary>
		private void CreateLogFile(string psLogFile)
		{
			if(bLog)
			{
				if(bDetails || bSummary)
				{
					if(File.Exists(m_bsBackup.LogFile))
					{
						StreamReader srReader = File.OpenText(psLogFile);

						string sLogLine;

						sLogLine=srReader.ReadLine();

						while(sLogLine!=null)
						{
							using (StreamWriter swWriter = File.AppendText(m_bsBackup.LogFile))
							{
								swWriter.WriteLine(sLogLine);
								sLogLine=srReader.ReadLine();
							}
						}
						srReader.Close();
					}
					else

						File.Copy(psLogFile,m_bsBackup.LogFile);
				}
			}
		}
	}
}
