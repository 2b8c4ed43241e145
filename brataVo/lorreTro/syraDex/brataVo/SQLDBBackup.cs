/*
 * Runs one SQL Server backup job through an external maintenance tool and keeps its list-view rows
 * and edit form in step with its settings. Execute reads the log settings into the four flag
 * fields, builds a time-stamped folder, runs the tool, and has TempLog or ErrorTempLog fill a
 * per-run temp log. It then optionally zips the .bak files and reports sizes and counts through
 * the ByteTransfer and FileTransfer handlers. Finally, CreateLogFile and CreateErrorFile merge
 * that temp log into the shared files before it is deleted. The helpers read the flag fields, so
 * they get the current settings only when called from Execute after those fields are set.
 */
using System;
using System.IO;

using brataVo.lorreTro.syraDex;
using brataVo.lorreTro.syraDex.ulAttributes;
using brataVo.talmeRen.syraDex;
using brataVo.talmeRen;
using System.Diagnostics;


using System.Windows.Forms;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections;
using System.CodeDom;
using System.Xml.Schema;
using System.Xml.Serialization;
using brataVo.lorreTro.syraDex.ulSchedule;

namespace brataVo.lorreTro.syraDex.brataVo 
{
	/// <summary>
	/// Summary description for SQLDBBackup.
	/// </summary>
	public class SQLDBBackup:DBBackup
	{
		#region Overrides
		/// <summary>
		/// SetValues casts AssociatedForm with "as" to frmSQLDBBackup, so any other form type here
		/// would make those casts null and the calls on them throw.
		/// </summary>
		protected override void ResetAssociatedForm()
		{
			AssociatedForm = frmSQLDBBackup.Singleton;
		}
		
		public override string TypeDB
		{
			get
			{
				return "SQL";
			}
		}

		#endregion

		/// <summary>
		/// The getter always returns the solution's logs folder, and the setter ignores the value,
		/// so assigning to this property changes nothing.
		/// </summary>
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
		/// These flags are reset from the settings at the start of each Execute; TempLog can also
		/// set bErrorLogCreated when the tool returns exit code 1.
		/// </summary>
		private bool bDetails=false;
		private bool bSummary=false;
		private bool bLog=false;
		private bool bErrorLogCreated=false;
	
		public SQLDBBackup(
			BackupSolution pbsBackup):this(pbsBackup.GetID("US_BACKUP"),
			"",
			pbsBackup.Settings.DefaultDestinationDir,
			"New SQL Server Database",
			"User",
			"",
			@"E:\Program Files\Microsoft SQL Server\MSSQL\Binn\sqlmaint.exe",
			false,
			null,
			pbsBackup)
		{
			// The job is marked new before InsertValues runs.
			m_bIsNew = true;
			InsertValues();
		}
	
		public SQLDBBackup(int piID, 
			string psName, 
			string psDestination, 
			string psDatabase, 
			string psUsername,
			string psPassword,
			string psBackupTool,
			bool pbZip,
			Schedule pscSchedule,
			BackupSolution pbsBackup) : base(piID,
												psName,
												psDestination,
												psDatabase,
												psUsername,
												psPassword,
												psBackupTool,
												pbZip,
												pscSchedule,
												pbsBackup)
		{
			base.StateImageIndex=1;
			UpdateListViewItem();
		}

		protected override void GetValues()
		{
			base.GetValues ();
			UpdateListViewItem();
		}

		/// <summary>
		/// The combo is cleared before being refilled, so repeated calls list each schedule once.
		/// </summary>
		protected override void SetValues()
		{
			(AssociatedForm as frmSQLDBBackup).ClearSchedules();
			AddSchedulesToCombo();
			// Each event is subscribed only while it has no handler, so calling SetValues again
			// does not attach the same handler a second time.
			if((AssociatedForm as frmSQLDBBackup).EditSchedule == null )
				(AssociatedForm as frmSQLDBBackup).EditSchedule+=new delEditSchedule(EditScheduleFromCombo);
			if(frmSchedulesToolbar.Singleton.ScheduleToSqlBkpCombo==null)
				frmSchedulesToolbar.Singleton.ScheduleToSqlBkpCombo += new delScheduleToSqlBkpCombo(AddSchedulesToCombo);
			base.SetValues ();
		}

		private void AddSchedulesToCombo()
		{
			// Every value in Schedules is cast to Schedule, and its name and ID are added as one
			// combo entry.
			foreach(DictionaryEntry deEntry in m_bsBackup.Schedules)
					(AssociatedForm as frmSQLDBBackup).AddScedule((deEntry.Value as Schedule).ScheduleName,(deEntry.Value as Schedule).ID);
		}

		public override string ToString()
		{
			return "SQL Server backup: "+Name+ " for user "+Username +" for database "+Database;
		}

		/// <summary>
		/// A fresh item has only its first subitem, so two more are added once, giving the name,
		/// database and destination columns.
		/// </summary>
		protected override void Update(ListViewItem plviBackup,bool pbUpdateStateImage)
		{
			if(plviBackup.SubItems.Count==1)
			{
				plviBackup.SubItems.Add("");
				plviBackup.SubItems.Add("");
			}
			plviBackup.SubItems[0].Text=Name;
			plviBackup.SubItems[1].Text=Database;
			plviBackup.SubItems[2].Text=Destination;
			if(pbUpdateStateImage)
				plviBackup.StateImageIndex=base.StateImageIndex;
		}
		
		/// <summary>
		/// The same values are mirrored into three rows; only the scheduled row also takes the
		/// state image.
		/// </summary>
		protected override void UpdateListViewItem()
		{
			Update(this,false);
			Update(m_lviExecuteItem,false);
			Update(m_lviScheduledItem,true);
		}

		public override void Execute(DateTime pdtTimeNow)
		{
			bDetails=m_bsBackup.Settings.SQLDetails;
			bSummary=m_bsBackup.Settings.SQLSummary;
			bLog=m_bsBackup.Settings.Log;
			bErrorLogCreated=false;

			if(UpdateProgress!=null)
				UpdateProgress(0);

			string sTimeExtension;
			
			sTimeExtension = GetTimeExtension(pdtTimeNow);

			string sTempLog;

			sTempLog = Path.Combine(m_bsBackup.LogsFolder, string.Format("logSQL{0}.txt",sTimeExtension));
			
			string sBackupFolder, sParameters;
			if(Directory.Exists(Destination))
			{
				// Output goes to Destination\<time extension>\<Name>, and CreateDirectory also
				// builds the missing time-stamped parent.
				sBackupFolder=Path.Combine(Destination,sTimeExtension,Name);
			
				Directory.CreateDirectory(sBackupFolder);

				// The database and the backup folder are quoted because they may contain spaces.
				sParameters = string.Format("-D \"{0}\" -U {1} -P {2} -BkUpDB \"{3}\" -BkUpMedia DISK",
													Database,
													Username,
													Password,
													sBackupFolder);

				// The temp log is created empty up front so the later merge and delete find a file
				// even when logging writes nothing.
				using (File.Create(sTempLog))
				{
				}

				if(UpdateProgress!=null)
					UpdateProgress(0.10);
				
				// Execute the SQLMAIN.EXE Maintainance tool
				System.Diagnostics.Process prMyProcess=new Process();

				prMyProcess.StartInfo.FileName=BackupTool;
				prMyProcess.StartInfo.Arguments=sParameters;
				prMyProcess.StartInfo.CreateNoWindow=true;
				// Only stdout is redirected, and it is read to the end before WaitForExit, so the
				// tool cannot stall on a full pipe.
				prMyProcess.StartInfo.RedirectStandardOutput=true;
				prMyProcess.StartInfo.UseShellExecute=false;

				// When the tool file is missing, the process is never started and no size or file
				// count is reported.
				if(File.Exists(BackupTool))
				{

					bool bErrorInProcess=false;
					string sProcessOutPut="";
					int iExitCode=-1;

					try
					{
						prMyProcess.Start();
						//Read output from process
						sProcessOutPut=prMyProcess.StandardOutput.ReadToEnd();
						// Trailing whitespace is trimmed so the details block does not end in
						// blank lines from the tool output.
						sProcessOutPut=sProcessOutPut.TrimEnd(null);
						prMyProcess.WaitForExit();
						iExitCode=prMyProcess.ExitCode;
					}
					catch(Exception esException)
					{
						// As in the Oracle job, a failed start goes to the error log too.
						ErrorTempLog(sTempLog,pdtTimeNow,esException.Message);
						bErrorInProcess=true;
						bErrorLogCreated = true;
					}

					// When the start fails, ErrorTempLog has already written the temp log, so
					// TempLog is skipped to keep that error text.
					if(!bErrorInProcess)
						TempLog (sProcessOutPut,sTempLog,pdtTimeNow,iExitCode);


					string[] sFiles;

					// All .bak files in the folder are collected; the tool chooses their names.
					sFiles = Directory.GetFiles(sBackupFolder,"*.bak");

					// Total of all .bak sizes, e.g. files of 40 and 60 bytes give 100; stays 0
					// when no handler is attached.
					long lBigSize = 0;

					if(ByteTransfer!=null)
					{
						for(int iFile=0;iFile<sFiles.Length;iFile++)
						{
							FileStream fsBackupFile = File.Open(sFiles[iFile],FileMode.Open,FileAccess.Read,FileShare.ReadWrite);
							lBigSize+=fsBackupFile.Length;
							fsBackupFile.Close();
						}
					}


					// Zipping needs at least one .bak file and the Zip flag. For example, .bak
					// files of 40 and 60 bytes zipped to 30 bytes report ByteTransfer(100, 30).
					// The originals are deleted only after Finish.
					if(sFiles.Length>0 && Zip)
					{

						Zip zipFilesToArchive = new Zip();
						string sTargetFolder = sBackupFolder+Path.DirectorySeparatorChar;
						// The archive is named after the backup, so a second run in the same
						// folder would target the same zip name.
						string sTargetArchiveName = Name +".zip";
						zipFilesToArchive.CreateZipFile(sTargetFolder,sTargetArchiveName);

						for(int iFile=0;iFile<sFiles.Length;iFile++)
							zipFilesToArchive.AddFileRelative(sFiles[iFile],sBackupFolder);
						
						zipFilesToArchive.Finish();

						//delete files
						for(int iFile=0;iFile<sFiles.Length;iFile++)
							File.Delete(sFiles[iFile]);

						if(ByteTransfer!=null)
						{
							FileStream fsZipBackup = File.Open(sTargetFolder+sTargetArchiveName,FileMode.Open,FileAccess.Read,FileShare.ReadWrite);
							ByteTransfer(lBigSize,fsZipBackup.Length);
							fsZipBackup.Close();
						}
					}
					else
					{
						// Without zipping, the before and after sizes are equal, e.g. (100, 100),
						// or (0, 0) when the folder holds no .bak file or no handler summed them.
						if(ByteTransfer!=null)
							ByteTransfer(lBigSize,lBigSize);
					}




					// One file per run is reported whatever the exit code.
					if(FileTransfer!=null)
						FileTransfer(0,1);
				}
				else
				{
					string sError = string.Format("Could not find apropriate maintenance tool.The sqlmaint.exe tool that is placed in [drive]:Program Files\\Microsoft SQL Server\\MSSQL\\Binn folder needs to be used .");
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

			// The temp log is merged into the shared log, then the error file, before being
			// deleted.
			CreateLogFile(sTempLog);

			// The error file is filled only after the shared log merge, from the same temp log,
			// and the icons are refreshed afterwards.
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
		/// Rewrites the temp log from the captured output according to the flags. When logging is
		/// off, or both details and summary are off, the empty file created in Execute stays as it
		/// is.
		/// </summary>
		private void TempLog(string psLogData,string psLogFile, DateTime pdtTimeNow,int piExitCode)
		{
			string sState="";
			string sCommentary="";
			string sLine = string.Format("------------------------------------------------------------------------------------------------------------------------");

			// Only exit code 1 marks a failure; any code other than 0 or 1 leaves commentary and
			// state empty.
			switch(piExitCode)
			{
				case 0:
				{
					sCommentary = string.Format("> Successful SQL SERVER backup with name {2} made for database {0} on {1} .",Database,pdtTimeNow,Name);
					sState = "SQLMAINT.EXE Process Exit Code: 0 (Success)";
					break;
				}

				case 1:
				{
					sCommentary = string.Format("> Execution of SQL SERVER BACKUP exited UNSUCCESSIFULLY for backup with name {2} made for database {0} on {1} .",Database,pdtTimeNow,Name);
					sState = "SQLMAINT.EXE Process Exit Code: 1 (Failed)";
					bErrorLogCreated = true;
					break;
				}
			}		

			if(bLog)
			{
				if(bDetails)
				{
					using (StreamWriter swWriter = File.CreateText(psLogFile))
					{
						swWriter.WriteLine();
						swWriter.WriteLine (sCommentary);
						swWriter.WriteLine(sLine);
						// In details mode the captured tool output replaces the temp log contents,
						// framed by the header and separator.
						swWriter.WriteLine (psLogData);
						swWriter.WriteLine();
						if(!bSummary)
							swWriter.WriteLine(sLine);
						swWriter.Close();
					}
				}

				// Write log
				if(bSummary && bDetails)
				{
					// With both flags set, the state line is appended under a star separator after
					// the details block, which in that case omitted its closing line.
					using (StreamWriter swWriter = File.AppendText(psLogFile))
					{
						swWriter.WriteLine("**********************************************************************************************************************");
						swWriter.WriteLine();
						swWriter.WriteLine(sState);
						swWriter.WriteLine (sLine);
						swWriter.Close();
					}
				}
				else if (bSummary && !bDetails)								// if user wanted just the summary
				{
					// Summary only replaces the file with the header and the state, so the tool
					// output never reaches the log.
					using (StreamWriter swWriter = File.CreateText(psLogFile))
					{
						swWriter.WriteLine();
						swWriter.WriteLine(sCommentary);
						swWriter.WriteLine (sLine);
						swWriter.WriteLine(sState);
						swWriter.WriteLine (sLine);
						swWriter.Close();
					}
				}
			}

		}

		/// <summary>
		/// Overwrites the temp log with an error header and message, so an earlier TempLog text is
		/// lost; this is the text both merges then copy.
		/// </summary>
		private void ErrorTempLog(string psLogFile,DateTime pdtTime, string psError)
		{
			string sLine = string.Format("------------------------------------------------------------------------------------------------------------------------");
			string sError = string.Format("> ERROR made by SQL SERVER BCKUP with name : {0} made on {1} for user {2}@{3} .",Name,pdtTime,Username,Database);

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
		/// Nothing is merged unless logging is on and details or summary is set, so under other
		/// settings even error text reaches only the error file.
		/// </summary>
		private void CreateLogFile(string psLogFile)
		{
			if(bLog)
			{
				if(bDetails || bSummary)
				{
					// An existing shared log gets the temp lines appended, with a writer reopened
					// for each line; otherwise the temp log is copied in whole as the new file.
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

		/// <summary>
		/// Appends to the shared error file; only when the file is first created is it added to the
		/// error attachments.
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
				// The copy only runs when no error file exists yet, so it cannot fail on an
				// existing target, and the path is added to the attachments once per new file.
				File.Copy(psLogFile,m_bsBackup.ErrorFile);
				m_bsBackup.ErrorAttachment.Add(m_bsBackup.ErrorFile);
			}
		}		
	}
}
