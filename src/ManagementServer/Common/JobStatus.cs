/*
 * Byte codes for a job's state, from Started at 0 to CompletedWithWarning at 4.
 */
namespace ManagementServer.Common
{
    public class JobStatus
    {
        public const byte Started = 0;
        public const byte Completed = 1;
        public const byte Failed = 2;
        public const byte Stopped = 3;
        public const byte CompletedWithWarning = 4;
    }
}
