// Stand-in for the XPBurn CD-recording library (a device). Each recorder drive is a folder on this
// machine that stands for the disc in it. The folders are the setting XPBURN_DRIVES (folders
// separated by the path separator); without it there is one drive, the folder CDRecorder beside
// the program.
using System;
using System.Collections;
using System.IO;

namespace XPBurn
{
	public delegate void NotifyCDProgress(int nCompletedSteps, int nTotalSteps);
	public delegate void NotifyEstimatedTime(int nEstimatedSeconds);
	public delegate void NotifyCompletionStatus(uint status);

	public struct Media
	{
		public bool isWritable;
	}

	public class XPBurnCD
	{
		/// <summary>A 650 MB disc.</summary>
		private const long DiscCapacity = 650L * 1024 * 1024;
		private const int BlockSize = 2048;

		private ArrayList m_alDrives = new ArrayList();
		private ArrayList m_alStaged = new ArrayList();

		public event NotifyCDProgress AddProgress;
		public event NotifyEstimatedTime PreparingBurn;
		public event NotifyCDProgress BlockProgress;
		public event NotifyEstimatedTime ClosingDisc;
		public event NotifyCompletionStatus BurnComplete;

		public XPBurnCD()
		{
			string sDrives = Environment.GetEnvironmentVariable("XPBURN_DRIVES");
			if (string.IsNullOrEmpty(sDrives))
				sDrives = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CDRecorder");
			foreach (string sDrive in sDrives.Split(Path.PathSeparator))
			{
				if (sDrive.Length == 0) continue;
				m_alDrives.Add(Directory.CreateDirectory(sDrive).FullName);
			}
			if (m_alDrives.Count > 0)
				BurnerDrive = (string)m_alDrives[0];
		}

		public ArrayList RecorderDrives { get { return m_alDrives; } }

		public string BurnerDrive { get; set; }

		/// <summary>The drive's folder is the root of its disc.</summary>
		public string DriveLetter(string burnerDrive)
		{
			return burnerDrive;
		}

		public string Vendor { get { return "Folder"; } }

		public string ProductID { get { return "Recorder " + (m_alDrives.IndexOf(BurnerDrive) + 1); } }

		public int DiscSpace
		{
			get { return (int)Math.Max(0, DiscCapacity - FolderSize(new DirectoryInfo(BurnerDrive))); }
		}

		public Media MediaInfo
		{
			get
			{
				Media m;
				m.isWritable = DiscSpace > 0;
				return m;
			}
		}

		/// <summary>Stages a file to be written under nameOnCD, a disc path such as \a\b.txt.</summary>
		public void AddFile(string filename, string nameOnCD)
		{
			m_alStaged.Add(new string[] { filename, nameOnCD });
		}

		/// <summary>Copies the staged files into the drive's folder, raising the progress events.</summary>
		public void RecordDisc(bool simulate, bool ejectAfterBurn)
		{
			uint status = 0;
			try
			{
				long lBlocks = 0;
				for (int i = 0; i < m_alStaged.Count; i++)
				{
					lBlocks += (new FileInfo(((string[])m_alStaged[i])[0]).Length + BlockSize - 1) / BlockSize;
					if (AddProgress != null) AddProgress(i + 1, m_alStaged.Count);
				}
				if (PreparingBurn != null) PreparingBurn(1);
				long lDone = 0;
				foreach (string[] sFile in m_alStaged)
				{
					string sTarget = Path.Combine(BurnerDrive, sFile[1].Replace('\\', Path.DirectorySeparatorChar).TrimStart(Path.DirectorySeparatorChar));
					if (!simulate)
					{
						Directory.CreateDirectory(Path.GetDirectoryName(sTarget));
						File.Copy(sFile[0], sTarget, true);
					}
					lDone += (new FileInfo(sFile[0]).Length + BlockSize - 1) / BlockSize;
					if (BlockProgress != null) BlockProgress((int)lDone, (int)Math.Max(lBlocks, 1));
				}
				if (ClosingDisc != null) ClosingDisc(1);
			}
			catch (Exception e)
			{
				status = (uint)e.HResult;
			}
			m_alStaged.Clear();
			if (BurnComplete != null) BurnComplete(status);
		}

		private static long FolderSize(DirectoryInfo di)
		{
			long lSize = 0;
			foreach (FileInfo fi in di.GetFiles("*", SearchOption.AllDirectories))
				lSize += fi.Length;
			return lSize;
		}
	}
}
