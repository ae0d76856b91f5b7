/*
 * Backup source kind codes, each a distinct bit, so several can be OR-ed into one byte.
 */
namespace ManagementServer.Common
{
	public class BackupSourceObjectTypes
	{
		public const byte DriveLetters = 1;
		public const byte SQL = 2;
		public const byte Exchange = 4;
		public const byte SystemState = 8;
		public const byte Network = 16;
		public const byte Disks = 32;
		public const byte BaseImageFile = 64;
	}
}
