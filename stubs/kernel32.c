/* Stand-in for the two Windows kernel32 calls of the import dialog, GetDriveType and
   GetVolumeInformation, answered from this machine's file system: a read-only mount is a CD-ROM
   drive, and the volume name is the last part of its path. Built by gcc into libkernel32.so beside
   brataVo.exe and mapped in brataVo.exe.config. */
#include <string.h>
#include <sys/statvfs.h>

#define DRIVE_NO_ROOT_DIR 1
#define DRIVE_FIXED 3
#define DRIVE_CDROM 5

int GetDriveType(const char *root)
{
	struct statvfs fs;
	if (statvfs(root, &fs) != 0)
		return DRIVE_NO_ROOT_DIR;
	return (fs.f_flag & ST_RDONLY) ? DRIVE_CDROM : DRIVE_FIXED;
}

int GetVolumeInformation(const char *root, char *volumeName, int volumeNameSize, unsigned int *serialNumber,
	unsigned int *maximumComponentLength, unsigned int *fileSystemFlags, char *fileSystemName, int fileSystemNameSize)
{
	struct statvfs fs;
	const char *name = strrchr(root, '/');
	if (statvfs(root, &fs) != 0 || volumeNameSize <= 0 || fileSystemNameSize <= 0)
		return 0;
	name = (name != NULL && name[1] != '\0') ? name + 1 : root;
	strncpy(volumeName, name, volumeNameSize - 1);
	volumeName[volumeNameSize - 1] = '\0';
	strncpy(fileSystemName, (fs.f_flag & ST_RDONLY) ? "CDFS" : "LOCAL", fileSystemNameSize - 1);
	fileSystemName[fileSystemNameSize - 1] = '\0';
	*serialNumber = (unsigned int)fs.f_fsid;
	*maximumComponentLength = (unsigned int)fs.f_namemax;
	*fileSystemFlags = (fs.f_flag & ST_RDONLY) ? 0x80000 : 0;
	return 1;
}
