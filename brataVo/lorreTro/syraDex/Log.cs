/*
 * Shows one log file as a two-column list-view row: name, then date and time. The constructor
 * stores the path and name and reformats compact date and time strings with separators before
 * filling the row. ViewLog hands the path to Process.Start and shows any exception in a message
 * box. Delete removes the file, or reports that it is already gone.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;


using brataVo.talmeRen.syraDex;

#endregion

namespace brataVo.lorreTro.syraDex
{
	/// <summary>
	/// Summary description for Log.
	/// </summary>
	public class Log:ListViewItem
	{
		#region Properties

		public string Path
		{
			get 
			{
				return m_sPath;
			}
			set 
			{
				m_sPath = value;
			}
		}

		public string Name
		{
			get
			{
				return m_sName;
			}
			set
			{
				m_sName = value;
			}
		}

		public string Date
		{
			get
			{
				return m_sDate;
			}
			set
			{
				m_sDate = value;
			}
		}

		public string Time
		{
			get
			{
				return m_sTime;
			}
			set
			{
				m_sTime = value;
			}
		}

		#endregion

		#region Fields
		private string					m_sPath			=	"";
		private string					m_sName			=	"";
		private string					m_sDate			=	"";
		private string					m_sTime			=	"";

		private BackupSolution			m_bsBackup		=	null;
		private frmLog					m_fForm			=	frmLog.Singleton;
		#endregion

		#region Constructors and destructors

		public Log():base()
		{

		}

		public Log(string psPath, 
						string psLogName,
						string psDate,
						string psTime,
						BackupSolution pbsBackup)
		{
			m_bsBackup	= pbsBackup;
			m_sPath = psPath;
			m_sName	= psLogName;

			// Date digits "12345678" become "1234/56/78"; the second Insert uses index 7 because
			// the first slash already shifted the text. Strings too short for these indexes make
			// Insert throw.
			m_sDate = psDate.Insert(4,"/");
			m_sDate = m_sDate.Insert(7,"/");
			// Time digits "123456" become "12:34:56" in the same way.
			m_sTime	= psTime.Insert(2,":");
			m_sTime = m_sTime.Insert(5,":");

			UpdateListItemProps();
		} 


		#endregion

		#region Logic

		private void UpdateListItemProps()
		{
			// A new ListViewItem holds one subitem, its own text, so the date column is added only
			// when the count is still 1.
			SubItems[0].Text=Name;
			if(SubItems.Count==1)
				SubItems.Add("");
			SubItems[1].Text=Date+" "+Time;
		}

		protected void ViewLog()
		{
			Process loginfo = new Process();
			loginfo.StartInfo.FileName=Path;

			try
			{
				loginfo.Start();
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message,"Exception",MessageBoxButtons.OK,MessageBoxIcon.Error);
			} 
		}

		public virtual void ShowEditor()
		{

		}

		/// <summary>
		/// Deleting a path that no longer exists is not an error; it only shows an information box.
		/// </summary>
		public void Delete()
		{
			if(File.Exists(Path))
				File.Delete(Path);
			else 
				MessageBox.Show("This item is already deleted !","Deleted item",MessageBoxButtons.OK,MessageBoxIcon.Information);

		}

		#endregion

		#region Overrides

		public override string ToString()
		{
			return "Log name : "+m_sName;
		}
		#endregion


	}
}
