/*
 * Builds one Recorder for each drive name the XPBurnCD lists and relays their events. Free-space
 * changes are passed on with the recorder's position in the list. InitDone is raised once the
 * number of finished recorders equals the number of drives.
 */
using System;
using System.Collections;
using XPBurn;
using System.Windows.Forms;

namespace obrorio
{
	/// <summary>
	/// Sumarul colectiei de recorder-e. Aceasta clasa mentine lista de recorder-e recunoscuta de sistem.
	/// </summary>
	public class RecorderCollection
	{
		XPBurnCD m_XPBurnCD;
		
		private ArrayList m_alDrives = new ArrayList();
		private bool IsCDInfoDone 
		{
			get{ return m_iRecordersDone == m_XPBurnCD.RecorderDrives.Count;} 
		}
		protected internal delegate void InitDoneEventHandler();
		
		protected internal InitDoneEventHandler InitDone;
		
		private int m_iRecordersDone = 0;
		
		private void RecorderInitDone()
		{
			// Example: with two drives, the first call gives 1, which does not match, and the
			// second gives 2 and raises InitDone. With no drives this method is never called.
			m_iRecordersDone ++;
			if (IsCDInfoDone)
				if (InitDone != null)
					InitDone();
		}

		protected internal RecorderCollection()
		{

		}
		
		protected internal void Init(XPBurnCD pXPBurnCD)
		{
			m_XPBurnCD = pXPBurnCD;

			foreach (string CurrentDrive in m_XPBurnCD.RecorderDrives )
			{
				Recorder CurrentRecorder = new Recorder();
				// Handlers are attached and the recorder is added before Init, because Init raises
				// both events at once and IndexOf must already find the recorder.
				CurrentRecorder.InitDone +=new Recorder.InitDoneEventHandler( RecorderInitDone);
				CurrentRecorder.OnFreeSpaceChanged+=new Recorder.delOnFreeSpaceChanged(OnRecorderFreeSpaceChanged);
				m_alDrives.Add( CurrentRecorder);
			 	CurrentRecorder.Init(CurrentDrive, m_XPBurnCD);			
			}
		}

		protected internal delegate void delOnFreeSpaceChanged(int piFreeSpace, int piDriveNum);
		protected internal delOnFreeSpaceChanged OnFreeSpaceChanged = null;

		private void OnRecorderFreeSpaceChanged(int piFreeSpace, Recorder prRecorder) 
		{
			// The position in the list, which is the same index used by this[].
			int iDriveNum = m_alDrives.IndexOf(prRecorder);

			if (OnFreeSpaceChanged != null)
				OnFreeSpaceChanged(piFreeSpace, iDriveNum);
		}
		
		public Recorder this[int i] {
			get {return m_alDrives[i] as Recorder;}
		}

		public int Count
		{
			get{ return m_alDrives.Count;}
		}
	}
}
