namespace ManagementServer.Agent.Service.Client {
    using System;
    using System.Security.Cryptography;
    using System.IO;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.ServiceProcess;
    using System.ServiceModel;
    using System.ServiceModel.Description;
    using System.Threading;
    using Microsoft.Win32;    
    using Microsoft.Win32.SafeHandles;
    using Unity;
    using ManagementServer.Common;
    using ManagementServer.Agent.Service.AgentService;
    using ALVONO;

    /// <summary>
    /// Kind of branch in a source tree.
    /// </summary>
    public enum BranchType {
        /// <summary>No branch type.</summary>
        None = 0,
        /// <summary>Local drive.</summary>
        Drive = 1,
        /// <summary>Network location.</summary>
        Network = 2,
        /// <summary>Plugin source.</summary>
        Plugin = 3,
    }

    /// <summary>
    /// This interface defines special calls that should only be possible if we are
    /// on the WCF callback channel
    /// </summary>
    public interface ICallbackSupport {
        /// <summary>
        /// Virtualization settings
        /// </summary>
        IConfiguration VirtualizationConfiguration { get; set; }
        
        /// <summary>
        /// Backend implementation
        /// </summary>
        IBackupClientService BackupClientService { get; set; }

        /// <summary>
        /// Set the eval started flag in the communication interface.
        /// </summary>
        void SetEvalStarted();

        /// <summary>
        /// Test a domain user and password
        /// </summary>
        /// <param name="domain">Name of domain</param>
        /// <param name="user">Name of user</param>
        /// <param name="password">Password</param>
        /// <returns>True on success or false on failure</returns>
        bool TestCredentials(string domain, string user, string password);

        /// <summary>
        /// Test email settings by connecting and sending mail
        /// </summary>
        /// <param name="settings">Email settings</param>
        /// <param name="smtpPassword">Password</param>
        /// <returns>True on success or false on failure</returns>
        bool TestEmailSettings(BasePolicySettings settings, string smtpPassword);

        /// <summary>
        /// Check if agent is busy
        /// </summary>
        /// <returns>True if agent is busy false otherwise</returns>
        bool IsAgentBusy();

        /// <summary>
        /// Get application information
        /// </summary>
        /// <returns>Object with application information</returns>
        ApplicationInformation GetApplicationInformation();

        /// <summary>
        /// Update the client License information.
        /// </summary>
        /// <param name="licenseKey">License key</param>
        void UpdateClientLicense(string licenseKey);

        /// <summary>
        /// Gets the complete list of scripts.
        /// </summary>
        /// <param name="scriptList"> 
        /// Script list to contain eventual scripts
        /// </param>
        void GetScriptList(ref List<string> scriptList);

        /// <summary>
        /// Start a job based on given job name
        /// </summary>
        /// <param name="jobName">Job name</param>
        void JobStart(string jobName);

        /// <summary>
        /// Stop running job.
        /// </summary>
        void JobStop();

        /// <summary>
        /// Get a limited set of devices.
        /// </summary>
        /// <param name="deviceList">List of device details</param>
        /// <param name="onlySystem">True if only whitelisted data</param>
        void GetDeviceList(ref List<BackupDestinationObject> deviceList, bool onlySystem);

        /// <summary>
        /// Get a full set of devices.
        /// </summary>
        /// <param name="agentDevices">List of device details</param>
        void GetDeviceListEx(ref List<AgentDevice> agentDevices);

        /// <summary>
        /// Get restore media.
        /// </summary>
        /// <param name="restoreMediaList">Collected restore media objects</param>
        /// <param name="restoreMedia">Client restore media object</param>
        void GetRestoreMediaList(ref List<RestoreMedia> restoreMediaList, RestoreMedia restoreMedia);

        /// <summary>
        /// Get list of backup sources from a media
        /// </summary>
        /// <param name="backupSourceObjects">Collection of backup sources</param>
        /// <param name="media">Restore media object</param>
        /// <param name="sessionName">Session name</param>
        /// <param name="inpath">Path to session (unused)</param>
        /// <param name="secretKey">Decryption secret (de-dupe).</param>
        void GetRestoreObjects(ref List<BackupSourceObject> backupSourceObjects, RestoreMedia media, string sessionName, string inpath, string secretKey);

        /// <summary>
        /// Start a restore job now.
        /// </summary>
        /// <param name="restorePolicy">Restore settings</param>
        StartJobStatus StartRestoreJob(RestorePolicy restorePolicy);

        /// <summary>
        /// Get the id of the current running job.
        /// </summary>
        /// <param name="scriptName">Name of script used</param>
        /// <param name="jobId">Id of job (a unique number in log database)</param>
        void GetRunningJobInfo(ref string scriptName, ref int jobId);

        /// <summary>
        /// Convert a job Id to a job name
        /// </summary>
        /// <param name="jobId">Database job it</param>
        /// <returns>Job name</returns>
        string JobIdToName(long jobId);

        /// <summary>
        /// Quick check to see if a local device is read only or not.
        /// </summary>
        /// <param name="deviceStatus">Gets populated with a csv list of device names</param>
        bool AreDevicesReadOnly(ref string deviceStatus);

        /// <summary>
        /// Ask service to restart.
        /// </summary>
        bool RestartBackupService();

        /// <summary>
        /// Returns encryption types from a disaster recovery session.
        /// </summary>
        /// <param name="baseFile">DR file to inspect</param>
        /// <param name="encType">Encryption type</param>
        /// <param name="imgType">Image type</param>
        void GetDRImageType(string baseFile, ref BackupClientEngineControlLib.DrEncodingType encType, ref BackupClientEngineControlLib.DrImageType imgType);

        /// <summary>
        /// Test a secret key to see if it lets us in.
        /// </summary>
        /// <param name="baseFile">Disaster recovery file to test with.</param>
        /// <param name="secretKey">Key for encryption</param>
        bool TestDRSecretKey(string baseFile, string secretKey);
    }

    /// <summary>
    /// Interface for local device add, modify and remove.
    /// </summary>
    public interface IDeviceManager {

        /// <summary>
        /// Test new devices connection.
        /// </summary>
        /// <param name="deviceType">AgentDeviceType</param>
        /// <param name="newDevice">New agent device to validate</param>
        /// <param name="result">Validation result</param>
        void TestDeviceConnection(int deviceType, AgentDevice newDevice, ref CheckCredentialResult result);

        /// <summary>
        /// User changed a device that exist in our database. Resolve what should be removed or updated.
        /// </summary>
        /// <param name="agentSettings">Configuration settings</param>
        void ProcessDeviceList(AgentSettings agentSettings);

        /// <summary>
        /// Create a device. Any job at this point (including GUI operations) may have been halted.
        /// </summary>
        /// <param name="deviceType">AgentDeviceType</param>
        /// <param name="agentDevice">New agent device to create</param>
        DeviceActionResult CreateDevice(int deviceType, AgentDevice agentDevice);

        /// <summary>
        /// Update a device. It will be replaced so hopefully dependencies has been resolved.
        /// </summary> 
        /// <param name="deviceType">AgentDeviceType</param>
        /// <param name="agentDevice">Common agent parameters for device</param>
        DeviceActionResult UpdateDevice(int deviceType, AgentDevice agentDevice);

        /// <summary>
        /// Remove a device. UI has already informed the user properly and dependencies are
        /// being resolved.
        /// </summary>
        /// <param name="deviceType">AgentDeviceType</param>
        /// <param name="agentDevice">Common agent parameters for device</param>
        DeviceActionResult DeleteDevice(int deviceType, AgentDevice agentDevice);

        /// <summary>
        /// Merges a new xsp device with old one by moving from old to new.
        /// </summary>
        /// <param name="agentXspDeviceNew">New xsp device</param>
        /// <param name="moveStatus">Move status result</param>
        void MergeDeviceDataXsp(ref AgentXspDevice agentXspDeviceNew, ref string moveStatus);

        /// <summary>
        /// Used for merging data from existing device into the new one.
        /// </summary>
        /// <param name="deviceType">Device type</param>
        /// <param name="agentDevice">Device type</param>
        void ReadXspDevice(int deviceType, ref AgentXspDevice agentDevice);
    }

    /// <summary>
    /// Directory utilities (to facilitate UnitTesting)
    /// </summary>
    public interface IDirectoryInfoFactory {
        /// <summary>
        /// Retrieve a directory test instance
        /// </summary>
        /// <param name="directoryName">Path to directory</param>
        UnitWrappers.System.IO.IDirectoryInfo FromDirectoryName(string directoryName);
    }

    /// <summary>
    /// Contract for the component that checks backup policies and starts or unschedules their jobs.
    /// </summary>
    public interface IMonitor {
        /// <summary>
        /// Monitor backup policies to start or unschedule a job at the right time
        /// </summary>
        void MonitorBackupPolicies();
    }

    /// <summary>
    /// Interface to xdevice specific methods.
    /// </summary>
    public interface IXspDevice {
        /// <summary>
        /// Empty xdevice temporary folder (receive buffer).
        /// </summary>
        CallbackActionResult EmptyTemporaryFolderXsp();

        /// <summary>
        /// Move xdevice temporary folder to new path.
        /// </summary>
        /// <param name="newFolder">New path to xsp temporary folder</param>
        void MoveTemporaryFolderXsp(string newFolder);
    }

    /// <summary>
    /// The pathfinder generates lists of sources.
    /// </summary>
    public interface IPathFinder {
        /// <summary>
        /// Find any matching folders or files on the path already being locked
        /// </summary>
        /// <param name="path">Path to either a folder or a file. Can also contain wildcards</param>
        /// <param name="fileMask">If path contains wildcards then only files matching this mask will be returned</param>
        /// <param name="backupSourceObjects">Backup source objects collected</param>
        /// <param name="backupSourceObjectFlags">Flags from backup source objects</param>
        void FindSubPaths(string path, string fileMask, ref List<BackupSourceObject> backupSourceObjects, int backupSourceObjectFlags);
    }

    /// <summary>
    /// Raw job status queries. The latestSent argument of GetJobStatus is a database record number.
    /// It has the same int type that GetLatestRecorded returns, so a caller can pass back a value
    /// it received earlier to mark what has already been sent.
    /// </summary>
    public interface IRawCalls {
        /// <summary>Get a job status update.</summary>
        /// <param name="latestSent">The latest sent database record</param>
        /// <param name="jobStates">Job status report</param>
        /// <param name="isFirstRun">State if this is the first run</param>
        bool GetJobStatus(int latestSent, ref List<JobStates> jobStates, bool isFirstRun);

        /// <summary>
        /// Get the latest log file record
        /// </summary>
        int GetLatestRecorded(bool withActive);
    }

    /// <summary>
    /// Loosely defined datatype with key-value.
    /// </summary>
    public static class LogDatabaseKeys {
        /// <summary>Key used in log database table</summary>
        public const string StartTime = "starttime";
        /// <summary>Key used in log database table</summary>
        public const string EndTime = "endtime";
        /// <summary>Key used in log database table</summary>
        public const string Errors = "errors";
        /// <summary>Key used in log database table</summary>
        public const string Warnings = "warnings";
        /// <summary>Key used in log database table</summary>
        public const string StartTimeHex = "starttimehex";
        /// <summary>Key used in log database table</summary>
        public const string LogPath = "logpath";
        /// <summary>Key used in log database table</summary>
        public const string JobType = "jobtype";
        /// <summary>Key used in log database table</summary>
        public const string JobTypeText = "jobtypetext";
        /// <summary>Key used in log database table</summary>
        public const string ScriptSource = "scriptsource";
    }

    /// <summary>
    /// Create a single policy out of a BackupPolicy object.
    /// </summary>
    public interface IPolicyManager {

        /// <summary>
        /// Initialize xml files and existing policies
        /// </summary>
        bool InitXml();

        /// <summary>
        /// Get list of policies and their runtime states
        /// </summary>
        List<PolicyManager.PolicyState> GetPolicyStateList();

        /// <summary>
        /// Add BackupPolicy
        /// </summary>
        void AddPolicy(BackupPolicy backupPolicy);

        /// <summary>
        /// Update BackupPolicy
        /// </summary>
        void UpdatePolicy(BackupPolicy backupPolicy);

        /// <summary>
        /// Delete BackupPolicy
        /// </summary>
        void DeletePolicy(long policyId);

        /// <summary>
        /// Add backup policy to script engine
        /// </summary>
        void AddPolicyToClient(BackupPolicy bp);

        /// <summary>
        /// Delete policy from script engine.
        /// </summary>
        void DeletePolicyFromClient(string policyName);

        /// <summary>
        /// Delete script from script engine.
        /// </summary>
        void DeleteScriptFromClient(string policyName, bool asFullyQualified);

        /// <summary>
        /// Delete schedule from scheduler.
        /// </summary>
        void DeleteScheduleFromClient(string policyName);

        /// <summary>
        /// Create script from policy.
        /// </summary>
        void CreateScriptFromPolicy(BackupPolicy backupPolicy);

        /// <summary>
        /// Create schedule from policy.
        /// </summary>
        void CreateScheduleFromPolicy(BackupPolicy backupPolicy);

        /// <summary>
        /// Get the backup policies from the specified path
        /// </summary>
        void GetClientBackupPolicies(ref List<string> policyList);

        /// <summary>
        /// Start a backup session based on the policy stored locally
        /// </summary>
        bool ActivatePolicy(string clientPolicyName, string userName, ref BackupPolicy backupPolicy, ref string scriptPath);

        /// <summary>
        /// A method to remove both script and schedule from the Backup Client
        /// </summary>
        void PurgePolicy(string schName, string scriptPath);

        /// <summary>
        /// Generates a random Date and Time
        /// </summary>
        DateTime GetRandomDateTimeInRange(DateTime startDateTime, int minuteRange);

        /// <summary>
        /// Finds and returns the schedule id
        /// </summary>
        int LookupSchedule(string scheduleName);
    }

    /// <summary>
    /// Disk, Printer, Device and IPC are the plain values 0 to 3 in the low bits, not independent
    /// flags. Only Special is a true bit that may be OR-ed onto a kind. Special needs unchecked
    /// because 0x80000000 exceeds int.MaxValue, and the cast turns it into int.MinValue, the sign
    /// bit. To read the kind, mask off Special: 0x80000003 &amp; 0x7FFFFFFF gives 3, IPC.
    /// HasFlag(Disk) is true for every value because Disk is 0. HasFlag(Printer) is also true for
    /// IPC, since 3 contains bit 1.
    /// </summary>
    [Flags]
    public enum ShareType : int {
        /// <summary>Disk drive.</summary>
        Disk = 0x0,
        /// <summary>Printer queue.</summary>
        Printer = 0x1,
        /// <summary>
        /// Device (2) and Printer (1) together equal IPC (3), so kinds are compared with ==, not
        /// with bit tests.
        /// </summary>
        Device = 0x2,
        /// <summary>IPC share, special</summary>
        IPC = 0x3,
        /// <summary>IPC/Printer share were marked hidden</summary>
        Special = unchecked((int)0x80000000)
    }

    /// <summary>
    /// Access rights used when opening a token.
    /// </summary>
    internal static class TokenDesiredAccess {
        /// <summary>
        /// Token access rights are single bits, so a request combines them with |. For example,
        /// TokenQuery | TokenDuplicate = 10 (0xA). The numbers must not change because they form
        /// the access mask used when a token is opened.
        /// </summary>
        public const int TokenDuplicate = 2;

        /// <summary>
        /// Bit 8. All three rights together give 2 | 4 | 8 = 14 (0xE).
        /// </summary>
        public const int TokenQuery = 8;

        /// <summary>
        /// Bit 4, listed after TokenQuery even though it is smaller. Order in this class has no
        /// effect; only the numbers matter.
        /// </summary>
        public const int TokenImpersonate = 4;
    }
}
