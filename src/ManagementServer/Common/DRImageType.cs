/*
 * Integer codes for the three disk image types, starting at zero.
 */
namespace ManagementServer.Common
{
    public class DRImageType
    {
        public const int UsedSectors = 0;
        public const int Forensic = 1;
        public const int ForensicDirect = 2;
    }
}
