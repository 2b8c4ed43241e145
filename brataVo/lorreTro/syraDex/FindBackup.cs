using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.IO;

using brataVo.talmeRen.lanraNor;

namespace brataVo.lorreTro.syraDex
{
    public class FindBackup
    {
        private frmFindBackup m_fForm = frmFindBackup.Singleton;
        
        public delegate void delOnFindBackup(string sDate, string sFileName, bool bSearchWithFileOrUser);
        public FindBackup()
        {
            // Handlers are added to the shared form on every construction, so a second FindBackup
            // would receive each event twice.
            m_fForm.onFindBackup += new delOnFindBackup(OnFindBackup);
            m_fForm.onCDViewClick += new delOnCdViewClick(OnCdViewClick);            
        }

        private void OnFindBackup(string psBackupDate, string psFileName, bool bSearchWithFileOrUser)
        {
            //sDate format (yyyymmdd)
			GetCDNumber(psBackupDate, psFileName, bSearchWithFileOrUser);
        }

        public delegate void delOnCdViewClick();
        private void OnCdViewClick()
        {
            // This assumes exactly one selected item; with none selected it throws.
            int iCdIndex = m_fForm.lwCdsLIst.SelectedItems[0].Index;
            
			string sCdMark = m_fForm.lwCdsLIst.Items[iCdIndex].Text;
            
			// Item text has the form "CD #<mark>", and the part after the last '#' names the file
			// to load.
			int iSharpSignForCDNumber = sCdMark.LastIndexOf("#");

            string sNumber = "";
			if (iSharpSignForCDNumber != -1)
                sNumber = sCdMark.Substring(iSharpSignForCDNumber + 1, sCdMark.Length - iSharpSignForCDNumber - 1);
			
			AddCDStructureToTreeView(Path.Combine("CDInfo", "brataVo_CD_" + sNumber));
            
			// Deselecting the item lets the same CD be clicked again.
			m_fForm.lwCdsLIst.SelectedItems[0].Selected = false;
        }

        private void GetCDNumber(string psBackupdate, string psFileName, bool bSearchWithFileOrUser)
        {
			//psBackupDate - format: yyyymmdd
			
            //Load file that contain CD INFO( specified CD number and date interval for data that is on the CD) and search for CD (CDs) specified
            //searched date
            FileInfo fileCdsInfo = new FileInfo(Path.Combine("CDInfo", "CdsNames"));
            if (fileCdsInfo.Exists) //if file exists
            {
                // The file is opened for write access although it is only read.
                FileStream fs = new FileStream(Path.Combine("CDInfo", "CdsNames"), FileMode.Open, FileAccess.ReadWrite);
                StreamReader sr = new StreamReader(fs);
          
                string sStartFinishDates = null;
                string sTemp = null;

                ArrayList alCdsMarks = new ArrayList();
                string sDateInCdInfo = psBackupdate;

                while ((sStartFinishDates = sr.ReadLine()) != null)
                {
                    //Get '#e# num #/e# #s# startdate #/s' ... '#s# startdate #/s'
					//		v
					//'#e# num #/e# #s# startdate #/s' - '#s# stopdate #/s'
                    string sDate1=null;
                    string sDate2=null;
					
					//scanning for a CD with the specified date
                    try
                    {
                          GetDatBetween(sStartFinishDates, ref sDate1, ref sDate2);
                          // Dates are compared as yyyymmdd integers, so numeric order matches date
                          // order. Example: 20050310 lies in 20050301..20050331. Lines that fail
                          // to parse are skipped silently.
                          if (Convert.ToInt32(sDateInCdInfo) >= Convert.ToInt32(sDate1) && 
                            Convert.ToInt32(sDateInCdInfo) <= Convert.ToInt32(sDate2))
                        {
                            // The CD mark is the text before the first space.
                            int iPos = sStartFinishDates.IndexOf(" ");
                            sTemp = sStartFinishDates.Substring(0, iPos);

                            alCdsMarks.Add(sTemp);
                        }
                    }
                    catch
                    {
                    }
                }
                sr.Close();
                fs.Close();

                //Show message that contains CD numbers, that we'll use to check (search) if file exist on  each one of them
                string sShow = ""; //Part of message that is given as information
                ArrayList alCDsIndexes = new ArrayList();

                // The list is cleared before results are added, so Items[i] below lines up with
                // alCDsIndexes[i].
                m_fForm.lwCdsLIst.Clear(); //Needed! Each time clean list, only wanted CD are added!

                if (FoundCDForSpecifiedData(alCdsMarks))
                {
                    if (CheckIfFileExistInCD(psFileName, alCdsMarks, ref alCDsIndexes, bSearchWithFileOrUser))
                    {
                        //Make string that contain CD numbers
                        for (int i=0; i< alCDsIndexes.Count; i++)
						{
                            sShow += alCDsIndexes[i].ToString() + " ";
							m_fForm.lwCdsLIst.Items.Add("CD #" + alCDsIndexes[i].ToString());
			    			m_fForm.lwCdsLIst.Items[i].ImageIndex=0;
                        }

						FormViewAfterFindBackupResult(true, sShow);
 					}
                    else
                        FormViewAfterFindBackupResult(false, null); //No entry from searching for specified user
                }
                else
                    FormViewAfterFindBackupResult(false, null); //No entry from searching for specified date
            }
            else
            {
                MessageBox.Show("Your CD bank is empty!", "Empty CD bank", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private bool CheckIfFileExistInCD(string psFileName, ArrayList alCdsMarks, ref ArrayList palCDsIndexes, bool bSearchWithFileOrUser)
        {
            bool bChecked = false; //not found

            for (int i = 0; i < alCdsMarks.Count; i++)
            {
                if (IsExistFileNameIntoCd(psFileName, alCdsMarks[i].ToString(), bSearchWithFileOrUser))
                {
                    bChecked = true; //found on one or more CDs
                    palCDsIndexes.Add(alCdsMarks[i].ToString()); //generate a list of all CDs that has specified DATE FOLDER,
                    //and contain wanted entry ( filename or user)
                }
            }
            
			return bChecked;
        }



        private bool FoundCDForSpecifiedData(ArrayList pAlCdsMarks)
        {
            if (pAlCdsMarks.Count != 0)
                return true;
            else
                return false;
        }


        private bool IsExistFileNameIntoCd(string psFileName, string psCDMark, bool bSearchWithFileOrUser)
        {
            FileStream fs = new FileStream(Path.Combine("CDInfo", "brataVo_CD_" + psCDMark), FileMode.Open, FileAccess.ReadWrite);
            StreamReader sr = new StreamReader(fs);

            string sEntry = "";
            bool bEntryFound = false;

            if (bSearchWithFileOrUser)
            {
                while ((sEntry = sr.ReadLine()) != null) 
                {
                    // The comparison ignores case, because both sides are upper-cased.
                    if (GetFileNameFromEntry(sEntry.ToUpper()) == psFileName.ToUpper())
                    {
                        bEntryFound = true;
                        break;
                    }
                }
            }
            else
            {
                while ((sEntry = sr.ReadLine()) != null)
                {
                    // This matches the user part of a file name. Example: "DMP_1_USER_DAY" gives
                    // "DMP_1_USER".
                    if (GetDatabaseUserFromFileName(GetFileNameFromEntry(sEntry.ToUpper())) == psFileName.ToUpper())
                    {
                        bEntryFound = true;
                        break;
                    }
                }
            }


            sr.Close();
            fs.Close();


            return bEntryFound;
        }

        private string GetDatabaseUserFromFileName(string sDmpFile) //'dmp_1_user_day'
        {
            string sUser = "";

            // Everything before the last underscore is kept; with no underscore, the result is
            // empty and matches only an empty search.
            int iPos = sDmpFile.LastIndexOf("_");
            if (iPos != -1)
                sUser = sDmpFile.Substring(0, iPos);

            return sUser;
        }

        private string GetFileNameFromEntry(string sEntryName) //'#e# name FileFullPath #/e#'
        {
            int iPosOfLastSlash = Math.Max(sEntryName.LastIndexOf("\\"), sEntryName.LastIndexOf("/"));

            // Takes the text after the last backslash or '/', whichever comes later, as zip
            // entries inside a catalogue use '/'. A trailing separator leaves an empty string, and
            // then the whole entry is returned.
            string sFileName = sEntryName.Substring(iPosOfLastSlash + 1, sEntryName.Length - iPosOfLastSlash - 1);
            if (sFileName.Length == 0)
                return sEntryName;
            
            return sFileName;
        }

        private void GetDatBetween(string sFileRow, ref string sFirst, ref string sSecond)
            //string '...#s# startdate #/s...#s# enddate #/s...'
        {
            int iStartPos = sFileRow.IndexOf(" ");
            // Assumes each date is exactly 8 characters following a space; shorter lines throw,
            // and the caller skips them.
            sFirst = sFileRow.Substring(iStartPos + 1, 8);

            int iSecodnPos = sFileRow.LastIndexOf(" ");
            sSecond = sFileRow.Substring(iSecodnPos + 1, 8);
        }

        private void FormViewAfterFindBackupResult(bool bFindBackup, string piCDNumber)
        {          
            if (bFindBackup)
            {
                m_fForm.pbFindBackupFalse.Visible = false;
                m_fForm.pbFindBackupTrue.Visible = true;
                m_fForm.lFindBackupResult.Visible = true;

				if (m_fForm.m_SearchByFileName)
					m_fForm.lFindBackupResult.Text = "File with specified name and selected date exists on CD";
				else
					m_fForm.lFindBackupResult.Text = "File for specified user or database and selected date exists on CD";
            }
            else
            {
                m_fForm.pbFindBackupFalse.Visible = true;
                m_fForm.pbFindBackupTrue.Visible = false;
                m_fForm.lFindBackupResult.Visible = true;

				if (m_fForm.m_SearchByFileName)
					m_fForm.lFindBackupResult.Text = "No entry on CD for specified Date and File name";
				else
					m_fForm.lFindBackupResult.Text = "No entry on CD for specified Date and user or database";
            }

            m_fForm.tvCdStructure.Nodes.Clear();
        }

        private TreeNode GetNodeFromRoot(TreeNode tnRoot, string sNodeName)
        {
            for (int i = 0; i < tnRoot.Nodes.Count; i++)
                if (tnRoot.Nodes[i].Text == sNodeName)
                    return tnRoot.Nodes[i];

            return null;
        }

        private bool IsRoot(string sEntryName)
        {
            // An entry ending in a slash is a folder. This throws on an empty string; the caller
            // filters out empty lines.
            if (sEntryName[sEntryName.Length - 1].ToString() == "\\" 
				|| sEntryName[sEntryName.Length - 1].ToString() == "/") 
                return true;
            
			return false;
        }

        private int GetFoldersCountInEntry(string sEntryName)
        {
            int iCount = 0;
            
			for (int i = 0; i < sEntryName.Length; i++)
            {
                if (sEntryName[i].ToString() == "\\")
                    iCount++;
                if (sEntryName[i].ToString() == "/")
                    iCount++;
            }

            return iCount;
        }

		//The function returns a list of parent folders that contain file "sEntryName" in the list
		//The list contains the parent folders of a file in a "bottom - top" order, so the top parent folder will be
		//added to TreeView at the end.
		
		 private ArrayList GetParentFoldersOfFile(string sEntryName)
        {
            ArrayList alFoldersNames = new ArrayList();
            
			int iFoldersCount = GetFoldersCountInEntry(sEntryName);
            
			string sTemp = sEntryName;
            
			for (int i = 0; i < iFoldersCount; i++)
            {
                // Backslashes are split first; '/' is used only once no backslash remains.
                int iSlash = sTemp.IndexOfAny(new char[] {'\\'});
               
				if (iSlash== -1) 
					iSlash = sTemp.IndexOfAny(new char[] {'/'});
				
				if (iSlash != -1)
                {
                    string sFolder = sTemp.Substring(0, iSlash);
                    alFoldersNames.Add(sFolder);
                   
					sTemp = sTemp.Substring(iSlash + 1, sTemp.Length - iSlash - 1);
                }
            }

            return alFoldersNames;
        }

        //Function returns the parent folder of a given entry
        private TreeNode GetLastParentFolderOfFile(TreeNode tnRoot, string sEntryName)
        {
            ArrayList alFoldersNames = GetParentFoldersOfFile(sEntryName);
            TreeNode tnParentFolder = null;

            tnParentFolder = tnRoot;
            for (int i = 0; i < alFoldersNames.Count; i++) //For each parent folder of the file
            {
                //Search in list of treeview nodes to find the correct parent folder. If found, go
                //deeper in TreeView until you find wanted parent of entry "sEntryName".
                for (int j = 0; j < tnParentFolder.Nodes.Count; j++)
                    if (tnParentFolder.Nodes[j].Text == alFoldersNames[i].ToString())
                    {
                        tnParentFolder = tnParentFolder.Nodes[j];
                        break; //This works for each child node of TreeView. ++alFoldersNames
                    }
            }
            //Returns the first parent folder of the file, i.e. the folder that contains the file

            return tnParentFolder;
        }

        private void AddChildFolderToParentFolder(TreeNode tnRoot, string sEntryName)
        {
            ArrayList alFoldersNames = GetParentFoldersOfFile(sEntryName);
            
			TreeNode tnParentFolder = null;

            tnParentFolder = tnRoot;
            for (int i = 0; i < alFoldersNames.Count - 1; i++) //For each parent folder of the file
            {
                //Search in list of treeview nodes to find the correct parent folder. If found, go
                //deeper in TreeView until you find wanted parent of entry "sEntryName".
                for (int j = 0; j < tnParentFolder.Nodes.Count; j++)
                    if (tnParentFolder.Nodes[j].Text == alFoldersNames[i].ToString())
                    {
                        tnParentFolder = tnParentFolder.Nodes[j];
                        break; //This works for each child node of TreeView. ++alFoldersNames
                    }
            }

            // The last name in the list is the new folder itself; its parents must already exist
            // in the tree, otherwise it is attached at the deepest match.
            tnParentFolder.Nodes.Add(new TreeNode(alFoldersNames[alFoldersNames.Count - 1].ToString()));
        }

        private string GetFileFromEntry(string sEntryName) // string 'name filefullpath'
        {
            int iLastBackSlash = sEntryName.LastIndexOf("\\");
            int iLastSlash = sEntryName.LastIndexOf("/");
            int iLastSlashInRow = -1;

            // Whichever separator appears later wins; with neither present, the whole entry is the
            // file name.
            if (iLastBackSlash >= iLastSlash)
                iLastSlashInRow = iLastBackSlash;
            else
                iLastSlashInRow = iLastSlash;

            if (iLastSlashInRow != -1)
                return sEntryName.Substring(iLastSlashInRow + 1, sEntryName.Length - iLastSlashInRow - 1);
            else
                return sEntryName;
        }

        /// <summary>
        /// File format: a blank line starts a new root, and the line after it is the root's name;
        /// the very first non-empty line is also a root. The lines that follow are folders (ending
        /// in a slash) or files under the current root.
        /// </summary>
        private void AddCDStructureToTreeView(string sCDFileFullName)
        {
            FileStream fs = new FileStream(sCDFileFullName, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs);
            string sEntry = "";
            ArrayList alTreeNodes = new ArrayList();
            int iIndex = -1;

            while ((sEntry = sr.ReadLine()) != null)
            {
                if (sEntry != "")
                {
                    if (iIndex != -1)
                    {
                        if (IsRoot(sEntry))
                        {
                            if (GetFoldersCountInEntry(sEntry) == 1)
                            {
                                // Top-level folder: the trailing slash is dropped, and the folder
                                // is added only if it is not already present, so duplicates are
                                // ignored.
                                TreeNode tnTemp = GetNodeFromRoot((TreeNode)alTreeNodes[iIndex], sEntry.Remove(sEntry.Length - 1, 1));
                                if (tnTemp == null)
                                {
                                    TreeNode tn = new TreeNode(sEntry.Remove(sEntry.Length - 1, 1));
                                    ((TreeNode)alTreeNodes[iIndex]).Nodes.Add(tn);
                                }
                            }
                            else
                                if (GetFoldersCountInEntry(sEntry) > 1)
                                {
                                    AddChildFolderToParentFolder((TreeNode)(alTreeNodes[iIndex]), sEntry);
                                }
                        }
                        else
                        {
                            //Get last folder of sEntry file from treenodes root node
                            TreeNode tnParentFolder = GetLastParentFolderOfFile((TreeNode)alTreeNodes[iIndex], sEntry);
                            string sFileNameFromEntry = GetFileFromEntry(sEntry);
                            tnParentFolder.Nodes.Add(new TreeNode(sFileNameFromEntry));
                        }
                    }
                    else
                    {
                        alTreeNodes.Add(new TreeNode(sEntry));
                        iIndex++;
                    }
                }
                else
                {
                    // The line after a blank line is taken as a new root; if the file ends there,
                    // the node text is null.
                    sEntry = sr.ReadLine();
                    alTreeNodes.Add(new TreeNode(sEntry));
                    iIndex++;
                }//if
            }//while
            
            sr.Close();
            fs.Close();
			
			m_fForm.tvCdStructure.Nodes.Clear();
            for (int i = 0; i < alTreeNodes.Count; i++)
                m_fForm.tvCdStructure.Nodes.Add((TreeNode)alTreeNodes[i]);

        }
    }
}
