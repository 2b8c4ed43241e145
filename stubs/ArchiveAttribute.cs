// Stand-in for the Windows archive attribute, which Linux file systems do not keep (under Mono no
// file reports FileAttributes.Archive and setting it does nothing). Every archive read and write
// goes through GetAttributes/SetAttributes here: a file or folder counts as archive-set until it
// is cleared, and again after any later write to it. Clearing records the modification time in
// the extended attribute user.archive.cleared.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace ArchiveAttribute
{
	public static class ArchiveFile
	{
		private const string AttributeName = "user.archive.cleared";

		[DllImport("libc", SetLastError = true)]
		private static extern int setxattr(string path, string name, byte[] value, IntPtr size, int flags);
		[DllImport("libc", SetLastError = true)]
		private static extern IntPtr getxattr(string path, string name, byte[] value, IntPtr size);
		[DllImport("libc", SetLastError = true)]
		private static extern int removexattr(string path, string name);

		private static string Stamp(string path)
		{
			return File.GetLastWriteTimeUtc(path).Ticks.ToString();
		}

		public static FileAttributes GetAttributes(string path)
		{
			FileAttributes faAttributes = File.GetAttributes(path) & ~FileAttributes.Archive;
			byte[] bValue = new byte[32];
			long lLength = (long)getxattr(path, AttributeName, bValue, (IntPtr)bValue.Length);
			if (lLength <= 0 || Encoding.ASCII.GetString(bValue, 0, (int)lLength) != Stamp(path))
				faAttributes |= FileAttributes.Archive;
			return faAttributes;
		}

		public static void SetAttributes(string path, FileAttributes fileAttributes)
		{
			FileAttributes faOthers = fileAttributes & ~(FileAttributes.Archive | FileAttributes.Directory);
			File.SetAttributes(path, faOthers == 0 ? FileAttributes.Normal : faOthers);
			if ((fileAttributes & FileAttributes.Archive) != 0)
				removexattr(path, AttributeName);
			else
			{
				byte[] bValue = Encoding.ASCII.GetBytes(Stamp(path));
				if (setxattr(path, AttributeName, bValue, (IntPtr)bValue.Length, 0) != 0)
					throw new IOException("Cannot clear the archive attribute of " + path);
			}
		}
	}
}
