/*
 * Device type codes, each a separate bit so they can be combined.
 */
namespace ManagementServer.Common
{
    public class DeviceTypes
    {
        public const int AmazonS3 = 1;
        public const int FTP = 2;
        public const int System = 4;
        public const int XSP = 8;
        public const int Network = 16;
    }
}
