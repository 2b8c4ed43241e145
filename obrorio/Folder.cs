/*
 * Builds an in-memory tree of folders and files from a directory on disk, checks the copies
 * written under each item's Destination against their source files, and writes a text catalogue of
 * the tree. AddFolderRecursively walks the disk, and AddFile and AddFolder link each child to its
 * Parent and clear the cached Size. VerifyData runs VerifyDataSingleThread on a new thread: each
 * folder verifies its subfolders first and then its files, weights every child's progress by that
 * child's share of its own Size, and passes the failed File objects to OnVerifyComplete.
 * WriteStructureToFile appends a numbered record to CDInfo\CdsNames and writes the catalogue file,
 * listing the entries inside .zip files through SharpZipLib.
 */
using System;
using System.IO;
using System.Collections;
using System.Threading;


namespace obrorio
{


	public class Folder:Entity
	{
		/// <summary>
		/// OnVerifyComplete receives the list of File objects that failed, or null when every file
		/// verified.
		/// </summary>
		public delegate void OnVerifyCompleteEventHandler(ArrayList palBadFiles);
		/// <summary>
		/// Reports one file's own fraction, from 0 to 1, together with its Name.
		/// </summary>
		public delegate void VerifyChildProgressEventHandler(double pdProgress, string psName);
		/// <summary>
		/// Reports this folder's overall fraction together with its total Size in bytes.
		/// </summary>
		public delegate void VerifyProgressEventHandler(double pdProgress, long plSize);
		/// <summary>
		/// Called with each catalogue path of a plain file and of the zip entries whose prefix
		/// matches the current zip root.
		/// </summary>
		public delegate void WriteFileToStructureEventHandler(string psFilePath);

		private string m_sName;
		private string m_sDestFolder;

		public VerifyChildProgressEventHandler VerifyChildProgress;
		public VerifyProgressEventHandler VerifyProgress;
		public OnVerifyCompleteEventHandler OnVerifyComplete;

		public WriteFileToStructureEventHandler WriteFileToStructure;
   
		private FileCollection m_alFiles = new FileCollection();
		private FolderCollection m_alFolders = new FolderCollection();
		/// <summary>
		/// Set only by AddFolder on the new parent. A root folder keeps null here, so its
		/// Destination is null unless ParentDestination is assigned.
		/// </summary>
		private Folder Parent=null;

		public override string Name
		{
			get{ return m_sName;}
			set{ m_sName = value;}
		}

		public FolderCollection Folders
		{
            get{ return m_alFolders;}
		}

        public FileCollection Files
		{
			get{ return m_alFiles;}
		}

		/// <summary>
		/// Returns this Folder and its subFolders files size in bytes
		/// </summary>
		private long m_lSize = -1;
		/// <summary>
		/// -1 means not yet computed. The sum is cached after the first read, and only AddFile or
		/// AddFolder on this same folder clears it again.
		/// </summary>
		public long Size
		{
			get
			{
				if(m_lSize>=0)
					return m_lSize;

				long colSize = 0;
				foreach(Folder oFolder in Folders)
					colSize += oFolder.Size;

				foreach(File oFile in Files)
					colSize += oFile.Size;

				m_lSize = colSize;
				return m_lSize;
			}
		}

		/// <summary>
		/// An assigned value wins. Otherwise the parent's Destination is read once and cached, so
		/// later changes to the parent's destination are not seen here.
		/// </summary>
		public string ParentDestination
		{
			get{ if(m_sDestFolder!=null) return m_sDestFolder;
				 else if(Parent==null) return null;
						else
						{
							m_sDestFolder = Parent.Destination;
							return m_sDestFolder;
						}
				}
			set{ m_sDestFolder = value;}
		}

		/// <summary>
		/// Returns a full destination path to this Folder.
		/// Returns null if this Folder has no Parent.
		/// </summary>
		public string Destination
		{
			// Trailing whitespace is trimmed and a separator is added only when missing: a
			// ParentDestination of "D:\" with Name "docs" gives "D:\docs", and "D:\out " gives
			// "D:\out\docs".
			get
			{
				string destination;

				destination = ParentDestination;
				if(destination == null)
					return null;

				destination = destination.Trim();
				if(destination[destination.Length - 1] == Path.DirectorySeparatorChar)
					return destination + m_sName;
				else
					return destination + Path.DirectorySeparatorChar + m_sName;
			}
		}

		/// <summary>
		/// The fraction of this folder's Size already verified. Progress from the child that is
		/// running is added on top of it.
		/// </summary>
		private double m_dVerifyPrevProgress = 0;
		public void VerifyData()
		{
			// Returns at once. The results and all progress callbacks arrive on the worker thread.
			Thread t = new Thread(new ThreadStart(StartVerifyData));
			t.Start();
		}
		/// <summary>
		/// Helper function for asynchronic call on
		/// VerifyDataSingleThread method
		/// </summary>
		private void StartVerifyData()
		{
			ArrayList badFiles = VerifyDataSingleThread();
			if(OnVerifyComplete!=null)
				OnVerifyComplete(badFiles);
		}
		/// <summary>
		/// Subfolders are verified before files. Each child's progress handler is replaced with
		/// this folder's forwarding method, so any handler set on a child beforehand is
		/// overwritten.
		/// </summary>
		public ArrayList VerifyDataSingleThread()
		{
			ArrayList badFiles = new ArrayList();
			m_dVerifyPrevProgress = 0;

			if(VerifyProgress!=null)
			VerifyProgress(0, Size);

			foreach(Folder f in Folders)
			{
				f.VerifyChildProgress = VerifyChildProgress;
				f.VerifyProgress = new VerifyProgressEventHandler(OnFolderVerify);
				ArrayList lstFolderBadFiles = f.VerifyDataSingleThread();
				// After a subfolder finishes, its whole share is added: a 400-byte subfolder in a
				// 1000-byte folder moves the value from 0 to 0.4.
				m_dVerifyPrevProgress += (double)f.Size / Size;
				if(lstFolderBadFiles!=null)
					badFiles.AddRange(lstFolderBadFiles);
			}

			foreach(File f in Files)
			{
				if(VerifyChildProgress!=null)
				VerifyChildProgress(0, f.Name);
				f.VerifyProgress = new File.VerifyProgressEventHandler(OnFileVerify);
				if(!f.VerifyData())
					badFiles.Add(f);
				m_dVerifyPrevProgress += (double)f.Size / Size;
				if(VerifyProgress!=null)
					VerifyProgress(m_dVerifyPrevProgress, Size);
				if(VerifyChildProgress!=null)
				VerifyChildProgress(1, f.Name);
			}
 
			if(badFiles.Count > 0)
				return badFiles;

			return null;
		}

		/// <summary>
		/// Scales a subfolder's fraction by its share of this folder. With 0.4 already done, a
		/// 300-byte child of a 1000-byte folder reporting 0.5 gives 0.4 + 0.3 × 0.5 = 0.55.
		/// </summary>
		public void OnFolderVerify(double pdProgress, long plSize)
		{
			double dPart = (double)plSize / Size;
			if(VerifyProgress!=null)
			VerifyProgress(m_dVerifyPrevProgress + dPart * pdProgress, Size);
		}

		/// <summary>
		/// Forwards the file's own fraction unchanged, then reports the overall fraction with the
		/// file's part weighted the same way as in OnFolderVerify.
		/// </summary>
		public void OnFileVerify(double pdProgress, File pfFile)
		{
			if(VerifyChildProgress!=null)
			VerifyChildProgress(pdProgress, pfFile.Name);

			double dPart = (double)pfFile.Size / Size;
			if(VerifyProgress!=null)
				VerifyProgress(m_dVerifyPrevProgress + dPart * pdProgress, Size);
		}

		private void ResetSize()
		{
			m_lSize = -1;
		}

		/// <summary>
		/// "C:\a\b\" is trimmed to "C:\a\b" and yields "b". A name with no backslash is returned
		/// whole.
		/// </summary>
		private string GetName()
		{
			char searchCharacter = '\\';
			string swithoutLastBackSlash =  Name.TrimEnd(searchCharacter);
			int iLastIndex = swithoutLastBackSlash.LastIndexOf("\\");
			return swithoutLastBackSlash.Substring(iLastIndex+1, swithoutLastBackSlash.Length-iLastIndex-1);
		}

		/// <summary>
		/// psPath and psName are paired by index, so psName needs at least as many items as psPath.
		/// </summary>
		public void AddSubFolderRecursively(string[] psPath, string[] psName)
		{
			for(int ax=0; ax<psPath.Length;ax++)
				AddSubFolderRecursively(psPath[ax], psName[ax]);
		}
		public void AddSubFolderRecursively(string psPath, string psName)
		{
			Folder oFolder = new Folder();
			
			// false keeps the name from the path from being assigned, so psName set next is the
			// one used.
			oFolder.AddFolderRecursively(psPath, false);

			oFolder.Name = psName;
			AddFolder(oFolder);
		}

		public void AddSubFolderRecursively(string[] psPath)
		{
			for(int ax=0; ax<psPath.Length;ax++)
				AddSubFolderRecursively(psPath[ax]);
		}
		public void AddSubFolderRecursively(string psPath)
		{
			Folder oFolder = new Folder();
			// The name is taken from the second-to-last token of psPath, so psPath should end with
			// a separator.
			oFolder.AddFolderRecursively(psPath, true);

			AddFolder(oFolder);
		}

		public void AddFolderRecursively(string sPath, bool pbAssignFolderName)
		{
			// Splitting "C:\a\b\" gives "C:","a","b","", so the second-to-last token "b" is the
			// name. Without the trailing separator, "C:\a\b" would give "a".
			string[] allTokens = sPath.Split(new char[]{Path.DirectorySeparatorChar}, sPath.Length);

			//if we have minimum 2 Folder (one is just empty)
			if(allTokens.GetLength(0) >= 2)
			{
				string sFolderName = allTokens[allTokens.GetLength(0)-2]; //0 is Folder, 1 is the empty after last "\"
				if(pbAssignFolderName)
					Name = sFolderName;

				string[] sDirs=System.IO.Directory.GetDirectories(sPath);
				foreach(string sFile in sDirs)
				{
					Folder oFolder = new Folder();
					// A separator is appended so the split above yields this subfolder's own name.
					oFolder.AddFolderRecursively(sFile + Path.DirectorySeparatorChar, true);
					AddFolder(oFolder);
				}
			}


			//Hendle Files
			string[] sFiles=System.IO.Directory.GetFiles(sPath);
			// These files are listed even when the path has no separator and the subfolder scan
			// above was skipped.
			foreach(string sFile in sFiles)
			{
				File oFile = new File();
				oFile.SourceFilePath = sFile;
				oFile.Name = System.IO.Path.GetFileName(sFile);
				oFile.EntryTime = System.IO.Directory.GetLastWriteTime(sFile);
				AddFile(oFile);
			}

		}

		/// <summary>
		/// Only this folder's size cache is cleared, not the caches of its ancestors.
		/// </summary>
		public void AddFile(File pFile)
		{
			m_alFiles.Add(pFile);
			pFile.Parent = this;
			ResetSize();
		}
		public void AddFolder(Folder pFolder)
		{
			m_alFolders.Add(pFolder);
			pFolder.Parent = this;
			ResetSize();
		}

		private void SetArchiveFlag(string pFileFullPath)
		{
			FileAttributes colAtt = ArchiveAttribute.ArchiveFile.GetAttributes(pFileFullPath);
			// Clears the Archive bit: the file is burned.
			ArchiveAttribute.ArchiveFile.SetAttributes(pFileFullPath, colAtt & ~FileAttributes.Archive);
		}

		/// <summary>
		/// Works on SourceFilePath, so the originals on disk are changed, not the copies. Files are
		/// handled first, then each subfolder recursively.
		/// </summary>
		public void SetArchiveRecurse()
		{
			for(int iIndex=0;iIndex<m_alFiles.Count;iIndex++)
				SetArchiveFlag(m_alFiles[iIndex].SourceFilePath);

			for(int iIndex=0;iIndex<m_alFolders.Count;iIndex++)
				m_alFolders[iIndex].SetArchiveRecurse();
		}

		/// <summary>
		/// Takes the first eight characters. Substring throws ArgumentOutOfRangeException for
		/// shorter input.
		/// </summary>
		private string GetValidDateFormat(string sDateTime)
		{
				return sDateTime.Substring(0,8);
		}


		/// <summary>
		/// Makes an brataVo_CD_x File where is x next availible number and
		/// writes this files and folders names in it.
		/// Makes or/and writes to CDInfo\CdsNames file.
		/// </summary>
		/// <param name="psDateFrom">from</param>
		/// <param name="psDateTo">to</param>
		public void WriteStructureToFile(string psDateFrom, string psDateTo)	//to
		{
			string sFrom="",sTo="";

			// Nothing is written unless there is at least one subfolder and the first subfolder
			// has subfolders of its own.
			if(m_alFolders.Count>0)
			{
				int iNumberOfFolders = m_alFolders[0].m_alFolders.Count;
				if(iNumberOfFolders>0)
				{
					// When no dates are passed, the dates are taken from the first and last date
					// folder names.
					if(psDateFrom==null && psDateTo==null)
					{
						// The first and last subfolders are taken in the order they were added.
						sFrom = m_alFolders[0].Name;
						sTo = m_alFolders[m_alFolders.Count-1].Name;
					}
					else
					{
						sFrom = psDateFrom;
						sTo = psDateTo;
					}

						// The next number is computed before the record is appended, so
						// GetCurrentCdNumber below reads that same number back from the new last
						// line. If the last line is "7 ...", the record starts with "8" and the
						// catalogue file is brataVo_CD_8. Both paths are relative to the current
						// working directory.
						string sRecord = GetNextCdNumber(Path.Combine("CDInfo", "CdsNames"))
							+ " " +
							GetValidDateFormat(sFrom)
							+ " " +
							GetValidDateFormat(sTo);

					FileInfo fiCDsNames = new FileInfo(Path.Combine("CDInfo", "CdsNames")); 
					StreamWriter sw = fiCDsNames.AppendText();
					sw.WriteLine(sRecord); 
					sw.Close();

					string sBratavoNumberInCDsNamesFile = "brataVo_CD_"+GetCurrentCdNumber(Path.Combine("CDInfo", "CdsNames"));

					// Truncates any existing file of that name, so appending starts from an empty
					// file.
					CreateNewFile(Path.Combine("CDInfo", sBratavoNumberInCDsNamesFile));

					FileInfo fiCD = new FileInfo(Path.Combine("CDInfo", sBratavoNumberInCDsNamesFile)); 
					StreamWriter swCD = fiCD.AppendText();

					swCD.WriteLine("JALSATIA backup from:" + GetValidDateFormat(sFrom) +"  To:" + GetValidDateFormat(sTo));
                  
					ListAllFoldersAndAddFilesToTextFile(swCD);
					
					swCD.Close();
				}
			}
	}

		private static void CreateNewFile(string sFileFullName)
		{
			FileStream f = new FileStream(sFileFullName, FileMode.Create, FileAccess.ReadWrite);
			f.Close();
		}
     
		/// <summary>
		/// Writes, for each subfolder, a blank line, then its name, then its contents.
		/// </summary>
		private void ListAllFoldersAndAddFilesToTextFile(System.IO.StreamWriter sw)
		{
			if(m_alFolders.Count>0)
			{
				for(int i=0;i<m_alFolders.Count;i++)
				{
					sw.Write(sw.NewLine);

					string sCurrentRootDirectoryName = m_alFolders[i].Name;

					WriteFileNameToTextFile(sCurrentRootDirectoryName, sw);
					WriteFoldersFilesNamesToTextFile(m_alFolders[i], sw, sCurrentRootDirectoryName);

				}
			}
		}

		/// <summary>
		/// Compares sCurrentRoot with sNewRoot up to and including its last '\' or '/'. With root
		/// "x\a.zip\", the entry "x\a.zip\f.txt" matches, but "x\a.zip\sub/f.txt" does not.
		/// </summary>
		private bool IsSameRoot(string sCurrentRoot, string sNewRoot)
		{
			string sRoot="";
			int iLastBackSlashIndex = sNewRoot.LastIndexOf(@"\");
			int iLastSlash = sNewRoot.LastIndexOf('/');
			int iLastIndex=-1;
			if(iLastBackSlashIndex >= iLastSlash)
				iLastIndex = iLastBackSlashIndex;
			else
				iLastIndex = iLastSlash;

			sRoot = sNewRoot.Substring(0, iLastIndex+1);
			if(sCurrentRoot == sRoot)
				return true;
			else
				return false;
		}

		private string GetLastRoot(string sFIleFullName)
		{
			string sRoot="";
			int iLastBackSlashIndex= sFIleFullName.LastIndexOf(@"\");
			int iLastSlash= sFIleFullName.LastIndexOf('/');
			int iLastIndex=-1;
			if(iLastBackSlashIndex>=iLastSlash)
				iLastIndex = iLastBackSlashIndex;
			else
				iLastIndex = iLastSlash;
			sRoot =  sFIleFullName.Substring(0, iLastIndex+1);
			return sRoot;
		}

		private bool IsNewRoot(string sNewRootName, System.Collections.ArrayList alZipRoots)
		{
			for(int i=0;i<alZipRoots.Count;i++)
			{
				string sRoot = alZipRoots[i].ToString();
				if(sNewRootName == sRoot)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Lists pFolder's files first, opening each .zip file to list its entries, then writes
		/// each subfolder's line ending in '\' and recurses into it.
		/// </summary>
		private void WriteFoldersFilesNamesToTextFile(Folder pFolder, System.IO.StreamWriter sw, string psRootFolderName)
		{
			//recursion to write all files from all subFolders
			string sZipRootName="";

			System.Collections.ArrayList alTopRoots = new System.Collections.ArrayList();
			for(int i=0;i<pFolder.m_alFiles.Count;i++)
			{
				string FileFullName = pFolder.m_alFiles[i].SourceFilePath;

				string Folder_SubFolder_FileName="";

				if(IsZipFile(FileFullName))
				{
					ICSharpCode.SharpZipLib.Zip.ZipFile zf = new ICSharpCode.SharpZipLib.Zip.ZipFile(FileFullName);
					sZipRootName = pFolder.Name + @"\" + GetOnlyFileName(zf.Name)+@"\";
						WriteFileNameToTextFile(sZipRootName, sw);
						alTopRoots.Add(sZipRootName);
					// zf.Size counts the archive's entries. An entry whose prefix differs from the
					// current root writes that prefix once, the first time it appears, and makes
					// it the current root. That entry is then written but not reported through
					// WriteFileToStructure.
					for(int j=0;j<zf.Size;j++)
					{
						string sFullFileName = pFolder.Name + @"\" + GetOnlyFileName(zf.Name)+@"\" + zf[j].Name;

						//If root of file is the one we operate with
						if(IsSameRoot(sZipRootName, sFullFileName))
						{
							if(zf[j].IsFile)
							{
								if(sFullFileName.Length>=1)
									WriteFileNameToTextFile(sFullFileName, sw);
								if(WriteFileToStructure!=null)
									WriteFileToStructure(sFullFileName);
							}
							else
							{
								WriteFileNameToTextFile(sFullFileName, sw);
								if(WriteFileToStructure!=null)
									WriteFileToStructure(sFullFileName);
							}
						}
						else
						{
							string sLastRoot = GetLastRoot(sFullFileName);
							
							if(IsNewRoot(sLastRoot,alTopRoots))
							{
								WriteFileNameToTextFile(sLastRoot, sw);
								alTopRoots.Add(sLastRoot);
								sZipRootName = sLastRoot;
							}

							WriteFileNameToTextFile(sFullFileName, sw);
						}
					}
					zf.Close();
				}
				else
				{
                    // The catalogue keeps Windows separators whatever the machine's own are.
                    Folder_SubFolder_FileName = GetSubFolderAndFileName(FileFullName.Replace(Path.DirectorySeparatorChar, '\\'), psRootFolderName);
					
					if(Folder_SubFolder_FileName!=null && Folder_SubFolder_FileName.Length!=0)
					{
						WriteFileNameToTextFile(Folder_SubFolder_FileName, sw);

						if(WriteFileToStructure!=null)
							WriteFileToStructure(Folder_SubFolder_FileName);
					}
				}
			}

			for(int i=0;i<pFolder.m_alFolders.Count;i++)
			{
				
				// rezultat and alREzulteti are shared fields, so they are cleared before each
				// Recur call.
				rezultat ="";
				alREzulteti.Clear();
				string Folder_SubFolderAndFileName = Recur(pFolder) + pFolder.m_alFolders[i].Name;

				// For a chain A→B→C, where A's parent has no Name, Recur(C) collects C and then B.
				// SrediRezulteti reverses them to "B\C\", so a subfolder D of C is written as
				// "B\C\D\" unless the root name cut shortens it.
				string Folder_SubFolderAndFileName2 =  SrediRezulteti(alREzulteti) + pFolder.m_alFolders[i].Name;
				string sCleanedString = GetSubFolderAndFileName(Folder_SubFolderAndFileName2, psRootFolderName);
				if(sCleanedString!=null)
					Folder_SubFolderAndFileName2 = sCleanedString;
				WriteFileNameToTextFile(Folder_SubFolderAndFileName2 + @"\" , sw);

				WriteFoldersFilesNamesToTextFile(pFolder.m_alFolders[i], sw, psRootFolderName);
			}
		}
		string rezultat="";
		private System.Collections.ArrayList alREzulteti = new System.Collections.ArrayList();
		/// <summary>
		/// Joins the collected names in reverse order, each followed by '\'.
		/// </summary>
		private string SrediRezulteti(System.Collections.ArrayList pAl)
		{
			string vrati="";
			for(int i=pAl.Count-1; i>=0; i--)
			{
				vrati = vrati + pAl[i].ToString()  + @"\";
			}
			return vrati;
		}

		private string GetSubFolder(Folder pFolder)
		{
			return pFolder.Name;
		}

		/// <summary>
		/// Adds pFolder's name and climbs while the current folder's Parent has a non-null Name.
		/// pFolder.Parent must not be null.
		/// </summary>
		private string Recur(Folder pFolder)
		{
			//recursion from last to first folder
			if(pFolder.Parent.Name!=null)
			{
				alREzulteti.Add(GetSubFolder(pFolder));
				rezultat = rezultat + GetSubFolder(pFolder) + @"\";
				Recur(pFolder.Parent);
			}
			return rezultat;
		}

		private string GetSubFolderAndFileName(string sFullFileName, string sRootFolder)
		{
			int iStartIndex = sFullFileName.LastIndexOf(sRootFolder);
			if(iStartIndex !=-1)
			{			
				return sFullFileName.Substring(iStartIndex, sFullFileName.Length-iStartIndex);
			}
			return null;
		}

		/// <summary>
		/// True only when the string contains neither '\' nor '/'.
		/// </summary>
		private bool IsFile(string sFileFullName)
		{
			//return true if file is not folder
			int iIndexSlash = sFileFullName.IndexOfAny(@"\".ToCharArray());
			int iIndexSlash2 = sFileFullName.IndexOfAny("/".ToCharArray());
			if(iIndexSlash==-1 && iIndexSlash2==-1)
				return true;
			else 
				return false;
		}

		/// <summary>
		/// A backslash takes precedence whenever one is present: "a/b\c" gives "c", but "a\b/c"
		/// gives "b/c".
		/// </summary>
		private string GetOnlyFileName(string psFileFullPath)
		{
			int iIndexToLook = psFileFullPath.LastIndexOfAny(@"\".ToCharArray());
			int iIndexToLook2 = psFileFullPath.LastIndexOfAny("/".ToCharArray());
			string sRetValue = "";
			if(iIndexToLook==-1 && iIndexToLook2==-1)
				return psFileFullPath;
			else
			{
				if(iIndexToLook!=-1)
					sRetValue = psFileFullPath.Substring(iIndexToLook+1, psFileFullPath.Length - iIndexToLook - 1);
				else if(iIndexToLook2!=-1)
						sRetValue = psFileFullPath.Substring(iIndexToLook2+1 , psFileFullPath.Length-iIndexToLook2-1);
				return sRetValue;
			}
		}

		/// <summary>
		/// The comparison is case-sensitive, so a ".ZIP" file is listed as a plain file.
		/// </summary>
		private bool IsZipFile(string sFileFullName)
		{
			System.IO.FileInfo fiFileName = new System.IO.FileInfo(sFileFullName);   
			if(fiFileName.Extension==".zip")
				return true;

			return false;
		}

		private void WriteFileNameToTextFile(string psRecord, System.IO.StreamWriter pSw)
		{
			pSw.WriteLine(psRecord);
		}

		/// <summary>
		/// Reads the CDInfo\CdsNames file whose lines have the format "x from to",
		/// where x is the Cd number followed by two dates, all separated by white space,
		/// and returns the number following the last one.
		/// </summary>
		/// <param name="sCDsNamesFile"></param>
		/// <returns></returns>
		private string GetNextCdNumber(string sCDsNamesFile)
		{
			// Creates CDInfo and an empty CdsNames if they are missing. It returns the leading
			// number of the last line plus one, "1" when the last line is empty, and "" when that
			// line has no space. Convert.ToInt32 throws on a non-numeric prefix.
			string sRetValue = "";

			System.IO.FileInfo fiCDsNames = new FileInfo(sCDsNamesFile);   
			if(!fiCDsNames.Exists)
			{
				System.IO.Directory.CreateDirectory("CDInfo");
				FileStream f = new FileStream(sCDsNamesFile, FileMode.CreateNew,  FileAccess.ReadWrite);
				f.Close();
				sRetValue = "1";
			}

			FileStream fsCDsNames = new FileStream(sCDsNamesFile,FileMode.OpenOrCreate,FileAccess.ReadWrite);
			StreamReader srCDsNames = new StreamReader(fsCDsNames);

			string sRecord;
			
			string sCurrentLine="";
			while((sRecord=srCDsNames.ReadLine())!=null)
				sCurrentLine=sRecord;
			
			
			if(sCurrentLine == "")
				sRetValue = "1";
			else
			{
				int iIndex = sCurrentLine.IndexOf(" ");
				if(iIndex != -1)
					sRetValue = (Convert.ToInt32(sCurrentLine.Substring(0,iIndex)) + 1).ToString();
			}
			
			srCDsNames.Close();
			fsCDsNames.Close();

			return sRetValue;
		}

		/// <summary>
		/// Returns the token before the first space of the last line, or "1" when that line is
		/// empty. Substring throws if a non-empty last line has no space.
		/// </summary>
		private string GetCurrentCdNumber(string sCDsNamesFile)
		{
			FileStream fsCDsNames = new FileStream(sCDsNamesFile,FileMode.OpenOrCreate,FileAccess.ReadWrite);
			StreamReader srCDsNames = new StreamReader(fsCDsNames);

			string sRecord;
			
			string sCurrentLine="";
			while((sRecord=srCDsNames.ReadLine())!=null)
				sCurrentLine=sRecord;

			string sRetValue="";
			if(sCurrentLine == "")
				sRetValue = "1";
			else
			{
				int iIndex = sCurrentLine.IndexOf(" ");
				sRetValue = sCurrentLine.Substring(0,iIndex);
			}
			fsCDsNames.Close();
			srCDsNames.Close();

			return sRetValue;
		}
    }
}
