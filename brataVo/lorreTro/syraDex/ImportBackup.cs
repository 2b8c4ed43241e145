/*
 * Imports a folder tree chosen on the import form into a structure and writes it out for a date
 * range, then reports a CD mark read from a local text file. The form's import handler leads to
 * OnImportBackupStructure, which checks the parameters, collects folders into a Folder, shows each
 * written file name on the form's label, and closes the form.
 */
using obrorio;
using System;
using System.IO;

namespace brataVo.lorreTro.syraDex
{
	/// <summary>
	/// Summary description for ImportBackup.
	/// </summary>
	public class ImportBackup : Editable
	{
		private global::brataVo.talmeRen.lanraNor.frmImportBackup m_fForm = global::brataVo.talmeRen.lanraNor.frmImportBackup.Singleton;

		protected override void ResetAssociatedForm()
		{
			AssociatedForm = global::brataVo.talmeRen.lanraNor.frmImportBackup.Singleton;
			// Replaces the handler of an earlier opening, so one click imports once.
			global::brataVo.talmeRen.lanraNor.frmImportBackup.Singleton.ImportBackupStructure = new global::brataVo.talmeRen.lanraNor.frmImportBackup.ImportBackupEventHandler(OnImportBackupStructure);
		}

		public ImportBackup()
		{
		}

		public void OnImportBackupStructure()
		{
			// When validation fails, a message is shown and nothing is read.
			if (m_fForm.CheckParametersValidation())
			{
				string sCurrentPath = m_fForm.CDDriveName;
				Folder fFolderPath = new Folder();

				string sFullPath = sCurrentPath;
				DirectoryInfo diCurrentDirInfo = new DirectoryInfo(sFullPath);
				
				// A missing root folder ends the import silently, and the form stays open.
				if (!diCurrentDirInfo.Exists)
					return;
				DirectoryInfo[] diFoldersInfo;

				// Each top-level subfolder is passed with its full path and name, and
				// AddSubFolderRecursively handles the levels below.
				diFoldersInfo = diCurrentDirInfo.GetDirectories();
				foreach (DirectoryInfo diCurrentFolderInfo in diFoldersInfo)
					fFolderPath.AddSubFolderRecursively(diCurrentFolderInfo.FullName, diCurrentFolderInfo.Name);

				string sBackupFromDate;
				string sBackupToDate;
				
				sBackupFromDate = FormatDateInULFormat(m_fForm.BackupFromDate);
				sBackupToDate = FormatDateInULFormat(m_fForm.BackupToDate);

				// The handler is attached before writing, so every file name written is shown on
				// the form's label.
				fFolderPath.WriteFileToStructure += new Folder.WriteFileToStructureEventHandler(OnAddFileToStructrure);
				fFolderPath.WriteStructureToFile(sBackupFromDate, sBackupToDate);
				
				string sCDMark = GetCDMark();
				m_fForm.ShowInformation("Import done! Mark CD as #" + sCDMark);
				m_fForm.Close();
			}
			else
				m_fForm.ShowInformation("From date is great then To date");


		}

		/// <summary>
		/// Reads CDInfo/CdsNames relative to the working directory, creating it empty if missing,
		/// and returns the number before the first space of its last line. For example, a last line
		/// "12 Disk" gives "12". An empty file gives "1", and a last line with no space gives "".
		/// </summary>
		private string GetCDMark()
		{
			string sMark = "";
            FileInfo cdFile = new FileInfo(Path.Combine("CDInfo", "CdsNames"));
			if (!cdFile.Exists)
			{
				System.IO.Directory.CreateDirectory("CDInfo");
				FileStream fsTemp = new FileStream(Path.Combine("CDInfo", "CdsNames"), FileMode.CreateNew, FileAccess.ReadWrite);
                fsTemp.Close();
                sMark = "1";
			}

			FileStream fs = new FileStream(Path.Combine("CDInfo", "CdsNames"), FileMode.OpenOrCreate, FileAccess.ReadWrite);
			StreamReader sr = new StreamReader(fs);
			string sRow = "";
			string sFinalRow = "";
			while ((sRow = sr.ReadLine()) != null)
				sFinalRow = sRow;
			sr.Close();
			fs.Close();
			if (sFinalRow == "")
				sMark = "1";
			else
			{
				// Convert.ToInt32 normalizes the prefix, so "007 x" becomes "7", and it throws
				// FormatException if the prefix is not numeric.
				int iSpaceIndex = sFinalRow.IndexOf(" ");
				if (iSpaceIndex != -1)
					sMark = Convert.ToInt32(sFinalRow.Substring(0, iSpaceIndex)).ToString();
			}

			return sMark;
		}

		private void OnAddFileToStructrure(string sFileName)
		{
			m_fForm.SetLoadFileLabelText(sFileName);
		}

		/// <summary>
		/// Builds year, month and day with no separators, zero-padding month and day. For example,
		/// month 3 and day 5 become "03" and "05" after the year. The year is not padded.
		/// </summary>
		private string FormatDateInULFormat(DateTime pdtFrom)
		{
			string sYear = pdtFrom.Year.ToString();
			string sMonth = null;
			string sDay = null;
			int FromMonth = pdtFrom.Month;
			if (FromMonth<10)
				sMonth = "0" + FromMonth.ToString();
			else
				sMonth = FromMonth.ToString();
			int FromDay = pdtFrom.Day;
			if (FromDay<10)
				sDay = "0" + FromDay.ToString();
			else
				sDay = FromDay.ToString();

			return sYear + sMonth + sDay;
		}
	}
}
