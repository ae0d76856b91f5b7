// Stand-in for the backup engine's COM interop library (BackupClientEngineControlLib): its enums.
// Only the members the agent uses. Numeric values are given where the agent's casts fix them;
// the others are plain declaration order.

namespace BackupClientEngineControlLib
{
    public enum ALVONOType
    {
        HYPERV = 0,
        VMWARE = 1
    }

    public enum VMStatus
    {
        REQUEST_REPLICA = 0,
        REPLICA_STARTED = 1,
        REPLICA_STOPPED = 2,
        REPLICA_SUSPENDED = 3,
        REQUEST_MACHINE = 4,
        MACHINE_POWEREDOFF = 5,
        MACHINE_POWEREDON = 6,
        MACHINE_SUSPENDED = 7,
        REQUEST_CBT = 8,
        CBT_ENABLED = 9,
        CBT_DISABLED = 10
    }

    public enum VMCommand
    {
        REPLICA_START = 0,
        REPLICA_STOP = 1,
        REPLICA_SUSPEND = 2,
        REPLICA_RESUME = 3,
        MACHINE_POWEROFF = 4,
        MACHINE_SUSPEND = 5,
        MACHINE_RESUME = 6,
        MACHINE_POWERON = 7,
        VMCMD_ENABLE_CBT = 8,
        VMCMD_DISABLE_CBT = 9
    }

    public enum JobStopCode
    {
        NS_STOP_IMMEDIATELY = 0
    }

    // (int)state > 0 means a job is busy.
    public enum eJobState
    {
        JOBSTATE_NONE = 0
    }

    // Holds the eJobState constant that BackupClientService assigns to NS_JOBSTATUS.state.
    public static class JobStateCode
    {
        public const eJobState JS_NONE = eJobState.JOBSTATE_NONE;
    }

    // Values are Windows LCIDs ((Int32)lang goes to new CultureInfo(int)).
    public enum LangType
    {
    }

    // The log database's "jobtype" values 1, 3, 6, 9, 10 and 11 are backups, restores and replications.
    public enum JobType
    {
        JOB_UNSPECIFIED = 0,
        JOB_BACKUP = 1,
        JOB_RESTORE = 3,
        JOB_DRBACKUP = 6,
        JOB_VMREPLICATION = 9,
        JOB_VMBACKUP_SFRB = 10,
        JOB_VMRESTORE_SFRB = 11
    }

    public enum SettingsType
    {
        ST_UNQUALIFIFED = 0,
        ST_ALVONO = 1,
        ST_CMC = 2,
        ST_SYNC = 3
    }

    // Same numbering as ALVONO Schedule.RepeatTypeEnum and AgentService.ScheduleType.
    public enum SchedMode
    {
        SM_RUN_NOW = 0,
        SM_RUN_ONCE = 1,
        SM_RUN_MINUTE = 2,
        SM_RUN_HOURLY = 3,
        SM_RUN_DAILY = 4,
        SM_RUN_WEEKLY = 5,
        SM_RUN_MONTHLY = 6
    }

    public enum NsMediaType
    {
        NS_REMOVABLE_DISK = 0,
        NS_FIXED_DISK = 1,
        NS_NETWORK_DISK = 2,
        NS_NETWORK_PATH = 3,
        NS_NNWEB = 4,
        NS_GRID = 5
    }

    public enum CMCDeviceClass
    {
        XSP = 0,
        NETWORK = 1
    }

    public enum StoreOpenMode
    {
        SM_QUERY = 0
    }

    public enum VMRetentionType
    {
        VMR_NONE = 0,
        VMR_DAYS = 1,
        VMR_COUNT = 2
    }

    // Same numbering as AgentService.BackupType (Full, Differential, Incremental).
    public enum BackupType
    {
        BCKTYPE_FULL = 0,
        BCKTYPE_DIFFERENTIAL = 1,
        BCKTYPE_INCREMENTAL = 2
    }

    // Same numbering as AgentService.BackupWriteMode (OverWrite, Append).
    public enum BackupWriteMode
    {
    }

    // 0 = off, 1 = on.
    public enum VerifyMode
    {
    }

    // Same numbering as AgentService.LogNotifyOption.
    public enum LogNotification
    {
    }

    public enum SecurityMode
    {
        SECURITY_NONE = 0,
        SECURITY_FULL = 1,
        SEC_NO_RESTORE = 0,
        SEC_RESTORE = 1
    }

    public enum CompressionMode
    {
        COMPRESSION_NONE = 0,
        COMPRESSION_FULL = 1
    }

    public enum EjectMode
    {
        EJECT_NONE = 0,
        EJECT_AFTER_COMPLETE = 1
    }

    public enum OpenFileMode
    {
        OPEN_FILE_NONE = 0,
        OPEN_FILE_USE_VSS = 1
    }

    public enum EncryptionMode
    {
        ENCRYPTION_NONE = 0,
        ENCRYPTION_BLOWFISH = 1
    }

    public enum DriveLetterManager
    {
        DLM_NO = 0,
        DLM_YES = 1
    }

    public enum EmptyFolderMode
    {
        EMPTY_FOLDER_NO = 0,
        EMPTY_FOLDER_YES = 1,
        EFO_RESTORE_IF_CONTENT_RESTORED = 0,
        EFO_RESTORE_ALL = 1
    }

    public enum VirusMode
    {
        VIRUS_NO_SCAN = 0,
        VIRUS_FULL_SCAN = 1,
        VMODE_DISABLED = 0,
        VMODE_ENABLED = 1
    }

    public enum VirusAction
    {
        VIRUS_FOUND_IGNORE = 0,
        VIRUS_FOUND_SKIP = 1,
        VIR_IGNORED = 0,
        VIR_DELETED = 1
    }

    public enum DrBackupType
    {
        BKPFULL = 0,
        BKPDIFF = 1,
        BKPINCR = 2
    }

    public enum DrImageType
    {
        FULL = 0
    }

    public enum DrEncodingType
    {
        ENCTYPE_NONE = 0,
        ENCTYPE_AES128 = 1,
        ENCTYPE_AES192 = 2,
        ENCTYPE_AES256 = 3
    }

    // Cast from AgentService.OverWriteMode.
    public enum OverwriteMode
    {
    }

    // Cast from AgentService.RestoreLocation.
    public enum RestoreLocation
    {
    }

    // Cast from AgentService.RestoreFinalizeDatabase.
    public enum RestoreFinalizeDatabase
    {
    }
}
