/*
 * Builds a list of log objects from the files in a backup solution's logs folder and mirrors it
 * into the single shared logs form. The constructor wires its delete and clear methods into the
 * form's delegates, then loads. LoadLogs scans for trace and error files, parses each file name,
 * fills the list, pushes it to the form through SetValues and sorts the view. DeleteLog and
 * ClearLogsFolder change the list, and they remove logs or files.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

using brataVo.lorreTro.syraDex;
using brataVo.lorreTro.syraDex.ulLog;
using brataVo.talmeRen.lanraNor;

namespace brataVo.lorreTro.lanraNor
{
	/// <summary>
	/// Summary description for LogCollection.
	/// </summary>
	public class LogCollection
	{
		private BackupSolution  m_bsBackup = null;
		private ArrayList		m_alLogs   = new ArrayList();
		private frmLogs			m_fForm    = frmLogs.Singleton;

		public LogCollection(BackupSolution pbsBackup)
		{
			m_bsBackup = pbsBackup;

			// The form is a singleton, so only a collection that finds these delegates unset wires
			// its own methods; later collections leave the earlier handlers in place.
			if (m_fForm.DeleteLog == null)
				m_fForm.DeleteLog = new delDeleteLog(DeleteLog);
			if (m_fForm.ClearLogsFolder == null)
				m_fForm.ClearLogsFolder = new delClearLogs(ClearLogsFolder);
			LoadLogs();
		}

		public void LoadLogs()
		{
			// Reloads from disk each time; the list is cleared first so entries are not
			// duplicated.
			this.Clear();

			// Both arrays start empty, so a missing folder yields no entries instead of null
			// arrays.
			string[] sFiles = new string[0], sFiles2 = new string[0];

			string sLogsFolder = m_bsBackup.LogsFolder;

			if (Directory.Exists(sLogsFolder))
				sFiles2 = Directory.GetFiles(sLogsFolder, "ErrLog*.txt");

			if (Directory.Exists(sLogsFolder))
				sFiles = Directory.GetFiles(sLogsFolder, "BkpLog*.txt");
		
			if (sFiles.Length != 0)
			{
				foreach(string sFile in sFiles)
				{
					try
					{
						// The file name is taken between the last separator and the last dot, so
						// "…\BkpLog20210305143000.txt" gives "BkpLog20210305143000".
						int iDot = sFile.LastIndexOf(Path.DirectorySeparatorChar) + 1;
						int iEnd = sFile.LastIndexOf(".");

						string sFull = sFile.Substring(iDot, iEnd - iDot);
						// Names follow the pattern prefix (6 chars) + yyyyMMdd + HHmmss, e.g.
						// "BkpLog20210305143000" gives date "20210305" and hour "143000".
						string sDate = sFull.Substring(6, 8);
						string sHour = sFull.Substring(14, 6);

						// A name too short for the fixed offsets makes Substring throw, and the
						// empty catch skips that file.
						Log log = new TraceLog(sFile, sFull,
							sDate, sHour, m_bsBackup);
						this.Add(log);
					}
					catch
					{
						// do nothing
					}
				}
			}

			if (sFiles2.Length != 0)
			{
				foreach(string sFile in sFiles2)
				{
					try
					{
						int iDot = sFile.LastIndexOf(Path.DirectorySeparatorChar) + 1;
						int iEnd = sFile.LastIndexOf(".");

						string sFull = sFile.Substring(iDot, iEnd - iDot);
						string sDate = sFull.Substring(6, 8);
						string sHour = sFull.Substring(14, 6);

						Log log = new Error(sFile, sFull,
							sDate, sHour, m_bsBackup);
						this.Add(log);
					}
					catch
					{
						// do nothing
					}
				}
			}
			// Trace and error logs are both in the list by now, so the form shows them together.
			SetValues();

			// Sorted newest first on column 1, replacing any order the user chose.
			frmLogs.Singleton.lvwColumnSorter.SortColumn = 1;
			frmLogs.Singleton.lvwColumnSorter.Order = SortOrder.Descending;
			frmLogs.Singleton.lvLogs.Sort();

		}

		public void SetValues()
		{
			m_fForm.ClearLogs();

			foreach(Log log in m_alLogs)
				m_fForm.AddLog(log);
		}

		public Log this[int piIndex]
		{
			get{ return (Log)m_alLogs[piIndex] ; }
			set{ m_alLogs[piIndex] = value; }
		}

		public int Count
		{
			get{ return m_alLogs.Count; }
		}

		public void Add(Log plLog)
		{
			m_alLogs.Add(plLog);
		}

		public void Clear()
		{
			m_alLogs.Clear();
		}

		public void Remove(Log plLog)
		{
			m_alLogs.Remove(plLog);
		}

		public void RemoveAt(int piIndex)
		{
			m_alLogs.RemoveAt(piIndex);
		}

		public void Insert(int piIndex, Log plLog)
		{
			m_alLogs.Insert(piIndex, plLog);
		}

		public int IndexOf(Log plLog)
		{
			return m_alLogs.IndexOf(plLog);
		}

		public void DeleteLog(Log plLog)
		{
			Remove(plLog);
			plLog.Delete();
		}

		public void ClearLogsFolder()
		{
			// Deletes only files known to this list; other files in the logs folder stay.
			foreach(Log log in m_alLogs)
				if (File.Exists(log.Path))
					File.Delete(log.Path);

			// Clearing comes after the loop, because removing from the ArrayList during the
			// foreach would throw.
			Clear();
		}


		/// <summary>
		/// These signatures match DeleteLog and ClearLogsFolder, which the constructor hands to the
		/// form.
		/// </summary>
		public delegate void delDeleteLog(Log lLog);
        public delegate void delClearLogs();
	}
}
