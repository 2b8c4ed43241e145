/*
 * Burns pending backup folders to disc through the obrorio recorder objects and the shared frmBurn
 * form. The constructor connects recorder events and form requests to this object's handlers, then
 * fills the recorder list and the destination tree. A burn request checks the recorder,
 * destination and free space. It then collects 14-digit-named folders that still hold files with
 * the Archive bit into a new m_fRoot and hands that tree to the recorder. BurnComplete runs
 * SetArchiveRecurse on the tree after a successful burn, then either starts verification, whose
 * callbacks are marshalled to the form's thread, or reports the result directly.
 */
using System;
using System.IO;
using brataVo.talmeRen.lanraNor;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Collections;
using System.Data;
using System.Web;
using Jalsatia;
using System.Media;

namespace brataVo.lorreTro.syraDex
{
	public class Burn
	{
		/// <summary>
		/// Status from the last BurnComplete, kept here because OnVerifyComplete runs later on the
		/// verify thread and must still report it.
		/// </summary>
		private int											m_iBurnCompleteStatus;
		private BackupSolution						m_bsBackup							= null;
		/// <summary>
		/// The form is a shared singleton, so the handler wiring in the constructor acts on the
		/// same form for every Burn instance.
		/// </summary>
		private frmBurn									m_fForm								= frmBurn.Singleton;

		public delegate void RefreshRecordersFreeSizeEventHandler();

		/// <summary>
		/// Recorder and folder objects from obrorio; m_fRoot is rebuilt on every burn and is null
		/// until the first one.
		/// </summary>
		obrorio.Record								m_rRecord									= new obrorio.Record();
		obrorio.Folder								m_fRoot								= null;

		public Burn(BackupSolution pbsBackup)
		{
			this.m_bsBackup																= pbsBackup;
			// Burning stays off until the recorder raises AllRecordersReady, which turns it back
			// on.
			m_fForm.BurningEnabled															= false;
			m_rRecord.OnFreeSpaceChanged													+= new obrorio.Record.delOnFreeSpaceChanged(OnFreeSpaceChanged);
			m_rRecord.AllRecordersReady														+= new obrorio.Record.AllRecordersReadyEventHandler(AllRecordersReady);
			m_rRecord.BurnComplete																+= new obrorio.Record.BurnCompleteEventHandler(BurnComplete);
			m_rRecord.UpdateProgressBar														+= new obrorio.Record.UpdateProgressBarEventHandler(UpdateProgressBar);
			m_fForm.RefreshRecordersFreeSize													+= new RefreshRecordersFreeSizeEventHandler(RefreshRecordersFreeSize);
			// Handlers are attached before Init so that no event raised during Init is missed.
			m_rRecord.Init();

			// These three are attached only while the form's delegate is still null, so a second
			// Burn on the same singleton form does not make one click run the handler twice.
			if (m_fForm.OnBurn															== null) m_fForm.OnBurn	+= new delOnBurn(OnBurn);
			if (m_fForm.OnRefreshTreeView												== null) m_fForm.OnRefreshTreeView	+= new delOnRefreshTreeView(RefreshDestinations);
			if (m_fForm.OnShowBurnForm													== null) m_fForm.OnShowBurnForm	+= new delOnShowForm(OnShowForm);

			SetValues();
		}

		public delegate void							delOnShowForm();
		public delegate void							delOnBurn();
		public delegate void							delOnProgressBar(int iStem, int iTotalSteps);
		public delegate void							delOnRefreshTreeView();
		public delOnProgressBar						OnProgressBar = null;

		private void OnFreeSpaceChanged(int piFreeSpace, int piRecorderIndex)
		{
			m_fForm.SetFreeSpace(piRecorderIndex, piFreeSpace);
		}

		private void AllRecordersReady()
		{
			m_fForm.BurningEnabled																		= true;
		}

		/// <summary>
		/// Both fractions are capped at 1.0 and truncated to whole percents. For example 0.456
		/// gives 45, and 1.3 is capped and gives 100.
		/// </summary>
		private void UpdateProgressBar(double dSmallProgressValue, double dBigProgressValue, string sEventName)
		{
			if (dSmallProgressValue																		> 1.0) dSmallProgressValue = 1.0;
			if (dBigProgressValue																		> 1.0) dBigProgressValue = 1.0;
			m_fForm.SetValueProgress((int)(dSmallProgressValue * 100.0), (int)(dBigProgressValue * 100.0), sEventName); 
		}

		/// <summary>
		/// Status 0 is taken as success. Only then is the burned tree marked, the destination view
		/// refreshed and the disc mark shown; the result is reported for every status.
		/// </summary>
		public void BurnComplete(int status)
		{
			m_iBurnCompleteStatus																		= status;
			if(status	== 0)
			{
				// m_fRoot is null until OnBurn has built a tree, hence the check.
				if (m_fRoot																				!= null) m_fRoot.SetArchiveRecurse();
				RefreshDestinations();
				m_fForm.ShowCDMark(GetCDMark());
			}
			
			// With verification on, the form is told of the result only when the verify thread
			// calls OnVerifyComplete; otherwise it is told at once with no bad-file list.
			if(m_fForm.VerifyEnabled())
			{
				m_fRoot.VerifyChildProgress														= new obrorio.Folder.VerifyChildProgressEventHandler(OnVerifyChildProgress);
				m_fRoot.VerifyProgress															= new obrorio.Folder.VerifyProgressEventHandler(OnVerifyProgress);
				m_fRoot.OnVerifyComplete														= new obrorio.Folder.OnVerifyCompleteEventHandler(OnVerifyComplete);
				m_fRoot.VerifyData();
			}
			else
			{
				m_fForm.BurnComplete(status, false, null, m_rRecord);
			}
		}

		// Verification runs on a thread of its own, so its callbacks reach the form on the form's
		// thread (under Mono a message box shown from the verify thread can hang the program).
		private void OnVerifyComplete(ArrayList palBadFiles)
		{
			m_fForm.Invoke(new MethodInvoker(delegate { m_fForm.BurnComplete(m_iBurnCompleteStatus, true, palBadFiles, m_rRecord); }));
		}

		/// <summary>
		/// Progress arrives as a fraction and is shown as a whole percent. Invoke waits until the
		/// form's thread has applied it.
		/// </summary>
		public void OnVerifyChildProgress(double pdProgress, string psName)
		{
			m_fForm.Invoke(new MethodInvoker(delegate { m_fForm.SetVerifySmallProgressValue((int)(pdProgress * 100.0), psName); }));
		}
		public void OnVerifyProgress(double pdProgress, long plSize)
		{
			m_fForm.Invoke(new MethodInvoker(delegate { m_fForm.SetVerifyBigProgressValue((int)(pdProgress * 100.0)); }));
		}
		public void OnShowForm()
		{
			// Runs each time the form is shown, so the destination tree is rebuilt and the service
			// checked again.
			RefreshDestinations();
			StartBurnServiceIfStopped();
		}

		/// <summary>
		/// Returns true when the service already runs, false when the user declines to start it,
		/// and true after the user agrees even if Start throws, because that exception is
		/// swallowed.
		/// </summary>
		private bool StartBurnServiceIfStopped()
		{
			string sMachineName = Environment.MachineName;
			string sServiceName = "ImapiService";
			ServiceController sc = new System.ServiceProcess.ServiceController(sServiceName, sMachineName);

			sc.Refresh();
			ServiceControllerStatus status = sc.Status;
			if (status == ServiceControllerStatus.Running) return true;
			
			DialogResult res = System.Windows.Forms.MessageBox.Show("IMAPI service not running do you want to start it now (the burning option will be disabled if the service is not running)?", "brataVo Manager", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if(res != DialogResult.Yes) return false;

			try
			{
				sc.Start();
				sc.Refresh();
			}
			catch
			{
			}
			return true;
		}
		private void SetValues()
		{
			RefreshRecorders();
			RefreshDestinations();
		}
		private void RefreshRecorders()
		{
			m_fForm.ClearRecorders();
			int iCount																			= m_rRecord.Recorders.Count;
			for (int i = 0; i < iCount; i++)
			{
				m_fForm.AddRecorder(m_rRecord.Recorders[i]);
			}
		}
		/// <summary>
		/// Reads the attributes through ArchiveAttribute.ArchiveFile and tests only the Archive
		/// bit; a set bit means the file still needs burning.
		/// </summary>
		private bool IsArchive(string sFileFullPath)
		{
			return (ArchiveAttribute.ArchiveFile.GetAttributes(sFileFullPath) & FileAttributes.Archive) != 0;
		}
		/// <summary>
		/// Sets or clears the Archive bit.
		/// </summary>
		public void SetArchiveFlag(string pFileFullPath, bool bArchive)
		{
			// The current attributes are read first so that only the Archive bit changes and the
			// other bits are kept.
			if (bArchive)
				ArchiveAttribute.ArchiveFile.SetAttributes(pFileFullPath, ArchiveAttribute.ArchiveFile.GetAttributes(pFileFullPath) | FileAttributes.Archive);
			else
				ArchiveAttribute.ArchiveFile.SetAttributes(pFileFullPath, ArchiveAttribute.ArchiveFile.GetAttributes(pFileFullPath) & ~FileAttributes.Archive);
		}
		/// <summary>
		/// Walks the tree depth-first and stops at the first file with the Archive bit. A missing
		/// folder, or one whose files all have the bit cleared, gives false.
		/// </summary>
		public bool IsFolderForBurnning(string sFolderFullName)
		{
			DirectoryInfo dir																			= new DirectoryInfo(sFolderFullName);
			if (dir.Exists)
			{
				FileInfo[] fiArray																		= dir.GetFiles();
				foreach (FileInfo fi in fiArray)
				{
					if (IsArchive(fi.FullName)) return true;
				}
				DirectoryInfo[] diArray																	= dir.GetDirectories();
				foreach (DirectoryInfo di in diArray)
				{
					if (IsFolderForBurnning(di.FullName)) return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Adds whole backup folders to pfRoot in name order until the next one would exceed
		/// plMediumFreeSize; no partial folder is added.
		/// </summary>
		public void AddFoldersForBurning(obrorio.Folder pfRoot, string psRootFolder, long plMediumFreeSize)
		{
			DirectoryInfo d																				= new DirectoryInfo(psRootFolder);

			if (!d.Exists)																					return;
			DirectoryInfo[] diRootFolders																= d.GetDirectories();
			// SortedList keys are the 14-digit names, so the loop below takes folders in ascending
			// order, and text order matches numeric order.
			SortedList slRoot																			= new SortedList();
			foreach (DirectoryInfo folderRoot in diRootFolders)
			{
				// Only a subfolder named with exactly 14 digits that still holds an
				// Archive-flagged file is a candidate.
				if (IsBackupFolderNameOK(folderRoot.Name) && IsFolderForBurnning(folderRoot.FullName))
				{
					slRoot.Add(folderRoot.Name, folderRoot);
				}
			}

			for (int iRootIndex = 0; iRootIndex < slRoot.Count; iRootIndex++)
			{
				DirectoryInfo diFolder																	= (DirectoryInfo)slRoot.GetByIndex(iRootIndex);
				long lRootBytes																			= GetDirectorySize(diFolder.FullName);

				// A folder with no bytes at all gets the Archive bit set on the folder itself and
				// is still added below.
				if(lRootBytes																			== 0) SetArchiveFlag(diFolder.FullName, true);

				// The first folder that does not fit ends the whole pass, so later and smaller
				// folders are not tried. With 5,000,000 free and folders of 3,000,000 and
				// 2,500,000, the first is added and leaves 2,000,000, and the second stops the
				// loop.
				if (plMediumFreeSize - lRootBytes														< 0) return;

				plMediumFreeSize																		-= lRootBytes;

				pfRoot.AddSubFolderRecursively(diFolder.FullName, diFolder.Name);
			}
		}
		/// <summary>
		/// Sums file lengths in bytes over the whole tree by recursion; an empty folder gives 0.
		/// DirectoryInfo.GetFiles throws if the folder does not exist.
		/// </summary>
		public long GetDirectorySize(string sDirectoryFullPath)
		{
			DirectoryInfo d																				= new DirectoryInfo(sDirectoryFullPath);
			long lBytes																					= 0;
			
			FileInfo[] fiFiles																			= d.GetFiles();
			foreach (FileInfo fi in fiFiles)
			{
				lBytes																					+= fi.Length;
        }

			DirectoryInfo[] fiDirectories																= d.GetDirectories();
			foreach (DirectoryInfo di in fiDirectories)
			{
				lBytes																					+= GetDirectorySize(di.FullName);
			}
			return lBytes;
		}
		public void OnBurn()
		{
			// Returns silently when the recorder reports it cannot burn; every other refusal below
			// explains itself in a message box.
			if(!m_rRecord.CanBurn())																		return;
			
			string sDestination																			= m_fForm.GetDestination();
			if(sDestination.Length																		== 0)
			{
				System.Windows.Forms.MessageBox.Show("No destination folder selected. Please select destination folder.", "No destination folder", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			int iRecorderIndex																			= m_fForm.GetSelectedRecorderIndex();
			if(iRecorderIndex																			== -1)
			{
				System.Windows.Forms.MessageBox.Show("No recorder selected. Please select recorder.", "No recorder selected", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			long mediumFreeSpace;
			if (iRecorderIndex																			!= -1)
			{
				mediumFreeSpace																			= m_rRecord.Recorders[iRecorderIndex].FreeSpace;
			} 
			else
			{
				mediumFreeSpace																			= 0;
			}

			if (mediumFreeSpace																			<= 0)
			{
				System.Windows.Forms.MessageBox.Show("Your disc has no free space.", "No free space", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			if(!m_fForm.DestinationContainsFoldersForBurning())
			{
				System.Windows.Forms.MessageBox.Show("The selected destination folder has no subfolders that need burninig. Please select destination folder with subfolder(s) that need burning.", "No subfolders need burning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			m_fRoot																				= new obrorio.Folder();
			// A fresh tree is built for each burn. The budget is the disc's free space less
			// 1,000,000, a reserve compared against the byte totals from GetDirectorySize.
			AddFoldersForBurning(m_fRoot, sDestination + Path.DirectorySeparatorChar, (mediumFreeSpace															- 1000000));
			m_fRoot.ParentDestination																	= m_fForm.GetRecorderDrive();
			// The progress bar is shown and burning disabled before Burn starts; AllRecordersReady
			// or the branch below turns burning back on.
			m_fForm.BurnProgressVisible																	= true;
			m_fForm.BurningEnabled																		= false;

			// If no folder fitted, no burn starts and the form is left ready to burn again.
			if(m_fRoot.Folders.Count																		> 0)
			{
				// The recorder index must be set before Burn so that the chosen drive is used.
				m_rRecord.RecorderNum																		= iRecorderIndex;
				m_rRecord.Burn(m_fRoot, "JALSATIA_BACKUP");
			}
			else
			{
				m_fForm.BurnProgressVisible																= false;
				m_fForm.BurningEnabled																	= true;
			}
			
			m_fForm.RefreshDestinations();

		}
		/// <summary>
		/// Returns the number before the first space on the last line of CDInfo/CdsNames, relative
		/// to the working directory. A line starting "7 " gives "7", and an empty file gives "1".
		/// </summary>
		private string GetCDMark()
		{
			// Get mark for CD part
			string VolMark																				= "";
			// Creates the folder and an empty file on first use, so the read below always finds a
			// file.
			if(!(new FileInfo(Path.Combine("CDInfo", "CdsNames"))).Exists)
			{
				Directory.CreateDirectory("CDInfo");
				FileStream fstrCreate																	= new FileStream(Path.Combine("CDInfo", "CdsNames"), FileMode.CreateNew, FileAccess.ReadWrite);
				fstrCreate.Close();
				VolMark																					= "1";
			}

			FileStream fs																				= new FileStream(Path.Combine("CDInfo", "CdsNames"), FileMode.OpenOrCreate, FileAccess.ReadWrite);
			StreamReader sr																				= new StreamReader(fs);
			string l;
			string sLastLine																			= "";
			while((l																					= sr.ReadLine()) != null)
			{
				sLastLine																				= l;
			}
			sr.Close();
			fs.Close();
			if(sLastLine																				== "")
			{
				VolMark																					= "1";
			}
			else
			{
				// A last line with no space leaves VolMark at "" unless the file was just created.
				// A leading part that is not a number makes Convert.ToInt32 throw.
				int index																				= sLastLine.IndexOf(" ");
				{
					if(index																			!= -1)
					{
						VolMark																			= Convert.ToInt32(sLastLine.Substring(0, index)).ToString();
					}
				}
			}
			return VolMark;
		}
		/// <summary>
		/// Same status check as StartBurnServiceIfStopped, without asking the user or starting the
		/// service.
		/// </summary>
		private bool IsServiceRunning()
		{
			string sMachineName																			= Environment.MachineName;
			string sServiceName																			= "ImapiService";
			ServiceController sc																		= new System.ServiceProcess.ServiceController(sServiceName, sMachineName);

			sc.Refresh();
			ServiceControllerStatus status = sc.Status;
			if (status == ServiceControllerStatus.Running) return true;
			else return false;
		}

		/// <summary>
		/// Rebuilds the destination tree from the BC_Destination column of each BACKUP row.
		/// </summary>
		private void RefreshDestinations()
		{
			m_fForm.ClearDestinations();
			DataRowCollection	drcBACKUP											= m_bsBackup.dsBackup.BACKUP.Rows;
			for (int i = 0; i < drcBACKUP.Count; i++)
			{
				object oDestination															= m_bsBackup.dsBackup.BACKUP.Rows[i]["BC_Destination"];
				// Rows with a null or empty destination are skipped. GetDestination returns null
				// for a path already added in this pass, so a destination shared by several
				// backups appears once.
				if (oDestination != null && oDestination.ToString().Length > 0)
				{
					TreeNode tn																= GetDestination(oDestination.ToString());
					if (tn != null) m_fForm.AddDestination(tn);
				}
			}
		}

		private void RefreshRecordersFreeSize()
		{
			// The free-space refresh is skipped whenever the recorder reports that recorders
			// cannot be refreshed now.
			if (m_rRecord.CanRefreshRecorders())
			{
				for (int i = 0; i < m_rRecord.Recorders.Count; i++)
				{
					m_rRecord.Recorders[i].RefreshFreeSpace();
				}
			}
		}
		/// <summary>
		/// Accepts only names of exactly 14 characters, each a digit from 0 to 9. A 13-digit name,
		/// or one containing a letter, is rejected.
		/// </summary>
		private bool IsBackupFolderNameOK(string psName)
		{
			if(psName.Length																			!= 14) return false;

			for(int i = 0; i < psName.Length; i++)
			{
				if(psName[i]																			< '0' || psName[i] > '9') return false;
			}

			return true;
		}
		private TreeNode GetDestination(string sDestinationFullName)
		{
			// The destination node gets image 2. Each 14-digit backup folder becomes a child
			// labelled with its formatted size.
			if (!m_fForm.ContainsDestination(sDestinationFullName))
			{
				DirectoryInfo dir																		= new DirectoryInfo(sDestinationFullName);
				TreeNode tn																				= new TreeNode(sDestinationFullName);
				tn.ImageIndex																			= 2;
				tn.SelectedImageIndex																	= 2;
				// A destination that does not exist on disk still gets a node, but with no
				// children.
				if (dir.Exists)
				{
					DirectoryInfo[] diRootFolders														= dir.GetDirectories();
					foreach (DirectoryInfo folderRoot in diRootFolders)
					{
						if (IsBackupFolderNameOK(folderRoot.Name))
						{
							TreeNode tnDate																= new TreeNode(folderRoot.Name + " size:" + frmBurn.FormatBytes(GetDirectorySize(folderRoot.FullName)));
							// Image 0 marks a folder that still has Archive-flagged files to burn,
							// and image 1 marks one with nothing pending.
							tnDate.SelectedImageIndex													= IsFolderForBurnning(folderRoot.FullName) ? 0 : 1;
							tnDate.ImageIndex															= IsFolderForBurnning(folderRoot.FullName) ? 0 : 1;
							tn.Nodes.Add(tnDate);
						}
					}
				}
				return tn;
			}
			return null;

		}
	}
}
