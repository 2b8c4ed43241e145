/*
 * Holds one burner's identity and its free space. Everything is read through an XPBurnCD passed in
 * by the caller, whose BurnerDrive selects the device being queried, so each query first points
 * BurnerDrive at this recorder's device name.
 */
using System;
using System.Windows.Forms;
using XPBurn;

namespace obrorio
{
	/// <summary>
	/// Summary description for Recorder.
	/// </summary>
	public class Recorder
	{
		private XPBurnCD m_XPBurnCD;

		private string m_sDeviceName; //recorder name (litera unitatii)
		protected internal string BurnerName 
		{
			get{return m_sDeviceName;}
		}
		private string m_sLetter;
		private string m_sVendor;
		private string m_sModel;
		private bool m_bCDInfoDone = true;
		private bool IsCDInfoDone { get{return m_bCDInfoDone;} }

		private int m_iFreeSpace = 0;
		public int FreeSpace {get{return m_iFreeSpace;}}
		
		public string DeviceName 
		{
			get
			{
				// Example: letter, vendor and model are joined with spaces. Record takes the first
				// character of this as the drive letter.
				return m_sLetter+" "+m_sVendor+" "+m_sModel;
			}
		 }


		public void RefreshFreeSpace()
		{
			m_XPBurnCD.BurnerDrive = m_sDeviceName;
			// Reset first, so unwritable media or a failed read report 0. The event is raised in
			// every case.
			m_iFreeSpace = 0;

			try
			{
				if (m_XPBurnCD.MediaInfo.isWritable )
					m_iFreeSpace = m_XPBurnCD.DiscSpace;

			}
			catch(Exception e)
			{
				Console.WriteLine(e.Message);
			}

			if (OnFreeSpaceChanged != null)
				OnFreeSpaceChanged(m_iFreeSpace, this);
		}

		//Public functions
		protected internal Recorder()
		{
		}
		
		protected internal void Init(string psDeviceName, XPBurnCD pXPBurnCD)
		{
			m_sDeviceName = psDeviceName;
			m_XPBurnCD = pXPBurnCD;
    		// Must be set before reading the letter, vendor and model, which come from the
    		// selected drive.
    		m_XPBurnCD.BurnerDrive = m_sDeviceName;
			m_sLetter = m_XPBurnCD.DriveLetter( m_sDeviceName);
			m_sVendor = m_XPBurnCD.Vendor;
			m_sModel = m_XPBurnCD.ProductID;

			// Free space is reported first and InitDone is raised after it, both during this call.
			RefreshFreeSpace();
			if (InitDone != null)
				InitDone();
		}

		protected internal delegate void InitDoneEventHandler();
		protected internal InitDoneEventHandler InitDone;
		
		protected internal delegate void delOnFreeSpaceChanged(int piFreeSpace, Recorder prRecorder);
		protected internal delOnFreeSpaceChanged OnFreeSpaceChanged = null;
	}
}
