/*
 * Drives burning through an XPBurnCD for a Windows Forms UI. Init makes sure the IMAPI service
 * runs, creates the XPBurnCD, subscribes to its burn events and builds the recorder collection.
 * Burning stays off until every recorder has reported its Init done. Burn walks a Folder tree into
 * AddFile calls for the selected recorder and then records the disc. VerifyWrittenData compares
 * each source folder with its copy on the recorder's drive. The XPBurn callbacks map four burn
 * phases onto one overall progress value, and a timer estimates the lead-in and lead-out phases
 * from their time estimates.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using XPBurn;

namespace obrorio
{
	/// <summary>
	/// Summary description for Record.
	/// </summary>
	public class Record
	{
		//Property-uri private
		private XPBurnCD m_XPBurnCD;

		public static int m_id = 0;

		/// <summary>
		/// Stays -1 until Init finishes, which sets it to 0.
		/// </summary>
		private int m_iRecorder = -1;

		private double m_dSmallProgress = 0;
		private double m_dBigProgress = 0;
		private double m_LastBigProgressValue = 0;
		private double m_PrepearingPartProgress = 0;
		/// <summary>
		/// Shares of the overall bar for the four phases: 0.1 + 0.2 + 0.6 + 0.1 = 1.0. Each phase
		/// adds the shares of the phases before it as a base.
		/// </summary>
		private double m_AddProgressProcentual = 0.1;
		private double m_PrepearingMediaProcentual = 0.2;
		private double m_BlockProgressProcentual = 0.6;
		private double m_ClosingProcential = 0.1;
		/// <summary>
		/// Tick period in milliseconds, also used to size the step added on each tick.
		/// </summary>
		private int m_timerInterval = 100;
		private DateTime m_dtTimerStop; 
		/// <summary>
		/// A Windows Forms timer, so ticks run on the message loop. Lead-in and lead-out share it
		/// by swapping its Tick handler.
		/// </summary>
		private Timer timer = new Timer();
		
		private RecorderCollection m_rcRecorders = new RecorderCollection();
		public RecorderCollection Recorders { get { return m_rcRecorders; } }
		
		public int RecorderNum
		{ 
			get{ return m_iRecorder;} 
			set{ 
				// The valid range is 0 to Count-1. An out-of-range value shows a message box and
				// keeps the old index, so with no recorders every value is rejected.
				if( value >= 0 && value <= m_rcRecorders.Count-1 )
					m_iRecorder = value; 
				else
					MessageBox.Show("Index is out of range");
				
			} 
		}
		
		public bool CanRefreshRecorders()
		{
			if( !IMAPI.IsStarted() )
				return false;

			return true;
		}

		public bool CanBurn()
		{
			if( !IMAPI.IsStarted() )
				return false;

			return true;
		}

		public bool EnableRecordersRefresh()
		{
			// The start result is ignored; the answer comes from checking whether the service now
			// runs.
			IMAPI.StartIMAPI();
			return CanRefreshRecorders();
		}
		
		public bool EnableBurn()
		{
			IMAPI.StartIMAPI();
			return CanBurn();
		}

		public void Init()
		{
			try
			{
				// When start fails, a stop-then-start is tried. Its result is ignored and setup
				// continues anyway.
				if( !IMAPI.StartIMAPI() )
					IMAPI.RestartIMAPI();

				m_XPBurnCD = new XPBurnCD();
				m_XPBurnCD.AddProgress +=new NotifyCDProgress(m_XPBurnCD_AddProgress);
				m_XPBurnCD.PreparingBurn += new NotifyEstimatedTime(m_XPBurnCD_PreparingBurn);
				m_XPBurnCD.BlockProgress += new NotifyCDProgress(m_XPBurnCD_BlockProgress);
				m_XPBurnCD.ClosingDisc +=new NotifyEstimatedTime(m_XPBurnCD_ClosingDisc);
				m_XPBurnCD.BurnComplete +=new NotifyCompletionStatus(m_XPBurnCD_BurnComplete);
				// These handlers must be attached before m_rcRecorders.Init, because recorders
				// raise both events from inside that call. As a result, AllRecordersReady can fire
				// before m_iRecorder is set to 0.
				m_rcRecorders.InitDone +=new RecorderCollection.InitDoneEventHandler(RecordersInitDone);
				m_rcRecorders.OnFreeSpaceChanged+=new RecorderCollection.delOnFreeSpaceChanged(OnRecorderFreeSpaceChanged);
				m_rcRecorders.Init(m_XPBurnCD);
				m_iRecorder = 0;
			}
			catch(Exception e)
			{
				// A failure is only logged. If it comes before the last step, m_iRecorder stays
				// -1.
				Console.WriteLine(e.Message);
			}
		}

		public delOnFreeSpaceChanged OnFreeSpaceChanged = null;

		private void OnRecorderFreeSpaceChanged(int piFreeSpace, int piRecorderNum) 
		{
			if (OnFreeSpaceChanged != null)
				OnFreeSpaceChanged(piFreeSpace, piRecorderNum);
		}

		/// <summary>
		/// Burning stays disabled until every recorder has finished Init; with zero recorders this
		/// is never raised. It is enabled before the handler runs, so the handler may burn.
		/// </summary>
		private void RecordersInitDone()
		{
			m_bBurnEnabled = true;
			if (AllRecordersReady != null)
			{
				AllRecordersReady();
			}
		}

		private bool m_bBurnEnabled = false; //flag that indicates if the recorders are ready for burning
		protected internal bool IsBurnEnabled
		{
			get{return m_bBurnEnabled;}
		}

		/// <summary>
		/// Collects the mismatched source file paths of the last verification.
		/// </summary>
		ArrayList m_alDifferentFiles = new ArrayList();


		//Public functions
		public Record()
		{
		}

		/// <summary>
		/// Target paths start with a backslash because the root is passed as "". Example: root file
		/// a.txt becomes "\a.txt", and file b in folder Sub becomes "\Sub\b".
		/// </summary>
		private void BurnRecurseFolder(Folder pfRoot, string sPath)
		{
			foreach(File fFile in pfRoot.Files)
			{
				m_XPBurnCD.AddFile(fFile.SourceFilePath, (sPath + "\\" + fFile.Name));
			}
			foreach(Folder fFolder in pfRoot.Folders)
			{
				BurnRecurseFolder(fFolder, (sPath + "\\" + fFolder.Name));
			}
		}

		//Burn the proprietaty preconfigurated dataset
		public void Burn(Folder pfRoot, string psMediaName)
		{
			//Daca nu avem recorder-e, inseamna ca nu putem arde nimic
			if (!IsBurnEnabled ) return;
			// Reads the field directly, so the index is not range-checked here.
			m_XPBurnCD.BurnerDrive = m_rcRecorders[m_iRecorder].BurnerName;
			BurnRecurseFolder(pfRoot, "");
			pfRoot.WriteStructureToFile(null,null);
			m_XPBurnCD.RecordDisc(false, false);
		}

		public void Burn(Folder pfRoot)
		{
			Burn(pfRoot, null);
		}

		//returneaza litera unitatii (ca si string)
		private string GetDriveLetter(string sDeviceName)
		{
			// Example: a device name of "E Vendor Model" gives "E:\". An empty name gives ":\".
			string sDeviceLetter = "";
			if (sDeviceName.Length > 0 )
				sDeviceLetter = sDeviceName.Substring(0,1);
			sDeviceLetter += ":\\";
			return sDeviceLetter;
		}
	
		//Functie care verifica corectitudinea datelor scrise pe un CDRW
		//comparand cu folderele sursa pe un byte
		//pasii de verificare sunt:
		//1. Numara subfolderele si fisierele din folderele sursa si cele ars
		//2. Compara bytes-ii fisierelor cu acelasi nume din foldarele sursa si cele ars
		//3. Returneaza un ArrayList cu numele fisierelor din folderele sursa
		//care sunt diferite de cele ars
		public ArrayList VerifyWrittenData(string[] SourceFolders, Folder fBurnedFolder)
		{
			string sDeviceName = Recorders[RecorderNum].DeviceName;
			string sDeviceLetter = GetDriveLetter(sDeviceName);

			// A new list is created on each call so earlier results don't carry over.
			m_alDifferentFiles = new ArrayList();
			CompareAllFolders(SourceFolders, sDeviceLetter);
			return m_alDifferentFiles;
		}

		private string GetLastFolder(string sFoldersPath)
		{
			// Examples: "C:\data\photos" gives "photos", and "C:\data\photos\" drops the trailing
			// backslash and also gives "photos". "photos" and "C:\" both give "".
			string sLastFolder = "";
			int topPosition = sFoldersPath.LastIndexOf("\\");
			if ( topPosition != -1 && topPosition != (sFoldersPath.Length-1))
				sLastFolder = sFoldersPath.Substring(topPosition+1,sFoldersPath.Length-1-topPosition);
			else if (topPosition != -1 && topPosition == (sFoldersPath.Length-1))
			{
				sFoldersPath = sFoldersPath.Substring(0, topPosition);
				int topPosition2 = sFoldersPath.LastIndexOf("\\");
				if (topPosition2 != -1)
					sLastFolder = sFoldersPath.Substring(topPosition2+1, sFoldersPath.Length-1-topPosition2);
			} 
			return sLastFolder;
		}

		private void CompareAllFolders(string[] SourceFolders, string sDrive)
		{
			// Example: source C:\data\photos on drive E:\ is compared with E:\photos.
			for(int i = 0; i<SourceFolders.Length; ++i)
			{
				// Each source folder was burned under its own name at the root of the disc.
				CompareFolders(SourceFolders[i], sDrive + GetLastFolder(SourceFolders[i]));
			}
		}

		private FileInfo GetFileWithNameFromFolder(FileInfo fSearchFile, DirectoryInfo siDIrectory)
		{
			FileInfo fiWantedFile = null;

			// Returns null when the file is absent, which CompareFolders counts as a difference.
			if (System.IO.File.Exists(siDIrectory.FullName + "\\" + fSearchFile.Name))
			{
				fiWantedFile = new FileInfo(siDIrectory.FullName + "\\" + fSearchFile.Name);
			}

			return fiWantedFile;
		}

		private DirectoryInfo GetDirectoryWithNameFromFolder(DirectoryInfo diSearchDir, DirectoryInfo diDestDirectory)
		{
			DirectoryInfo diWantedDirectory = null;

			// Returns null when absent. The caller then skips that subtree, so files under it are
			// not reported.
			if (Directory.Exists(diDestDirectory.FullName + "\\" + diSearchDir.Name))
			{
				diWantedDirectory = new DirectoryInfo(diDestDirectory.FullName + "\\" + diSearchDir.Name);
			}

			return diWantedDirectory;
		}
		
		//Compara byte cu byte 2 directoare
		//si returneaza fisierele diferite
		//Preconditie: Numarul de subdirectoare si fisiere sa fie le fel in ambele situatii
		private void CompareFolders(string sFolder1Name, string sFolder2Name)
		{
			DirectoryInfo diFirstFolder = new DirectoryInfo(sFolder1Name);
			DirectoryInfo diSecondFolder = new DirectoryInfo(sFolder2Name);

			FileInfo[] fFirstFolderFiles = diFirstFolder.GetFiles();
			DirectoryInfo[] diFistFolderSubDirs = diFirstFolder.GetDirectories();

			foreach(FileInfo fCurrentFile in fFirstFolderFiles)
			{
				FileInfo fSameFile = GetFileWithNameFromFolder(fCurrentFile, diSecondFolder);

				// A missing copy and differing content both add the source file's full path.
				if ((fSameFile == null) || ((fSameFile != null) && (!IsSameFiles(fCurrentFile.FullName, fSameFile.FullName))))
				{
					m_alDifferentFiles.Add(fCurrentFile.FullName );
				}
			}

			foreach(DirectoryInfo diCurrentDir in diFistFolderSubDirs)
			{
				DirectoryInfo diSameDirectory = GetDirectoryWithNameFromFolder(diCurrentDir, new DirectoryInfo(sFolder2Name));
				
				if ((diSameDirectory != null))
				{
					CompareFolders(diCurrentDir.FullName, diSameDirectory.FullName);
				}
			}
		}

		private bool IsSameFiles(string sFirstFileFullName, string sSecondFileFullName)
		{
			FileStream fsFirstFile = new FileStream(sFirstFileFullName, FileMode.Open, FileAccess.Read);
			StreamReader srFirstFile = new StreamReader(fsFirstFile, System.Text.Encoding.GetEncoding(28591), false);

			FileStream fsSecondFile = new FileStream(sSecondFileFullName, FileMode.Open, FileAccess.Read);
			StreamReader srSecondFile = new StreamReader(fsSecondFile, System.Text.Encoding.GetEncoding(28591), false);
			
			// Read as Latin-1, one character for each byte, so the 10-character blocks compare
			// the raw bytes.
			char[] file1buffer = new char[10];
			char[] file2buffer = new char[10];
			int iReturn1 = 0;
			int iReturn2 = 0;
			bool bSimilar = true;
			// Compares 10-character blocks until a block differs in length or content, or both
			// files end. Example: two 25-byte files read 10, 10, 5 and then 0, so the loop exits
			// with bSimilar still true. With a 25-byte and a 30-byte file, the third block is 5
			// against 10, giving false.
			do
			{
				iReturn1 = srFirstFile.ReadBlock(file1buffer, 0, 10);
				iReturn2 = srSecondFile.ReadBlock(file2buffer, 0, 10);
				bSimilar = (iReturn1 == iReturn2 && IsSameBuffer(file1buffer, file2buffer));
			} 
			while (bSimilar && iReturn1 !=0);

			srFirstFile.Close();
			fsFirstFile.Close();

			srSecondFile.Close();
			fsSecondFile.Close();

			return bSimilar;
		}

		private bool IsSameBuffer(char[] myBuffer1, char[] myBuffer2)
		{
			bool isSimilar = true;
			for(int i = 0; i < myBuffer1.Length; ++i )
			{
				if (myBuffer1[i] != myBuffer2[i])
				{
					isSimilar = false;
					break;
				}
			}
			return isSimilar;
		}
		

		#region Delegates der updateProgressBar
		/// <summary>
		/// The small value is progress within the current phase and the big value is overall
		/// progress, both 0 to 1. The text names the phase.
		/// </summary>
		public delegate void UpdateProgressBarEventHandler(double dSmallProgress, double dBigProgress, string sText);
		public UpdateProgressBarEventHandler UpdateProgressBar;

		public delegate void AddProgressEventHandler(int iCompletdSteps, int iTotalSteps);
		public AddProgressEventHandler AddProgress;

		public delegate void PreparingBurnEventHandler(int iEstimatetTimeForPrepearMediaForBurn);
		public PreparingBurnEventHandler PreparingBurn;

		public delegate void BlockProgressEventHandler(int iCompletedSteps, int iTotalSteps);
		public BlockProgressEventHandler BlockProgress;

		public delegate void ClosingDiscEventHandler(int iEstimatedSecondsForClosingDisc);
		public ClosingDiscEventHandler ClosingDisc;

		public delegate void BurnCompleteEventHandler(int status);
		public BurnCompleteEventHandler BurnComplete;

		public delegate void AllRecordersReadyEventHandler();
		public AllRecordersReadyEventHandler AllRecordersReady;

		public delegate void delOnFreeSpaceChanged(int piFreeSpace, int piRecorderNum);
		#endregion		
		#region Callbacks from XPBurn
		/// <summary>
		/// Example: 3 of 4 steps gives small 0.75 and big 0.1 × 0.75 = 0.075.
		/// </summary>
		private void m_XPBurnCD_AddProgress(int iCompletdSteps, int iTotalSteps)
		{
			if (UpdateProgressBar != null)
			{
				double dBigOne = 1.0 / iTotalSteps;
				double dSmallOne = iCompletdSteps * dBigOne;
				m_dSmallProgress = dSmallOne;
				if (m_dSmallProgress > 1) {m_dSmallProgress = 1;}
				
				m_dBigProgress = m_AddProgressProcentual*m_dSmallProgress;
				if (m_dBigProgress > 1) {m_dBigProgress = 1;}

				UpdateProgressBar(m_dSmallProgress, m_dBigProgress, "Checking disc");
				m_LastBigProgressValue = m_dBigProgress;
			}
		}


		private void m_XPBurnCD_PreparingBurn(int iEstimatetTimeForPrepearMediaForBurn)
		{
			// Example: an estimate of 20 s is 20000 ms, so the step is 100 / 20000 = 0.005.
			// Reaching 1 takes 200 ticks while the big bar moves from 0.1 to 0.3. An estimate of 0
			// gives an infinite step, which is clamped to 1 on the first tick.
			int iTimeInMiliseconds = iEstimatetTimeForPrepearMediaForBurn*1000;

			m_PrepearingPartProgress = m_timerInterval/(double)iTimeInMiliseconds;

			m_dSmallProgress = 0;			
			
			m_dtTimerStop = DateTime.Now.AddSeconds(iEstimatetTimeForPrepearMediaForBurn);

			// Removing the lead-out handler first leaves only the lead-in handler on the shared
			// timer.
			timer.Tick -= new EventHandler(timer_TickClosing);
			timer.Tick += new EventHandler(timer_Tick);
			timer.Interval = m_timerInterval;
			timer.Start();
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			if (UpdateProgressBar != null)
			{
				m_dSmallProgress+=m_PrepearingPartProgress;
				if (m_dSmallProgress > 1) {m_dSmallProgress = 1;}

				double dHelpProgress = (m_PrepearingMediaProcentual*m_dSmallProgress) + m_AddProgressProcentual;
				if (dHelpProgress > 1) {dHelpProgress = 1;}

				UpdateProgressBar(m_dSmallProgress, dHelpProgress, "Writing lead_in");

				// Stops at a full bar or once the estimated time has passed, whichever comes
				// first, since delayed ticks can lag behind the clock.
				if ( (m_dSmallProgress >= 1) || (DateTime.Now >= m_dtTimerStop))
				{
					m_dSmallProgress = 0;
					timer.Stop();
				}
			}
		}

		private void m_XPBurnCD_BlockProgress(int iCompletedSteps, int iTotalSteps)
		{
			// Real block counts replace the estimate, so the lead-in timer stops. Example: 50 of
			// 200 gives small 0.25 and big 0.6 × 0.25 + 0.1 + 0.2 = 0.45.
			timer.Stop();
			if (UpdateProgressBar != null)
			{
				double dBigOne = 1.0 / iTotalSteps;
				double dSmallOne = iCompletedSteps * dBigOne;
				if (dSmallOne > 1) {dSmallOne = 1;}

				double dHelpProgress = m_BlockProgressProcentual*dSmallOne +
					m_AddProgressProcentual+
					m_PrepearingMediaProcentual;
				if (dHelpProgress > 1) {dHelpProgress = 1;}

				UpdateProgressBar(dSmallOne, dHelpProgress, "Writing tracks");
			}
		}
		
		private void m_XPBurnCD_ClosingDisc(int iEstimatedSecondsForClosingDisc)
		{
			timer.Stop();
			// Detaches the lead-in handler so the timer drives only the lead-out phase.
			timer.Tick-=new EventHandler(timer_Tick);

			int iTimeInMiliseconds = iEstimatedSecondsForClosingDisc*1000;

			m_PrepearingPartProgress = m_timerInterval/(double)iTimeInMiliseconds;

			m_dSmallProgress = 0;			
			
			m_dtTimerStop = DateTime.Now.AddSeconds(iEstimatedSecondsForClosingDisc);

			timer.Tick += new EventHandler(timer_TickClosing);
			timer.Start();
		}

		private void timer_TickClosing(object sender, EventArgs e)
		{
			if (UpdateProgressBar != null)
			{
				m_dSmallProgress+=m_PrepearingPartProgress;
				if (m_dSmallProgress > 1) {m_dSmallProgress = 1;}

				// Example: at small 0.5, big is 0.05 + 0.1 + 0.2 + 0.6 = 0.95.
				double dHelpProgress = (m_ClosingProcential*m_dSmallProgress) 
					+ m_AddProgressProcentual
					+ m_PrepearingMediaProcentual
					+ m_BlockProgressProcentual;
						
				if (dHelpProgress > 1) {dHelpProgress = 1;}

				UpdateProgressBar(m_dSmallProgress, dHelpProgress, "Writing lead_out");

				if ( (m_dSmallProgress >= 1) || (DateTime.Now >= m_dtTimerStop))
				{
					m_dSmallProgress = 0;
					timer.Stop();
				}
			}
		}

		private void m_XPBurnCD_BurnComplete(uint status)
		{
			// Stops any running estimate and sets both bars to 1, then passes the status on as an
			// int.
			timer.Stop();
			if (UpdateProgressBar != null)
			{
				UpdateProgressBar(1, 1, "Complete");
			}
			if (BurnComplete != null)
				BurnComplete((int)status);
		}
		#endregion	
	}
}
