// Stand-in for the backup engine's COM interop library (BackupClientEngineControlLib): the engine
// control interface. Every method the agent calls, all void; results come back through out/ref.
// Unless noted, an out/ref int result of 0 means failure.

namespace BackupClientEngineControlLib
{
    public interface IControl
    {
        // alvono_*
        void alvono_AddHyperVisor(ref NS_HYPERVISOR hypervisor, out string hypervisorId, int pingRequired, out int pingOk, out int result, out string message);
        void alvono_AddMachine(ref NS_MACHINE machine, out int result, out string message);
        void alvono_CleanJobHistory(string jobId, string logId);
        void alvono_DeleteHyperVisor(string hypervisorId, out int result, out string message);
        void alvono_DeleteJob(string jobId, out int result, out string message);
        void alvono_DeleteMachine(string machineId, out int result, out string message);
        void alvono_GetAppInfo(out string logExePath, out string logDataPath, out int replicationEnabled, out int sfrbEnabled, out int osSupportsVirtual);
        void alvono_GetDataStores(string hypervisorId, out string xml, out int result, out string message);
        void alvono_GetHyperVisor(ref NS_HYPERVISOR hypervisor, string hypervisorId, out int result, out string message);
        void alvono_GetHyperVisors(out string xml, out int result, out string message);
        void alvono_GetImportableBackups(string folder, out object backups);
        void alvono_GetJobHistory(string jobId, out object logs);
        void alvono_GetJobs(string machineId, out string xml, out int result, out string message);
        void alvono_GetMachineNodes(string hypervisorId, string path, out string xml, out int result, out string message);
        void alvono_GetMachinePath(string machineId, out string path, int withName);
        void alvono_GetMachineStatus(string machineId, ref VMStatus status, out int result, out string message);
        void alvono_GetMachines(string hypervisorId, out string xml, out int result, out string message);
        void alvono_GetMountStatus(string dataId, out int status, out string mountList);
        void alvono_GetProgress(out int startTime, out int totalKB, out int currentKB, out int percentComplete, out int asPercent, int percentInterval);
        void alvono_GetStoredMachinePath(string jobId, out string path, int withName);
        void alvono_InitScript(ref NS_MACHINE machine, out string jobId, out int result, out string message);
        void alvono_MountBackup(string hypervisorId, string dataId, string path, string domainAndUser, string password, out string driveLetters);
        void alvono_PingHyperVisor(ref NS_HYPERVISOR hypervisor, out int canPing, out int result, out string message);
        void alvono_RefreshJobStatus(string jobId, out string xml, out int result, out string message);
        void alvono_RunMachineCommand(string machineId, VMCommand command, out int result, out string message);
        void alvono_UnmountBackup(string hypervisorId, string dataId, string path, out string driveLetters);
        void alvono_UpdateHyperVisor(ref NS_HYPERVISOR hypervisor, out int result, out string message);

        // ext_*
        void ext_LookupScheduleId(string jobId, SettingsType settingsType, out int scheduleId, out int result, out string message);
        void ext_StartJob(string jobIdOrScriptPath, SettingsType settingsType, out int result, out string message);

        // cmc_*
        void cmc_CheckCredentials(string domain, string user, string password, ref int result);
        void cmc_ConfigDevice(Instance sdd, ref SdsId deviceId, int cmcDeviceClass, ref NS_DEVICE_DATA data, ref int changeFlags, out string message);
        void cmc_DeleteScript(string scriptPath, JobType jobType);
        void cmc_GetClientDetail(out int oemId, out string productFullName, out string clientVersion, out string licenseType, out string licenseKey, out int vmReplicationEnabled, out int vmFileLevelBackupEnabled, out int virtualDashboardSupportedOs);
        void cmc_GetClientProperty(int group, string name, out string value, out int result, out string message);
        void cmc_GetDRImageType(string baseFile, out DrEncodingType encodingType, out DrImageType imageType, out int result, out string message);
        void cmc_GetDRPaths(int key, int machineId, int diskId, out string path, out int result, out string drPathOrMessage);
        void cmc_GetLogDbxEntry(ref int id, ref int found, string keyOrLocator, out string key, out string value);
        void cmc_GetScriptList(out string fileName, JobType jobType, ref int index);
        void cmc_GetSelectedPaths(string scriptPath, JobType jobType, ref int index, out string path);
        void cmc_PutEnvVarTable(string scriptName, JobType jobType, ref int index, string entry);
        void cmc_TestDRSecretKey(string baseFile, string secretKey, out int success, out int result, out string message);
        void cmc_TestDevice(Instance sdd, ref SdsId deviceId, int cmcDeviceClass, ref NS_DEVICE_DATA data, ref int changeFlags, out string message);
        void cmc_TestEmail(string senderName, string senderAddress, string sendTo, string sendCc, string smtpHost, int auth, int port, string user, string password, int retries, int timeout, int useSsl, ref int result);
        void cmc_TestNetworkConnection(string uncPath, string domain, string user, string password, ref int status, out string message);
        void cmc_UpdateClientLicense(string licenseKey, out int success, out string message);

        // Ctl_*
        void Ctl_GetDevices(int deviceType, out NS_DEVICES devices);
        void Ctl_GetLanguage(out LangType language);
        void Ctl_GetLicenseInfo(out NS_LIC_INFO info);
        void Ctl_GetOEMInfo(out NS_OEM_INFO info);
        void Ctl_GetRegistrationInfo(out NS_REG_INFO info);
        void Ctl_Ping();
        void Ctl_PutRegistrationInfo(ref NS_REG_INFO info);

        // Job_* / Log_*
        void Job_GetInfo(ref NS_JOBINFO info);
        void Job_GetStatus(ref NS_JOBSTATUS status);
        void Job_Start(ref NS_JOBINFO info);
        void Job_Stop(JobStopCode code);
        void Log_GetNext(ref int found, out NS_LOG_INFO info);

        // Sch_*
        void Sch_Add(ref NS_SCHEDULE schedule, out int scheduleId);
        void Sch_Delete(int scheduleId);
        void Sch_Get(int scheduleId, out NS_SCHEDULE schedule);
        void Sch_GetByIndex(int index, out NS_SCHEDULE schedule);
        void Sch_Modify(ref NS_SCHEDULE schedule);

        // Sds_*
        void Sds_AllocateFind(out SdsFind find);
        void Sds_ReleaseFind(SdsFind find);
        void Sds_DeleteDevice(Instance sdd, ref SdsId deviceId);
        void Sds_GetAddDeviceTypes(int deviceType, out NS_ADDDEVICES types);
        void Sds_GetDeviceData(Instance sdd, ref SdsId deviceId, out NS_DEVICE_DATA data);
        void Sds_FindMediaFirst(SdsFind find, int deviceTypeMask, out Instance sdd, out SdsId mediaId, out NS_MEDIAINFO mediaInfo);
        void Sds_FindMediaNext(SdsFind find, out Instance sdd, out SdsId mediaId, out NS_MEDIAINFO mediaInfo);
        void Sds_FindMediaClose(SdsFind find);
        void Sds_FindSessionFirst(SdsFind find, Instance sdd, ref SdsId mediaId, out SdsId sessionId, out NS_SESSIONINFO sessionInfo, int flags);
        void Sds_FindSessionNext(SdsFind find, out SdsId sessionId, out NS_SESSIONINFO sessionInfo, int flags);
        void Sds_FindSessionClose(SdsFind find);
        void Sds_OpenStore(Instance sdd, ref SdsId sessionId, StoreOpenMode mode, int flags, int reserved, out SdsStore store);
        void Sds_FindObjectFirst(SdsFind find, SdsStore store, ref SdsId context, string path, out SdsId parentId, out NS_OBJECTINFO objectInfo);
        void Sds_FindObjectNext(SdsFind find, out SdsId parentId, out NS_OBJECTINFO objectInfo);
        void Sds_FindObjectClose(SdsFind find);
        void Sds_StringToId(string text, out SdsId id);
        void Sds_IdToString(ref SdsId id, out string text);
        void Sds_FindPluginFirst(SdsFind find, ref SdsId topLevel, string searchPath, out SdsId id, out NS_OBJECTINFO objectInfo);
        void Sds_FindPluginNext(SdsFind find, out SdsId id, out NS_OBJECTINFO objectInfo);
        void Sds_FindPluginClose(SdsFind find);
        void Sds_RefreshPlugins(Dword restartPeriod);
    }

    // The coclass interface of BControlClass.
    public interface BControl : IControl
    {
    }
}
