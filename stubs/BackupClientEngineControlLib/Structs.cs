// Stand-in for the backup engine's COM interop library (BackupClientEngineControlLib): its structs.
// Public fields as tlbimp makes them. ushort[] fields are 0-terminated UTF-16 buffers of the sizes
// the agent allocates; the engine side allocates the ones it returns.

using System.Runtime.InteropServices;

namespace BackupClientEngineControlLib
{
    // One byte of the engine's device data map.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Byte
    {
        public byte value;
    }

    public struct Dword
    {
        public uint value;
    }

    // An SDD instance handle.
    public struct Instance
    {
        public int hHandle;
    }

    // An engine object ID; the default value means "none" or "new".
    public struct SdsId
    {
        public int id;
    }

    // A find handle.
    public struct SdsFind
    {
        public int hFind;
    }

    // An open store handle.
    public struct SdsStore
    {
        public int hStore;
    }

    public struct NS_HYPERVISOR
    {
        public ALVONOType ALVONOType;
        public ushort[] id;
        public ushort[] address;
        public ushort[] name;
        public ushort[] user;
        public ushort[] password;
    }

    public struct NS_MACHINE
    {
        public ALVONOType ALVONOType;
        public ushort[] parentid;
        public ushort[] id;
        public ushort[] name;
    }

    public struct NS_JOBSTATUS
    {
        public eJobState state;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public ushort[] device;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4096)]
        public ushort[] filename;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 140)]
        public ushort[] status;
    }

    public struct NS_JOBINFO
    {
        public int jobId;
        public int schId;
        public int removeOnComplete;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4096)]
        public ushort[] scriptPath;
    }

    public struct NS_SCHEDULE
    {
        public int id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public ushort[] schName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public ushort[] runAs;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4096)]
        public ushort[] scriptPath;
        public SchedMode schMode;
        public long startTime;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public int[] dayOfWeekMask;
        public int dayNumber;
        public int intervalSeconds;
        public int intervalMinutes;
        public int intervalHours;
        public int intervalDays;
        public int intervalWeeks;
        public int intervalMonths;
        public int timeoutSecTicks;
    }

    public struct NS_DEVICE
    {
        public ushort[] name;
        public ushort[] classId;
        public ushort[] filesys;
        public NsMediaType devtype;
        public Instance hSDD;
        public SdsId deviceId;
        public long totspace;
        public long freespace;
    }

    public struct NS_DEVICES
    {
        public int numDevices;
        public NS_DEVICE[] device;
    }

    public struct NS_DEVICE_DATA
    {
        public int version;
        // The engine's data map: 4096 bytes.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4096)]
        public Byte[] data;
    }

    // One entry of NS_ADDDEVICES.type.
    public struct NS_ADDDEVICE_TYPE
    {
        public NsMediaType mediaType;
        public Instance hSDD;
    }

    public struct NS_ADDDEVICES
    {
        public int numTypes;
        public NS_ADDDEVICE_TYPE[] type;
    }

    public struct NS_OBJECTINFO
    {
        public ushort[] name;
        public int isContainer;
        public long modifyTime;
        public long size;
    }

    public struct NS_MEDIAINFO
    {
        public ushort[] mediaName;
        public ushort[] deviceUnit;
        public ushort[] deviceClassId;
        public ushort[] deviceName;
        public int volID;
        public int bIsDeviceValid;
        public SdsId deviceId;
        public long creationTime;
    }

    public struct NS_SESSIONINFO
    {
        public ushort[] BackupSetName;
        public long creationTime;
        public long iTotalFiles;
        public long iTotalBytes;
        public int bEncrypted;
        public int volID;
        public int setID;
    }

    public struct NS_REG_INFO
    {
        public int regHasStartedTrial;
        public long regStartTrialTime;
    }

    public struct NS_LIC_INFO
    {
        public byte localBackup;
    }

    // NS_OEM_INFO.oemMailSettings.
    public struct NS_OEM_MAIL_SETTINGS
    {
        public ushort[] strServer;
        public ushort[] strUserName;
        public ushort[] strPasswd;
        public ushort[] strSender;
        public ushort[] strSenderAddr;
        public ushort[] strSubject;
        public ushort[] strRecipAddr;
        public ushort[] strRecipCC;
        public ushort[] strBody;
        public int iPort;
        public int iRetry;
        public int iTimeInt;
        public int iUseSsl;
        public int iAuthState;
    }

    public struct NS_OEM_INFO
    {
        public NS_OEM_MAIL_SETTINGS oemMailSettings;
        public ushort[] reportEmailHeaderLogoUrl;
        public ushort[] reportEmailFooterLogoUrl;
        public ushort[] reportEmailFooterCompanyAddress;
    }

    public struct NS_LOG_INFO
    {
        public int logId;
    }

    public struct NS_FILTER
    {
        public int ExcludeMaskEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3072)]
        public ushort[] ExcludeMask;
        public int IncludeMaskEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3072)]
        public ushort[] IncludeMask;
        public int MaximumSizeEnable;
        public long MaximumSize;
        public int MinimumSizeEnable;
        public long MinimumSize;
        public int ExcludeAttributesEnable;
        public uint ExcludeAttributes;
        public int AccessDateMaximumEnable;
        public long AccessDateMaximum;
        public int AccessDateMinimumEnable;
        public long AccessDateMinimum;
        public int ModifyDateMaximumEnable;
        public long ModifyDateMaximum;
        public int ModifyDateMinimumEnable;
        public long ModifyDateMinimum;
        public int CreateDateMaximumEnable;
        public long CreateDateMaximum;
        public int CreateDateMinimumEnable;
        public long CreateDateMinimum;
    }
}
