using System;
using System.IO;

namespace obrorio
{
	public class File:Entity
	{
		public delegate void VerifyProgressEventHandler(double pdProgress, File pfFile);
		private string	m_sName;
		private string m_sDestFolder;
		private string m_sSourceFilePath;
		private DateTime m_dtEntryTime;
		private Folder m_foParent;

		public VerifyProgressEventHandler VerifyProgress;

		public override string Name
		{
			get{ return m_sName;}
			set{ m_sName = value;}
		}

		public string SourceFilePath
		{
			get{ return m_sSourceFilePath;}
			set{ m_sSourceFilePath = value;}
		}

		public DateTime EntryTime
		{
			get{ return m_dtEntryTime;}
			set{ m_dtEntryTime = value;}
		}

		public Folder Parent
		{
			get{ return m_foParent;}
			set{ m_foParent = value;}
		}

		public string ParentDestination
		{
			// The parent's destination is cached on first read, so later changes to the parent are
			// not seen unless this property is set again.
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
		/// Full Destination Path of the File.
		/// Returns null if File has no Parent.
		/// </summary>
		public string Destination
		{
			get
			{
				string destination;
				destination = ParentDestination;
				if(destination == null)
					return null;

				destination = destination.Trim();
				// The trailing-backslash check keeps the separator from doubling: "D:\" gives
				// "D:\a.txt", and "D:\bk" gives "D:\bk\a.txt". If the destination is empty after
				// trimming, this index throws.
				if(destination[destination.Length - 1] == Path.DirectorySeparatorChar)
					return destination + m_sName;
				else
					return destination + Path.DirectorySeparatorChar + m_sName;
			}
		}

		/// <summary>
		/// This is the block size in characters, not bytes, because the streams are read through
		/// StreamReader.
		/// </summary>
		private static int m_iVerifyBlockSize = 10000;


		private long m_lSize = -1;

		public long Size
		{
			get
			{
				// The size is cached, and -1 means not yet measured. A file with no source path
				// counts as 0 bytes.
				if(m_lSize >= 0)
					return m_lSize;

				if(m_sSourceFilePath == null || m_sSourceFilePath.Length == 0)
				{
					m_lSize = 0;
					return m_lSize;
				}

				FileInfo fInfo = new FileInfo(SourceFilePath);
				m_lSize = fInfo.Length;

				return m_lSize;
			}
		}


		public File()
		{
		}

		/// <summary>
		/// Verify that the File written on the
		/// CD/DISK is the same as the File we wrote on HD.
		/// </summary>
		/// <returns></returns>
		public bool VerifyData()
		{
			// A file missing on the disc, e.g. after a failed burn, did not verify.
			if(!System.IO.File.Exists(Destination) || !VerifyData(m_sSourceFilePath, Destination))
				return false;

			return true;
		}
        
		/// <summary>
		/// Reads the source file and the written file block by block
		/// and compares their contents.
		/// </summary>
		/// <param name="sSourceFilePath">File.SourceFilePath</param>
		/// <param name="sDestFilePath">File.Destination</param>
		/// <returns>False if data corrupted, true if everything fine</returns>
		private bool VerifyData(string sSourceFilePath, string sDestFilePath)
		{
			if(VerifyProgress!=null)
				VerifyProgress(0, this);

			//open the file
			System.IO.FileStream fsSource = new System.IO.FileStream(sSourceFilePath,FileMode.Open,FileAccess.Read);
			// Read as Latin-1, one character for each byte, so the blocks compare the raw bytes.
			System.IO.StreamReader trSource = new StreamReader(fsSource, System.Text.Encoding.GetEncoding(28591), false);

			System.IO.FileStream fsDest = new System.IO.FileStream(sDestFilePath,FileMode.Open,FileAccess.Read);
			System.IO.StreamReader trDest = new StreamReader(fsDest, System.Text.Encoding.GetEncoding(28591), false);

			char[] pSourceBuff = new char[m_iVerifyBlockSize];
			char[] pDestBuff = new char[m_iVerifyBlockSize];

			int iBlockReadedS=0;
			int iBlockReadedD=0;
			bool bReadLoop = true;
			int iSourceChars = 0;

			// The loop ends at the first block that differs in length or content, or when the
			// source returns zero characters at end of file.
			do
			{
				iBlockReadedS = trSource.ReadBlock(pSourceBuff, 0, m_iVerifyBlockSize);
				iBlockReadedD = trDest.ReadBlock(pDestBuff, 0, m_iVerifyBlockSize);
				iSourceChars += iBlockReadedS;

				if(VerifyProgress!=null)
					VerifyProgress(Size > 0 ? (double)iSourceChars/Size : 1, this);

				// if Blocks are not of the same Length or they are not the same bytes at all
				bReadLoop = (iBlockReadedS == iBlockReadedD && IsSameBuffer(pSourceBuff, pDestBuff));
			}
			while(bReadLoop && ( iBlockReadedS != 0 ));
			
			//clean up
			trSource.Close();
			fsSource.Close();
			trDest.Close();
			fsDest.Close();


			if(VerifyProgress!=null)
				VerifyProgress(1, this);
			
			// True only if every pair of blocks matched in both length and content.
			return bReadLoop;
		}

		private bool IsSameBuffer(Char[] myBuffer1, Char[] myBuffer2)
		{
			bool bRetval = true;
			for(int cx=0;cx<myBuffer1.Length;cx++)
				if(myBuffer1[cx]!=myBuffer2[cx])
				{
					bRetval = false;
					break;
				}
			return bRetval;
		}
	}
}
