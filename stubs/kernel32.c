/* Stand-in for the one call the program makes into Windows' kernel32.dll: GetDriveTypeA answers
 * from the path with statfs, in the codes of DVDencoder's drive type constants. */
#include <sys/vfs.h>
#include <linux/magic.h>

#define UDF_MAGIC 0x15013346
#define CIFS_MAGIC 0xFF534D42
#define SMB2_MAGIC 0xFE534D42

int GetDriveTypeA(const char *path)
{
	struct statfs fs;

	if (path == 0 || statfs(path, &fs) != 0)
		return 1; /* NoRootDrive */
	switch ((unsigned int)fs.f_type) {
	case ISOFS_SUPER_MAGIC:
	case UDF_MAGIC:
		return 5; /* CD */
	case NFS_SUPER_MAGIC:
	case SMB_SUPER_MAGIC:
	case CIFS_MAGIC:
	case SMB2_MAGIC:
		return 4; /* Network */
	case TMPFS_MAGIC:
	case RAMFS_MAGIC:
		return 6; /* RAMDrive */
	}
	return 3; /* LocalDisk */
}
