/*
 * Answers agent callbacks by passing requests to the backup engine reached through
 * BackupClientService.Engine and shaping what comes back into device lists, restore media, restore
 * objects and application information. A restore is browsed in steps. GetRestoreMediaList walks
 * from top-level categories to volumes and then to backup sets. GetRestoreObjects finds the chosen
 * session with GetSessionInfo, opens it with SelectSession and lists one folder level per call.
 * StartRestoreJob repeats that session lookup, has BuildRestoreScript write a script file and
 * tells the engine to run it. The opened store and the last media name and device location are
 * static, so all instances share one browsing position. Many methods log engine failures and
 * return defaults, while UpdateClientLicense, GetDRImageType and TestDRSecretKey turn them into
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using ALVONO;
using BackupClientEngineControlLib;
using ManagementServer.Encryption;
using ManagementServer.Agent.Service.AgentService;
using ServiceController;
using SFRB = ALVONO.SFRB;
using JobType = BackupClientEngineControlLib.JobType;
using RestoreLocation = BackupClientEngineControlLib.RestoreLocation;
using RestoreFinalizeDatabase = BackupClientEngineControlLib.RestoreFinalizeDatabase;

namespace ManagementServer.Agent.Service.Client
{
    /// <summary>
    /// Implements ICallbackSupport. Instance members depend on the constructor arguments, while the
    /// two decryption helpers and the SDS browsing state are static and shared by every instance.
    /// </summary>
    public class CallbackSupport : ICallbackSupport
    {
        #region Private members
        /// <summary>
        /// Text of the top-level restore category for ordinary volumes. GetRestoreMediaList returns
        /// it as a Category entry and later recognises the caller's choice by comparing the
        /// returned Media string with it, so both uses must stay equal.
        /// </summary>
        private static readonly string GeneralCategoryName = "General";
        /// <summary>
        /// Text of the second top-level category. It is offered only when virtualization is enabled
        /// and is matched by text in the same way as the general category.
        /// </summary>
        private static readonly string VirtualizationCategoryName = "Virtualization";
        /// <summary>
        /// Store handle filled by SelectSession when it opens a session in query mode. It is
        /// static, so GetRestoreObjects searches whatever store the most recent selection opened,
        /// even one opened by another instance.
        /// </summary>
        private static SdsStore sdsStore;
        private readonly ILogger logger;
        private readonly IDeviceManager deviceManager;
        private readonly IPolicyManager policyManager;

        // Keep track of the selection that was last sent through the Sds_Find functions.
        private static string runningMediaName = String.Empty;
        /// <summary>
        /// Paired with runningMediaName. GetRestoreObjects compares both values with the incoming
        /// media and reselects the session when either differs, and both start empty.
        /// </summary>
        private static string runningDevLocation = String.Empty;

        /// <summary>
        /// Gives the latest recorded history id. StartRestoreJob reads it before and after starting
        /// a job to tell whether the engine has reacted.
        /// </summary>
        private readonly IRawCalls rawCalls;
        #endregion


        #region Constructors
        /// <summary>
        /// Leaves logger, deviceManager, policyManager and rawCalls unset, because readonly fields
        /// can only be assigned in a constructor. Only the two public properties can still be
        /// filled afterwards.
        /// </summary>
        public CallbackSupport()
        {
        }

        /// <summary>
        /// Stores the collaborators. BackupClientService must be set before any engine call,
        /// because almost every method reaches the engine through its Engine property.
        /// </summary>
        public CallbackSupport(ILogger logger, IDeviceManager deviceManager, IPolicyManager policyManager, IBackupClientService backupClientService, IConfiguration virtualizationConfiguration, IRawCalls rawCalls)
        {
            this.logger = logger;
            this.deviceManager = deviceManager;
            this.policyManager = policyManager;

            BackupClientService = backupClientService;
            VirtualizationConfiguration = virtualizationConfiguration;
            this.rawCalls = rawCalls;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gateway to the engine and to job status. Nearly every method dereferences it.
        /// </summary>
        public IBackupClientService BackupClientService { get; set; }
        /// <summary>
        /// Tells whether virtualization is enabled and lists the configured jobs that
        /// GetRestoreMediaList and GetRestoreObjects search by ID.
        /// </summary>
        public IConfiguration VirtualizationConfiguration { get; set; }

        #endregion

        #region Public methods

        #region Inherited from ICallbackSupport

        /// <summary>
        /// Replaces four encrypted fields with their decrypted values on the same object and
        /// returns that object, so the caller's settings hold plain values afterwards.
        /// </summary>
        public static BackupPolicySetting DecryptPolicySettings(BackupPolicySetting policySettings)
        {
            policySettings.RunAsPassword = EncryptionUtility.Decrypt(policySettings.RunAsPassword);
            policySettings.SecretKey = EncryptionUtility.Decrypt(policySettings.SecretKey);
            policySettings.EmailSMTPPassword = EncryptionUtility.Decrypt(policySettings.EmailSMTPPassword);
            policySettings.NetworkCredentialsPassword = EncryptionUtility.Decrypt(policySettings.NetworkCredentialsPassword);

            return policySettings;
        }

        /// <summary>
        /// Same four steps for restore settings. BuildRestoreScript calls this overload and assigns
        /// the result back to the policy before copying the passwords and key into the engine
        /// settings.
        /// </summary>
        public static RestorePolicySettings DecryptPolicySettings(RestorePolicySettings policySettings)
        {
            policySettings.RunAsPassword = EncryptionUtility.Decrypt(policySettings.RunAsPassword);
            policySettings.SecretKey = EncryptionUtility.Decrypt(policySettings.SecretKey);
            policySettings.EmailSMTPPassword = EncryptionUtility.Decrypt(policySettings.EmailSMTPPassword);
            policySettings.NetworkCredentialsPassword = EncryptionUtility.Decrypt(policySettings.NetworkCredentialsPassword);

            return policySettings;
        }

        /// <summary>
        /// Records the trial start time in the engine's registration data. Failures are logged
        /// only, so the caller cannot tell whether the time was written.
        /// </summary>
        public void SetEvalStarted()
        {
            try
            {
                NS_REG_INFO regInfo;
                BackupClientService.Engine.Ctl_GetRegistrationInfo(out regInfo);
                // Writes only when no trial has started yet, so later calls keep the first
                // recorded start time.
                if (regInfo.regHasStartedTrial == 0)
                {
                    regInfo.regStartTrialTime = ALVONO.BackupClientService.DateTimeToLong(DateTime.Now);
                    BackupClientService.Engine.Ctl_PutRegistrationInfo(ref regInfo);
                }
            }
            catch (Exception e)
            {
                logger.Error(String.Format("Error updating reginfo regStartTrialDate member: {0}", e.Message));
            }
        }

        /// <summary>
        /// Status starts at 0 and counts as valid only when the engine sets it to 1. An exception
        /// from the engine leaves it at 0, so the method returns false instead of throwing.
        /// </summary>
        public bool TestCredentials(string domain, string user, string password)
        {
            int status = 0;
            try
            {
                BackupClientService.Engine.cmc_CheckCredentials(domain, user, password, ref status);
            }
            catch (Exception ex)
            {
                logger.Error(String.Format("Error Checking Credentials: {0}", ex.Message));
            }
            return status == 1;
        }

        /// <summary>
        /// Uses the smtpPassword argument rather than the password stored in settings, so the
        /// caller supplies it in whatever form the engine expects.
        /// </summary>
        public bool TestEmailSettings(BasePolicySettings settings, string smtpPassword)
        {
            int status = 0;
            string emailSendName = settings.EmailSendName;
            string emailSendFrom = settings.EmailSendFrom;
            string emailSendTo = settings.EmailSendTo;
            string emailSendCc = settings.EmailSendCc;
            string emailSmtpHost = settings.EmailSMTPHost; // smtpHost
            // Missing nullable values fall back to no authentication, port 25, one retry, timeout
            // 5 and no SSL. BuildRestoreScript applies the same defaults to the restore email
            // settings.
            bool emailSmtpAuthenticate = settings.EmailSMTPAuthenticate ?? false;
            int emailSmtpPort = settings.EmailSMTPPort ?? 25; // smtpPort
            string emailSmtpUserName = settings.EmailSMTPUserName; // smtpUserName
            int emailRetries = settings.EmailRetries ?? 1; // iRetry
            int emailTimeout = settings.EmailTimeout ?? 5; // iTimeInt
            bool emailUseSsl = settings.EmailUseSsl ?? false;

            try
            {
                // The engine takes flags as integers, so each bool becomes 1 or 0. The status is
                // set through ref and counts as success only at 1.
                BackupClientService.Engine.cmc_TestEmail(
                    emailSendName, emailSendFrom, emailSendTo, emailSendCc,
                    emailSmtpHost, emailSmtpAuthenticate ? 1 : 0, emailSmtpPort, emailSmtpUserName, smtpPassword,
                    emailRetries, emailTimeout, emailUseSsl ? 1 : 0, ref status);
            }
            catch (Exception e)
            {
                logger.Error(String.Format("Error Checking Credentials: {0}", e.Message));
            }
            return status == 1;
        }

        /// <summary>
        /// Any positive job state counts as busy. There is no try block here, so engine failures
        /// reach the caller.
        /// </summary>
        public bool IsAgentBusy()
        {
            NS_JOBSTATUS status = new NS_JOBSTATUS();
            BackupClientService.GetJobStatus(ref status);
            return ((int)status.state > 0);
        }

        public ApplicationInformation GetApplicationInformation()
        {
            string informational = string.Empty;
            // AreDevicesReadOnly catches its own errors and reports read-only on failure, so this
            // step never stops the method.
            bool disableDeviceChanges = AreDevicesReadOnly(ref informational);
            int oemId;
            string clientVersion;
            string productFullName;
            string licenseType;
            string licenseKey;
            int virtualMachineReplicationEnabled;
            int virtualMachineFileLevelBackupEnabled;
            int virtualDashboardSupportedOs;

            // Unlike GetOemId, this engine call has no try block, so a failure propagates to the
            // caller. The three integer flags are converted below with Convert.ToBoolean, where
            // any non-zero value becomes true.
            BackupClientService.Engine.cmc_GetClientDetail(out oemId, out productFullName, out clientVersion, out licenseType, out licenseKey, out virtualMachineReplicationEnabled, out virtualMachineFileLevelBackupEnabled, out virtualDashboardSupportedOs);
            var appInfo = new ApplicationInformation
                              {
                                  License = licenseKey,
                                  LicenseType = licenseType,
                                  Type = productFullName,
                                  VersionNumber = clientVersion,
                                  OemId = oemId,
                                  DeviceSettingsAreReadOnly = disableDeviceChanges,
                                  VirtualDashboardSupportedOs = Convert.ToBoolean(virtualDashboardSupportedOs),
                                  IsVirtualMachineFileLevelBackupEnabled = Convert.ToBoolean(virtualMachineFileLevelBackupEnabled),
                                  IsVirtualMachineReplicationEnabled = Convert.ToBoolean(virtualMachineReplicationEnabled)
                              };

            return appInfo;
        }

        /// <summary>
        /// Reports failure by throwing. When the engine returns success 0, its result text is
        /// logged and becomes the exception message.
        /// </summary>
        public void UpdateClientLicense(string licenseKey)
        {
            int success;
            string result;
            BackupClientService.Engine.cmc_UpdateClientLicense(licenseKey, out success, out result);
            if (success == 0)
            {
                logger.Error(result);
                throw new Exception(result);
            }
        }

        // Scripts are like policies in the VirtualizationLightning API.
        public void GetScriptList(ref List<string> scriptList)
        {
            // Appends script names to the caller's list without clearing it. Errors are logged and
            // end the listing early, keeping the names already added.
            try
            {
                // JOB_BACKUP or JOB_ANY gets strange properties (all blank)
                int iIndex = 0;
                string fileName;
                // The first call, made with index 0, returns the first name and leaves the script
                // count in iIndex. With three scripts, iIndex becomes 3, the first name is added,
                // and the loop then asks for indexes 1 and 2.
                BackupClientService.Engine.cmc_GetScriptList(out fileName, JobType.JOB_BACKUP, ref iIndex);
                // A count of 0 means there are no scripts, so the list stays unchanged.
                if (iIndex == 0)
                // No scripts found
                {
                    return;
                }
                // Cuts at the last dot, so "Daily.nbk" becomes "Daily", the same form JobStart
                // expects as jobName.
                fileName = fileName.Substring(0, fileName.LastIndexOf('.')); // Strip off '.nbk'
                scriptList.Add(fileName);
                int iCount = iIndex;
                // iCount keeps the total because each engine call takes iIndex by ref and could
                // change it.
                for (iIndex = 1; iIndex < iCount; iIndex++)
                {
                    BackupClientService.Engine.cmc_GetScriptList(out fileName, JobType.JOB_BACKUP, ref iIndex);
                    fileName = fileName.Substring(0, fileName.LastIndexOf('.')); // Strip off '.nbk'
                    scriptList.Add(fileName);
                }
            }
            catch (Exception e)
            {
                logger.Error(String.Format("Error: {0}", e));
            }
        }

        public void JobStart(string jobName)
        {
            // Add a job schedule that executes '15' seconds from now.
            NS_SCHEDULE schedule = new NS_SCHEDULE();
            // The engine structure needs fixed-size buffers before PutString copies text into
            // them: 100 slots for the name and run-as user, 4096 for the script path and 7
            // day-of-week mask entries.
            schedule.schName = new ushort[100];
            schedule.runAs = new ushort[100];
            schedule.scriptPath = new ushort[4096];
            schedule.dayOfWeekMask = new int[7];
            schedule.schMode = SchedMode.SM_RUN_ONCE;
            DateTime baseTime = DateTime.Now;
            // The run-once schedule starts 15 seconds after the current local time, converted to
            // the engine's long time format by DateTimeToLong.
            DateTime runTime = baseTime.AddSeconds(15.0);
            schedule.startTime = ALVONO.BackupClientService.DateTimeToLong(runTime);
            ALVONO.BackupClientService.PutString(jobName, schedule.schName);
            // The script path is built from the job name, so "Nightly" becomes \cmc\Nightly.nbk,
            // the folder and extension whose names GetScriptList reports.
            ALVONO.BackupClientService.PutString(String.Format(@"\cmc\{0}.nbk", jobName), schedule.scriptPath);
            // An empty run-as user is written so the buffer holds a defined empty string.
            ALVONO.BackupClientService.PutString(String.Empty, schedule.runAs);
            // Errors from Sch_Add are logged only, so the caller gets no sign that the schedule
            // failed and the new schedule id is discarded.
            try
            {
                int schedId;
                BackupClientService.Engine.Sch_Add(ref schedule, out schedId);
            }
            catch (Exception e)
            {
                logger.Error(String.Format("Error: {0}", e));
            }
        }

        public void JobStop()
        {
            try
            {
                // Asks the engine to stop the running job immediately. As with JobStart, errors
                // are logged and not reported to the caller.
                BackupClientService.Engine.Job_Stop(JobStopCode.NS_STOP_IMMEDIATELY);
            }
            catch (Exception e)
            {
                logger.Error(String.Format("Error: {0}", e));
            }
        }

        /// <summary>
        /// Get the list of Destinations for the local device.
        /// </summary>
        /// <param name="deviceList">List of device names (such as C, D, External HD, Network).</param>
        /// <param name="onlySystem">Only get System Devices</param>
        public void GetDeviceList(ref List<BackupDestinationObject> deviceList, bool onlySystem)
        {
            // Appends to the caller's list without removing duplicates. An exception ends the
            // loop, keeps the entries already added and is logged.
            try
            {
                NS_DEVICES devices;
                // Get devices that are assigned to *this* machine
                BackupClientService.Engine.Ctl_GetDevices(-1, out devices);

                NS_LIC_INFO device;
                BackupClientService.Engine.Ctl_GetLicenseInfo(out device);
                int oemId = GetOemId();
                // For OEM id 2 the localBackup flag is inverted before use: 0 reads as 1 and any
                // non-zero value reads as 0. GetOemId returns 1 when it fails, which leaves the
                // flag as the engine reported it.
                if (oemId == 2)
                {
                    device.localBackup = device.localBackup == 0 ? (byte)1 : (byte)0;
                }

                for (int i = 0; i < devices.numDevices; i++)
                {
                    BackupDestinationObject backupDestinationObject = new BackupDestinationObject();
                    string deviceName = ALVONO.BackupClientService.GetString(devices.device[i].name);
                    backupDestinationObject.Name = deviceName;

                    // We need a standard destination string for the agent to use to select in the tree control.
                    string destination = deviceName.Trim();
                    // Drive-style names are cut to their root: "C:\Data" becomes "C:\". "C:" has
                    // its colon at index 1 but a length of 2, so it stays as is, and names such as
                    // "Network" pass through trimmed.
                    if (deviceName.IndexOf(':') == 1)
                    {
                        if (deviceName.Length > 3)
                        {
                            destination = deviceName.Substring(0, 3);
                        }
                    }
                    backupDestinationObject.Path = destination;

                    // Devices default to no children. Only the disk and network cases below mark
                    // them as expandable.
                    backupDestinationObject.HasChildren = false;

                    // Starts enabled, so any device type not named in the switch is always listed.
                    bool localBackupEnabled = true;
                    switch (devices.device[i].devtype)
                    {
                        case NsMediaType.NS_REMOVABLE_DISK:
                            // USB
                            backupDestinationObject.HasChildren = true; // Sub-tree'able
                            // With localBackup equal to 1 after any OEM inversion, removable disks
                            // are left out of the list.
                            localBackupEnabled = (device.localBackup != 1);
                            break;
                        // Fixed disks with names longer than three characters are skipped, so
                        // "C:\" is listed but a mapped name such as "Z:\share" is not. The
                        // remaining ones follow the same localBackup rule as removable disks.
                        case NsMediaType.NS_FIXED_DISK:
                            // Local Disk
                            if (deviceName.Length > 3)
                            {
                                // Stop mapped drives showing up as fixed disk
                                continue;
                            }
                            backupDestinationObject.HasChildren = true; // Sub-tree'able
                            localBackupEnabled = (device.localBackup != 1);
                            break;
                        // Network
                        case NsMediaType.NS_NETWORK_DISK:
                            // Only a specific share is resolved. Its path becomes the device name
                            // followed by the configured path, while the "Network" class entry
                            // keeps the destination computed above.
                            if (deviceName != @"Network")
                            {
                                // Not a class
                                string fullPath = String.Empty;
                                try
                                {
                                    // Calls the static ReadNetworkDevice on the DeviceManager
                                    // type, not the injected deviceManager field.
                                    AgentNetworkDevice networkDevice = DeviceManager.ReadNetworkDevice(ManagementServer.Common.Device.TypeEnum.SM_NETWORK_DEVICE, deviceName);
                                    fullPath = String.Format("{0}{1}", deviceName, networkDevice.Path);
                                }
                                catch (Exception ex)
                                {
                                    string logEntry = String.Format("Error reading current network device configuration data during GetDeviceList process: {0}", ex.Message);
                                    logger.Error(logEntry);
                                }
                                // If the configuration read failed, fullPath is still empty, so
                                // the entry is listed with an empty path.
                                backupDestinationObject.Path = fullPath;
                            }
                            backupDestinationObject.HasChildren = true; // Sub-tree'able
                            break;
                        case NsMediaType.NS_NETWORK_PATH:
                            backupDestinationObject.HasChildren = true; // Sub-tree'able
                            break;
                        case NsMediaType.NS_NNWEB:
                        case NsMediaType.NS_GRID:
                            // With onlySystem set, these two remote types are skipped. Otherwise
                            // they are listed with no children.
                            if (onlySystem)
                            {
                                // These are not really system devices.
                                continue;
                            }
                            break;
                    }

                    // Network and other non-disk types never change the flag from true, so only
                    // removable and fixed disks can be hidden by localBackup.
                    if (localBackupEnabled)
                    {
                        deviceList.Add(backupDestinationObject);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(String.Format("Error in CallbackSupport::GetDeviceList: {0}", ex));
            }
        }

        /// <summary>
        /// Get an extended list of devices attached to this machine.
        /// This includes all System Devices and Logical (Remote) Devices.
        /// </summary>
        /// <param name="agentDevices">List of devices that should be displayed as valid destinations</param>
        public void GetDeviceListEx(ref List<AgentDevice> agentDevices)
        {
            // Builds typed device entries from the same engine device list as GetDeviceList.
            // Remote types are checked against deviceFilter so each one is added once.
            try
            {
                List<string> deviceFilter = new List<string>(); // This function can return duplicate devices, causing a runtime DB error if they're sent up, so we need to make sure we check first and filter them out.
                NS_DEVICES devices;
                // Get devices that are assigned to *this* machine
                BackupClientService.Engine.Ctl_GetDevices(-1, out devices);

                NS_LIC_INFO device;
                BackupClientService.Engine.Ctl_GetLicenseInfo(out device);
                int oemId = GetOemId();
                if (oemId == 2)
                {
                    device.localBackup = device.localBackup == 0 ? (byte)1 : (byte)0;
                }

                // Filter keys carry a type prefix, so one name under two types, such as
                // "FTP|Backup" and "AMZ|Backup", is kept twice, while a repeat of the same key is
                // skipped.
                for (int i = 0; i < devices.numDevices; i++)
                {
                    string deviceName = ALVONO.BackupClientService.GetString(devices.device[i].name);
                    string fileSystem = ALVONO.BackupClientService.GetString(devices.device[i].filesys);
                    // Sizes of zero or less become null, so the entry reports an unknown size
                    // instead of 0.
                    long? totalSpace = devices.device[i].totspace > 0 ? devices.device[i].totspace : (long?)null;
                    long? freeSpace = devices.device[i].freespace > 0 ? devices.device[i].freespace : (long?)null;

                    // Starts enabled, so removable and fixed disks that pass the localBackup
                    // check, and any type not handled in the switch, become AgentSystemDevice
                    // entries after the switch.
                    bool localBackupEnabled = true;
                    switch (devices.device[i].devtype)
                    {
                        // Both disk types use the localBackup flag after any OEM inversion. A
                        // value of 1 hides them.
                        case NsMediaType.NS_REMOVABLE_DISK:
                        case NsMediaType.NS_FIXED_DISK:
                            // USB or Local Disk
                            localBackupEnabled = (device.localBackup != 1);
                            break;
                        case NsMediaType.NS_NNWEB:
                            // Nirvanix
                            string nnwKey = "NNW|" + deviceName;
                            // The key is added before the configuration read, so a failed read
                            // still marks the name as seen and a repeat of it is skipped too.
                            if (deviceFilter.Contains(nnwKey))
                            {
                                continue;
                            }
                            deviceFilter.Add(nnwKey);

                            try
                            {
                                AgentXspDevice agentXspDevice = new AgentXspDevice { Name = deviceName, FileSystem = fileSystem, Size = totalSpace, FreeSpace = freeSpace };
                                // The configuration read fills the entry through ref. If it
                                // throws, the device is skipped entirely, without being added as a
                                // system device either.
                                deviceManager.ReadXspDevice(ManagementServer.Common.Device.TypeEnum.SM_XSP_DEVICE, ref agentXspDevice);
                                agentDevices.Add(agentXspDevice);
                            }
                            catch (Exception ex)
                            {
                                logger.Error(String.Format("Error reading xsp device configuration data: {0}", ex));
                                continue;
                            }
                            // Set to false so a remote device is not also added as a system
                            // device.
                            localBackupEnabled = false;
                            break;

                        case NsMediaType.NS_GRID:
                            string deviceClassId = ALVONO.BackupClientService.GetString(devices.device[i].classId);
                            // Grid devices without a class id are skipped.
                            if (String.IsNullOrEmpty(deviceClassId))
                            {
                                continue;
                            }

                            // The grid kind is chosen by a substring of the class id: "ftpp:"
                            // gives an FTP entry and "webp:" gives an AgentAmazonS3Device.
                            if (deviceClassId.Contains("ftpp:"))
                            {
                                string ftpKey = "FTP|" + deviceName;
                                if (deviceFilter.Contains(ftpKey))
                                {
                                    continue;
                                }
                                deviceFilter.Add(ftpKey);

                                var agentFtpDevice = new AgentFtpDevice { Name = deviceName, FileSystem = fileSystem, Size = totalSpace, FreeSpace = freeSpace };
                                agentDevices.Add(agentFtpDevice);
                            }
                            else if (deviceClassId.Contains("webp:"))
                            {
                                string amzKey = "AMZ|" + deviceName;
                                if (deviceFilter.Contains(amzKey))
                                {
                                    continue;
                                }
                                deviceFilter.Add(amzKey);

                                var agentAmazonS3Device = new AgentAmazonS3Device { Name = deviceName, FileSystem = fileSystem, Size = totalSpace, FreeSpace = freeSpace };
                                agentDevices.Add(agentAmazonS3Device);
                            }

                            // Grid devices whose class id matches neither substring add nothing,
                            // because the flag is cleared here for every grid device that reaches
                            // this point.
                            localBackupEnabled = false;
                            break;

                        case NsMediaType.NS_NETWORK_DISK:
                            // Network Share
                            string networkDriveKey = "NWK|" + deviceName;
                            if (deviceFilter.Contains(networkDriveKey))
                            {
                                continue;
                            }
                            deviceFilter.Add(networkDriveKey);

                            try
                            {
                                // The engine's file system and size values are written onto the
                                // entry after the configuration read, so they replace whatever the
                                // read returned for those fields.
                                AgentNetworkDevice agentNetworkDevice = DeviceManager.ReadNetworkDevice(ManagementServer.Common.Device.TypeEnum.SM_NETWORK_DEVICE, deviceName);
                                agentNetworkDevice.FileSystem = fileSystem;
                                agentNetworkDevice.Size = totalSpace;
                                agentNetworkDevice.FreeSpace = freeSpace;
                                agentDevices.Add(agentNetworkDevice);
                            }
                            catch (Exception ex)
                            {
                                logger.Error(String.Format("Error reading network device configuration data: {0}", ex));
                                // Devices whose configuration cannot be read are left out and the
                                // loop moves on.
                                continue;
                            }
                            localBackupEnabled = false;
                            break;
                    }

                    if (localBackupEnabled)
                    {
                        // Only devices that reach here with the flag still true are added,
                        // carrying the engine's name, file system and sizes.
                        var agentSystemDevice = new AgentSystemDevice { Name = deviceName, FileSystem = fileSystem, Size = totalSpace, FreeSpace = freeSpace };
                        agentDevices.Add(agentSystemDevice);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the whole enumeration. Entries already added stay in the
                // caller's list.
                logger.Error(String.Format("Error in CallbackSupport::GetDeviceListEx: {0}", ex));
            }
        }

        /// <summary>
        /// Get a list of all available restore media for the given
        /// destination.
        /// 
        /// Example: \\myserver\nsm1\5_BACKUPSETS
        /// 
        /// Should return a list of all available backup sets on the 
        /// device. In the example given the list would contain all of the available session files.
        /// </summary>
        /// <param name="restoreMediaList">Media list</param>
        /// <param name="restoreMedia"></param>
        public void GetRestoreMediaList(ref List<RestoreMedia> restoreMediaList, RestoreMedia restoreMedia)
        {
            // Answers one level of the restore tree per call, chosen by the Media text and Type of
            // the incoming item. Null or empty Media gives the categories, a Category gives
            // volumes or virtual-machine jobs, and a Volume gives backup sets.
            string restorePath = String.Empty;
            // A null restoreMedia leaves the path empty, so it is treated like a request for the
            // top level.
            if (restoreMedia != null)
            {
                restorePath = restoreMedia.Media;
            }

            try
            {
                // Device mask passed to FindMedia for the general category and to FindSessions for
                // a volume. GetSessionInfo passes the same literal, so the three must change
                // together or a listed volume can no longer be found at restore time.
                int deviceType = 7927;

                // If blank, return list of volumes and virtualization machines.
                if (String.IsNullOrEmpty(restorePath))
                {
                    // Top level: the general category is always offered.
                    restoreMediaList.Add(
                        new RestoreMedia
                        {
                            Media = GeneralCategoryName,
                            Type = RestoreMediaType.Category
                        });

                    // The virtualization category is added only when virtualization is enabled,
                    // and the Category branch checks the flag again before listing its jobs.
                    if (VirtualizationConfiguration.IsVirtualizationEnabled)
                    {
                        restoreMediaList.Add(
                            new VirtualMachineRestoreMedia
                            {
                                Type = RestoreMediaType.Category,
                                Media = VirtualizationCategoryName
                            });
                    }
                }

                // If we have a category.
                else if (restoreMedia != null && restoreMedia.Type == RestoreMediaType.Category)
                {
                    // General
                    if (restorePath == GeneralCategoryName)
                    {
                        // Get media for categories
                        FindMedia(deviceType, ref restoreMediaList);
                    }

                    // Virtual Machines.
                    else if (restorePath == VirtualizationCategoryName && VirtualizationConfiguration.IsVirtualizationEnabled)
                    {
                        // Each SFRB job becomes a Volume entry whose Media is the job ID. The
                        // Volume branch below later matches that ID against the configured jobs.
                        // LoadSettings runs before ID and Destination are read.
                        foreach (SFRB plugin in VirtualizationConfiguration.GetJobs(null).OfType<SFRB>())
                        {
                            plugin.LoadSettings();
                            restoreMediaList.Add(
                                new VirtualMachineRestoreMedia
                                {
                                    Type = RestoreMediaType.Volume,
                                    Media = plugin.ID,
                                    DeviceLocation = plugin.Destination
                                });
                        }
                    }
                }

                // Volume / BackupSet
                else if (restoreMedia != null && restoreMedia.Type == RestoreMediaType.Volume)
                {
                    // Find backup sets
                    FindSessions(ref restoreMediaList, deviceType, restorePath);

                    // If it's a virtual device, find the relevant backup jobs.  Make sure it's actually a plug-in first.
                    if (VirtualizationConfiguration.IsVirtualizationEnabled)
                    {
                        // For any volume, backup sets are listed first. A job with the same ID is
                        // then looked up. An ordinary volume name finds none and returns with only
                        // the sets. SingleOrDefault throws when two jobs share the ID, which ends
                        // in the outer catch.
                        IJob plugin = VirtualizationConfiguration.GetJobs(null).SingleOrDefault(item => item.ID == restoreMedia.Media);
                        if (plugin == null)
                        {
                            return;
                        }

                        // Add each restore point from history.
                        foreach (var restorePoint in plugin.GetHistory())
                        {
                            // Only restorable history points become backup sets.
                            if (restorePoint.IsRestorable)
                            {
                                VirtualMachine parent;
                                // The parent machine type follows the job type. Any other job type
                                // returns at once, ending the method with whatever entries were
                                // already added.
                                if (plugin is VMwareSFRB)
                                {
                                    parent = new VMwareVirtualMachine();
                                }
                                else if (plugin is HyperVSFRB)
                                {
                                    parent = new HyperVVirtualMachine();
                                }
                                else
                                {
                                    return;
                                }

                                // The hypervisor and machine ids must be in GUID text form. A
                                // badly formed id throws FormatException, which is caught and
                                // logged below.
                                parent.HypervisorId = new Guid(plugin.Machine.HyperVisor.ID);
                                parent.VirtualMachineId = new Guid(plugin.Machine.ID);
                                parent.Name = plugin.Machine.Name;
                                parent.Parent = null;

                                // Media is the start time as fourteen digits in year-to-second
                                // order, so the text sorts in time order. CreatedOn keeps the same
                                // value as a DateTime.
                                restoreMediaList.Add(
                                    new VirtualMachineRestoreMedia
                                        {
                                            Type = RestoreMediaType.BackupSet,
                                            Media = restorePoint.StartTime.ToString("yyyyMMddHHmmss"),
                                            CreatedOn = restorePoint.StartTime,
                                            DeviceLocation = restorePoint.RestoreDestinationPath,
                                            BackupJobId = new Guid(restorePoint.DataId),
                                            BackupSource = parent,
                                            BackupJobName = plugin.Name
                                        });
                            }
                        }
                    }
                }

                // We're drilling into files.  Doesn't really apply to backup sets / VMs.
                else
                {
                    // Reached for BackupSet items and any other type. Nothing is added.
                    logger.Error("Error in GetRestoreMediaList - passed in RestoreMedia object in unexpected state, cannot process");
                }
            }
            catch (Exception ex)
            {
                logger.Error(String.Format("Error in CallbackSupport::GetRestoreMediaList: {0}", ex));
            }
        }

        /// <summary>
        /// Get a list of server names / share paths to perform the restore from.
        /// Example: \\myserver\nsm1\ (win broker)
        /// </summary>
        /// <param name="backupSourceObjects">Return list of BackupSourceRestoreObjects</param>
        /// <param name="media"></param>
        /// <param name="sessionName"></param>
        /// <param name="inpath">in.  If passed in we drill deeper, if not we enumerate from root.</param>
        /// <param name="secretKey">secretKey</param>
        public void GetRestoreObjects(ref List<BackupSourceObject> backupSourceObjects, RestoreMedia media, string sessionName, string inpath, string secretKey)
        {
            string path = String.Empty;
            // Null and empty inpath both leave path empty, which lists the top level of the
            // session.
            if (!String.IsNullOrEmpty(inpath))
                path = inpath;

            // Making a call with no inpath indicates a new request.  If the device or session have
            // changed, reset the finds so we don't get random results.
            if (inpath == null || runningMediaName != media.Media || runningDevLocation != media.DeviceLocation)
            {
                // The session is reselected when inpath is null or when the media name or device
                // location differs from the last call. An empty but non-null inpath with unchanged
                // media keeps the current store. The new values are stored before the lookup.
                runningMediaName = media.Media;
                runningDevLocation = media.DeviceLocation;

                MediaRefs mediaSdsRefs = new MediaRefs();
                // GetSessionInfo returns default refs when no media or session matches, and
                // SelectSession then tries to open the store with those defaults.
                SessionRefs sessionSdsRefs = GetSessionInfo(runningMediaName, sessionName, ref mediaSdsRefs);
                // On success the static sdsStore now points at this session, and the searches
                // below use it.
                if (!SelectSession(sessionSdsRefs.Sdd, sessionSdsRefs.Id))
                {
                    logger.Warning("Error selecting session based on current selections. Will not be able to drill filelist for restore.");
                    return;
                }
            }

            SdsFind filter;
            // The find handle is closed and released only after the loop ends normally. An
            // exception skips both steps and goes to the Debug log.
            BackupClientService.Engine.Sds_AllocateFind(out filter);
            try
            {
                SdsId contextId = new SdsId();
                // One trailing backslash is removed before the search, so "C:\" is searched as
                // "C:".
                if (path.EndsWith(@"\"))
                {
                    path = path.Substring(0, path.Length - 1);
                }
                
                // Setup to query SDS for all objects.
                SdsId parentId;
                NS_OBJECTINFO objectInfo;
                // Looks up the first object under path in the current store. contextId starts as a
                // new SdsId.
                BackupClientService.Engine.Sds_FindObjectFirst(filter, sdsStore, ref contextId, path, out parentId, out objectInfo);
                // The loop has no counter. It ends when the engine returns an object with an empty
                // name.
                for (; ; )
                {
                    string objName = ALVONO.BackupClientService.GetString(objectInfo.name);
                    if (objName.Length == 0)
                    {
                        break;
                    }

                    string objFullPath;
                    // Children are joined with one backslash. With path "C:" and child "Windows"
                    // the path is "C:\Windows". At the top level, with path empty, the full path
                    // is just the child's name.
                    if (path.EndsWith(@"\"))
                    {
                        objFullPath = path + objName;
                    }
                    else if (path.Length > 0)
                    {
                        objFullPath = path + @"\" + objName;
                    }
                    else
                    {
                        objFullPath = objName;
                    }

                    // Drive names get a trailing backslash. "C:" becomes "C:\" in both the name
                    // and the path, the form GetDeviceList uses for drive destinations.
                    if (objName.EndsWith(":"))
                    {
                        objName += @"\";
                    }

                    if (objFullPath.EndsWith(":"))
                    {
                        objFullPath += @"\";
                    }

                    // A modify time of 0 becomes DateTime.MinValue instead of being converted.
                    DateTime modified = objectInfo.modifyTime == 0 ? DateTime.MinValue : ALVONO.BackupClientService.LongToDateTime(objectInfo.modifyTime);

                    BackupSourceObjectType type;
                    // Containers are listed as folders without a size. Everything else is a file
                    // that carries its byte size.
                    if (objectInfo.isContainer == 1)
                    {
                        type = BackupSourceObjectType.Folder;
                        backupSourceObjects.Add(
                            new BackupSourceObject
                            {
                                Name = objName,
                                Path = objFullPath,
                                Type = type,
                                Modified = modified
                            });
                    }
                    else
                    {
                        type = BackupSourceObjectType.File;
                        backupSourceObjects.Add(
                            new BackupSourceObject
                            {
                                Name = objName,
                                Path = objFullPath,
                                Type = type,
                                SizeInBytes = objectInfo.size,
                                Modified = modified,
                            });
                    }

                    // Next.
                    BackupClientService.Engine.Sds_FindObjectNext(filter, out parentId, out objectInfo);
                }

                // The handle is closed first and then released, the same order the other searches
                // use.
                BackupClientService.Engine.Sds_FindObjectClose(filter);
                BackupClientService.Engine.Sds_ReleaseFind(filter);

                // For virtual-machine media, one Plugin entry named after the machine is added
                // after the file entries. When no job matches, the method returns with only the
                // file entries.
                if (media is VirtualMachineRestoreMedia && VirtualizationConfiguration.IsVirtualizationEnabled)
                {
                    IJob plugin = VirtualizationConfiguration.GetJobs(null).SingleOrDefault(item => item.ID == media.Media);
                    if (plugin == null)
                    {
                        return;
                    }

                    backupSourceObjects.Add(
                        new BackupSourceObject
                        {
                            Name = plugin.Machine.Name,
                            Type = BackupSourceObjectType.Plugin
                        });
                }
            }
            catch (Exception ex)
            {
                // Failures are logged at Debug level only. The caller receives whatever entries
                // were added before the error.
                logger.Debug(ex.ToString());
            }
        }

        /// <summary>
        /// Start the backup job
        /// </summary>
        /// <param name="restorePolicy">Restore Policy with all required cmc settings as specified in Restore Document</param>
        /// <returns>StartJobStatus enum</returns>
        public StartJobStatus StartRestoreJob(RestorePolicy restorePolicy)
        {
            // Returns AgentBusy, UnspecifiedError or Success. Success also requires the engine's
            // recorded history to change within the polling window below.
            StartJobStatus status = StartJobStatus.UnspecifiedError;
            NS_JOBSTATUS nsJobStatus = new NS_JOBSTATUS();
            BackupClientService.GetJobStatus(ref nsJobStatus);
            // Same busy rule as IsAgentBusy: any positive job state refuses the start.
            if ((int)nsJobStatus.state > 0)
            {
                return StartJobStatus.AgentBusy;
            }

            string scriptSpec = String.Empty;
            string sessionName = restorePolicy.SessionName;
            string media = restorePolicy.Media.Media;
            MediaRefs medref = new MediaRefs();
            // The media and session are found by name, in the same way GetRestoreObjects finds
            // them while browsing.
            SessionRefs session = GetSessionInfo(media, sessionName, ref medref);
            // medref.Sdd holds the same instance GetSessionInfo stores in the session refs when
            // both are found. If nothing matched, both hold defaults and opening the store is
            // attempted with them.
            if (!SelectSession(medref.Sdd, session.Id))
            {
                logger.Error("Error selecting session based on current selections. Will not be able to drill filelist for restore.");
                return status;
            }

            // The script is written to a file and its path is returned through scriptSpec.
            // Job_Start below gets only that path.
            if (!BuildRestoreScript(medref, session, restorePolicy, ref scriptSpec))
            {
                logger.Error("Will not be able to run the restore job because script build failed.");
                return status;
            }

            // Baseline history id taken before the start. A different id later means the engine
            // has recorded something new.
            int initialId = rawCalls.GetLatestRecorded(true);
            try
            {
                NS_JOBINFO jobInfo = new NS_JOBINFO();
                // The job info carries a 4096-slot path buffer, filled by PutString with the
                // script path, and asks the engine to keep the job after it completes.
                jobInfo.removeOnComplete = 0;
                jobInfo.scriptPath = new ushort[4096];
                ALVONO.BackupClientService.PutString(scriptSpec, jobInfo.scriptPath);
                BackupClientService.Engine.Job_Start(ref jobInfo);
                // Success here only means Job_Start returned without throwing. The polling below
                // can still downgrade it.
                status = StartJobStatus.Success;
            }
            catch (Exception e)
            {
                status = StartJobStatus.UnspecifiedError;
                logger.Error(String.Format("Error in StartRestoreJob : {0}", e.Message));
            }

            // This makes the call behave synchronously.
            if (status == StartJobStatus.Success)
            {
                // Polls up to 10 times, 3 seconds apart, so the wait lasts at most about 30
                // seconds. A baseline id of 41 followed by 42 ends the wait with Success.
                int attempts = 0;
                bool responded = false;
                while (attempts < 10)
                {
                    BackupClientService.GetJobStatus(ref nsJobStatus);

                    // Base the current status of the job on it's recorded history
                    // the latest record. 
                    int currentId = rawCalls.GetLatestRecorded(true);
                    if (initialId != currentId)
                    {
                        responded = true;
                        break;
                    }
                    attempts += 1;
                    Thread.Sleep(3000);
                }
                if (!responded)
                {
                    // If the id never changed, UnspecifiedError is returned even though Job_Start
                    // returned without error.
                    status = StartJobStatus.UnspecifiedError;
                }
            }
            return status;
        }

        public void GetRunningJobInfo(ref string scriptName, ref int jobId)
        {
            try
            {
                NS_JOBINFO jobInfo;
                // The path buffer and ids are set before the call because the engine fills the
                // structure through ref.
                jobInfo.scriptPath = new ushort[4096];
                jobInfo.jobId = 0;
                jobInfo.schId = 0;
                jobInfo.removeOnComplete = 0;

                BackupClientService.Engine.Job_GetInfo(ref jobInfo);
                string scriptPath = ALVONO.BackupClientService.GetString(jobInfo.scriptPath);
                if (!String.IsNullOrEmpty(scriptPath))
                {
                    // The folder and last extension are removed, then everything from the first
                    // remaining dot. "\cmc\Nightly.nbk" gives "Nightly". A name that starts with a
                    // dot is kept whole because the index must be above 0.
                    scriptName = Path.GetFileNameWithoutExtension(scriptPath);
                    int startIndex = scriptName.IndexOf('.');
                    if (startIndex > 0)
                    {
                        scriptName = scriptName.Substring(0, startIndex);
                    }
                }
                // jobId is copied even when the script path is empty.
                jobId = jobInfo.jobId;
            }
            catch
            {
                // When Job_GetInfo throws, both ref parameters keep the caller's values.
                logger.Error("RunningJobInfo returned no running job information.");
            }
        }

        public string JobIdToName(long jobId)
        {
            // Linear search over the policy states. An unknown id gives an empty string.
            foreach (PolicyManager.PolicyState item in policyManager.GetPolicyStateList())
            {
                if (item.Id == jobId)
                {
                    return item.PolicyName;
                }
            }
            return String.Empty;
        }

        public bool AreDevicesReadOnly(ref string deviceStatus)
        {
            try
            {
                // Config.Get(CMCDeviceControl)
                string value;
                int result;
                string resultString;
                // Reads client property CMCDeviceControl using the first argument 0. result 1
                // means the read worked, and resultString carries the reason when it did not.
                BackupClientService.Engine.cmc_GetClientProperty(0, "CMCDeviceControl", out value, out result, out resultString);
                if (result == 1)
                {
                    // A value of "0" means devices are read-only. Any other value allows changes.
                    return (value == "0");
                }
                // A failed read, like an exception below, falls back to read-only.
                logger.Information(String.Format("Call to AreDevicesReadOnly failed: {0}\nDefaulting to device readonly mode.", resultString));
                return true;
            }
            catch (Exception e)
            {
                logger.Error(String.Format("Error getting CMCDeviceControl setting: {0}\nDefaulting to device readonly mode. This may be corrected on next agent service start on the client.", e.Message));
                return true;
            }
        }

        public bool RestartBackupService()
        {
            // An empty name, whether from a failed property read or an empty value, is turned into
            // an exception before any service control is attempted.
            string serviceName = GetServiceName();
            if (String.IsNullOrEmpty(serviceName))
            {
                throw new Exception("Unable to obtain service name from client.");
            }

            ServiceController.ServiceController sc = new ServiceController.ServiceController(serviceName);
            // The return value is taken from Status right after Restart returns.
            sc.Restart();
            return (sc.Status == ServiceControllerStatus.Running);
        }

        public void GetDRImageType(string baseFile, ref DrEncodingType encType, ref DrImageType imgType)
        {
            bool callSucceded = true;
            try
            {
                int result;
                string resultString;
                BackupClientService.Engine.cmc_GetDRImageType(baseFile, out encType, out imgType, out result, out resultString);
                // result 0 means the engine call failed. Its text is thrown here and reaches the
                // catch below with callSucceded already false.
                if (result == 0)
                {
                    callSucceded = false;
                    throw new Exception(resultString);
                }
            }
            catch (Exception ex)
            {
                // The flag picks the message prefix: "failed" for a failure reported by the engine
                // and "unexpected error" for any other exception. Both are logged and rethrown as
                // a new Exception.
                string errorString = callSucceded ? "GetDRImageType encountered an unexpected error:\n" : "GetDRImageType failed:\n";
                errorString += ex.Message;
                logger.Error(errorString);
                throw new Exception(errorString);
            }
        }

        public bool TestDRSecretKey(string baseFile, string secretKey)
        {
            bool callSucceded = true;
            try
            {
                int success;
                int result;
                string resultString;
                // Two outputs: result says whether the check could run, and success says whether
                // the key fits the image.
                BackupClientService.Engine.cmc_TestDRSecretKey(baseFile, secretKey, out success, out result, out resultString);
                if (result == 0)
                {
                    callSucceded = false;
                    throw new Exception(resultString);
                }

                // Only a success value of 1 counts as a matching key.
                return (success == 1);
            }
            catch (Exception ex)
            {
                string errorString = callSucceded ? "TestDRSecretKey encountered an unexpected error:\n" : "TestDRSecretKey failed:\n";
                errorString += ex.Message;
                logger.Error(errorString);
                throw new Exception(errorString);
            }
        }

        #endregion

        #endregion

        #region Private methods


        /// <summary>
        /// Given a device type, find the sessions of the named media.
        /// Adds to the given list of restore medias.
        /// </summary>
        /// <param name="restoreMedias">list of restore medias</param>
        /// <param name="deviceType">deviceType</param>
        /// <param name="mediaName">mediaName</param>
        private void FindSessions(ref List<RestoreMedia> restoreMedias, int deviceType, string mediaName)
        {
            // NOTE: The deviceType and search type allow you to sub-categorize the data you
            // are returning from the sds search.  We are looking to retrieve the AVREDISET's
            // as MediaInfo structures.  Using the appropriate device mask will help us to
            // drill into data at the AVRDEVICE level.  The individual informational pieces
            // are contained in the MEDIAINFO structure.  This information is received when
            // a NsPickMedia call returns a non-null media info buffer ( NsPickMedia function
            // fills it in).
            //
            // From 12.0... The drill into the AVREDISET itself (the session information) is
            // obtained using the results from the Sds_FindMediaFirst context and handle.

            int deviceTypeMask = deviceType;

            // Walks the media until one is named mediaName, then lists that media's sessions. The
            // media loop leaves only through the break after a match, so when nothing matches it
            // ends when an engine call throws and the catch closes the find.
            SdsFind mediaFilter;
            BackupClientService.Engine.Sds_AllocateFind(out mediaFilter);
            try
            {
                Instance instance;
                SdsId mediaId;
                NS_MEDIAINFO mediaInfo;
                BackupClientService.Engine.Sds_FindMediaFirst(mediaFilter, deviceTypeMask, out instance, out mediaId, out mediaInfo);
                try
                {
                    while (true)
                    {
                        string name = ALVONO.BackupClientService.GetString(mediaInfo.mediaName);
                        // Exact, case-sensitive comparison with the volume name that FindMedia
                        // reported.
                        if (name == mediaName)
                        {
                            SdsFind sessionFilter;
                            BackupClientService.Engine.Sds_AllocateFind(out sessionFilter);
                            try
                            {
                                SdsId sessionId;
                                NS_SESSIONINFO sessionInfo;
                                // Sessions are searched through the instance and media id that the
                                // media find returned for this match.
                                BackupClientService.Engine.Sds_FindSessionFirst(sessionFilter, instance, ref mediaId, out sessionId, out sessionInfo, 0);
                                try
                                {
                                    while (true)
                                    {
                                        name = ALVONO.BackupClientService.GetString(sessionInfo.BackupSetName);
                                        // Sessions with a name become BackupSet entries. The
                                        // device unit becomes their location, and a non-zero
                                        // encryption flag marks them as protected.
                                        if (name.Length > 0)
                                        {
                                            DateTime creationDateTime = ALVONO.BackupClientService.LongToDateTime(sessionInfo.creationTime);
                                            string deviceUnit = ALVONO.BackupClientService.GetString(mediaInfo.deviceUnit);
                                            restoreMedias.Add(
                                                new RestoreMedia
                                                    {
                                                        Media = name,
                                                        Type = RestoreMediaType.BackupSet,
                                                        CreatedOn = creationDateTime,
                                                        TotalFiles = sessionInfo.iTotalFiles,
                                                        TotalBytes = sessionInfo.iTotalBytes,
                                                        DeviceLocation = deviceUnit,
                                                        IsProtected = sessionInfo.bEncrypted != 0
                                                    });
                                        }
                                        // The session listing stops at the first empty name or at
                                        // a session whose volID is 0. That session is still added
                                        // first when it has a name.
                                        if (name.Length == 0 || sessionInfo.volID == 0)
                                        {
                                            BackupClientService.Engine.Sds_FindSessionClose(sessionFilter);
                                            break;
                                        }
                                        BackupClientService.Engine.Sds_FindSessionNext(sessionFilter, out sessionId, out sessionInfo, 0);
                                    }
                                }
                                catch
                                {
                                    BackupClientService.Engine.Sds_FindSessionClose(sessionFilter);
                                }
                            }
                            catch
                            {
                            }
                            // The session find is released and the media find closed before
                            // leaving the media loop, so the ReleaseFind after the outer block
                            // handles only the media handle.
                            BackupClientService.Engine.Sds_ReleaseFind(sessionFilter);
                            BackupClientService.Engine.Sds_FindMediaClose(mediaFilter);
                            break;
                        }

                        BackupClientService.Engine.Sds_FindMediaNext(mediaFilter, out instance, out mediaId, out mediaInfo);
                    }
                }
                catch
                {
                    BackupClientService.Engine.Sds_FindMediaClose(mediaFilter);
                }
            }
            catch
            {
            }
            // Runs after every path through the blocks above, so the media handle is released
            // whether the search matched, ran out or threw.
            BackupClientService.Engine.Sds_ReleaseFind(mediaFilter);
        }

        /// <summary>
        /// Returns a pair of SdsIds required for SDS interactions.
        /// </summary>
        /// <param name="mediaName">Media Name</param>
        /// <param name="sessionName">Session Name</param>
        /// <param name="mr"></param>
        /// <returns>SessionRef</returns>
        private SessionRefs GetSessionInfo(string mediaName, string sessionName, ref MediaRefs mr)
        {
            // Returns default refs, and leaves mr unchanged, when the media or session is not
            // found. Callers then pass those defaults to SelectSession.
            SessionRefs ret = new SessionRefs();
            SdsFind mediaFilter;
            BackupClientService.Engine.Sds_AllocateFind(out mediaFilter);
            try
            {
                Instance instance;
                SdsId mediaId;
                NS_MEDIAINFO mediaInfo;
                // Uses the literal mask that GetRestoreMediaList passes as deviceType, so sessions
                // can be found on the volumes it listed.
                BackupClientService.Engine.Sds_FindMediaFirst(mediaFilter, 7927, out instance, out mediaId, out mediaInfo);
                try
                {
                    while (true)
                    {
                        string name = ALVONO.BackupClientService.GetString(mediaInfo.mediaName);
                        if (name == mediaName)
                        {
                            SdsFind sessionFilter;
                            BackupClientService.Engine.Sds_AllocateFind(out sessionFilter);
                            try
                            {
                                SdsId sessionId;
                                NS_SESSIONINFO sessionInfo;
                                BackupClientService.Engine.Sds_FindSessionFirst(sessionFilter, instance, ref mediaId, out sessionId, out sessionInfo, 0);
                                try
                                {
                                    while (true)
                                    {
                                        name = ALVONO.BackupClientService.GetString(sessionInfo.BackupSetName);
                                        if (name.Length > 0)
                                        {
                                            // On a name match, the instance, media info and ids
                                            // are copied into both ref structures, and the session
                                            // find is closed before the break.
                                            if (name == sessionName)
                                            {
                                                mr.Sdd = instance;
                                                mr.MediaInfo = mediaInfo;
                                                mr.Id = mediaId;
                                                ret.Sdd = instance;
                                                ret.SessionInfo = sessionInfo;
                                                ret.Id = sessionId;
                                                BackupClientService.Engine.Sds_FindSessionClose(sessionFilter);
                                                // This break leaves only the session loop. The media
                                                // loop then releases the session handle, closes the
                                                // media find and breaks as well.
                                                break;
                                            }
                                        }
                                        // Unlike FindSessions, there is no stop check on empty
                                        // names or volID here, so a session that is never found
                                        // ends the loop only when an engine call throws.
                                        BackupClientService.Engine.Sds_FindSessionNext(sessionFilter, out sessionId, out sessionInfo, 0);
                                    }
                                }
                                catch
                                {
                                    BackupClientService.Engine.Sds_FindSessionClose(sessionFilter);
                                }
                            }
                            catch
                            {
                            }
                            BackupClientService.Engine.Sds_ReleaseFind(sessionFilter);
                            BackupClientService.Engine.Sds_FindMediaClose(mediaFilter);
                            break;
                        }
                        BackupClientService.Engine.Sds_FindMediaNext(mediaFilter, out instance, out mediaId, out mediaInfo);
                    }
                }
                catch
                {
                    BackupClientService.Engine.Sds_FindMediaClose(mediaFilter);
                }
            }
            catch
            {
            }
            BackupClientService.Engine.Sds_ReleaseFind(mediaFilter);
            // Returns whatever was filled in: all set on a match, otherwise the defaults created
            // at the start.
            return ret;
        }

        /// <summary>
        /// Returns false and logs when any step throws. scriptSpec is then left as the caller
        /// passed it.
        /// </summary>
        private bool BuildRestoreScript(MediaRefs mref, SessionRefs sref, RestorePolicy restorePolicy, ref string scriptSpec)
        {
            bool status = true;
            try
            {
                BSettings settings = new BSettingsClass();
                // Decrypts in place, so the policy holds plain passwords and key from this point
                // on. Every value below is read from the decrypted object.
                restorePolicy.Settings = DecryptPolicySettings(restorePolicy.Settings);
                SdsId mediaId = mref.Id;
                SdsId sessionId = sref.Id;
                NS_MEDIAINFO mediaInfo = mref.MediaInfo;
                NS_SESSIONINFO sessionInfo = sref.SessionInfo;
                settings.Settings_SecretKey = restorePolicy.Settings.SecretKey;
                settings.Settings_MediaId = mediaId;
                settings.Settings_MediaName = ALVONO.BackupClientService.GetString(mediaInfo.mediaName);
                settings.Settings_MediaLogicalId = mediaInfo.volID;
                settings.Settings_SessionId = sessionId;
                settings.Settings_SessionName = ALVONO.BackupClientService.GetString(sessionInfo.BackupSetName);
                settings.Settings_SessionLogicalId = sessionInfo.setID;
                settings.Settings_JobType = JobType.JOB_RESTORE;
                settings.Settings_DeviceDomain = restorePolicy.Settings.NetworkCredentialsDomain;
                settings.Settings_DeviceUsername = restorePolicy.Settings.NetworkCredentialsUser;
                settings.Settings_DevicePassword = restorePolicy.Settings.NetworkCredentialsPassword;

                // Device fields are copied only when the media reports a valid device. Otherwise
                // they are cleared to empty strings and a new SdsId.
                if (mediaInfo.bIsDeviceValid != 0)
                {
                    settings.Settings_DeviceClassId = ALVONO.BackupClientService.GetString(mediaInfo.deviceClassId);
                    settings.Settings_DeviceName = ALVONO.BackupClientService.GetString(mediaInfo.deviceName);
                    settings.Settings_DeviceUnit = ALVONO.BackupClientService.GetString(mediaInfo.deviceUnit);
                    settings.Settings_DeviceId = mediaInfo.deviceId;
                }
                else
                {
                    settings.Settings_DeviceClassId = string.Empty;
                    settings.Settings_DeviceName = string.Empty;
                    settings.Settings_DeviceUnit = string.Empty;
                    settings.Settings_DeviceId = new SdsId();
                }

                // apply restore selections
                if (restorePolicy.Selections != null)
                {
                    // Exclude entries deselect paths and Include entries select them. Any other
                    // selection type is ignored, and the order of the list is kept.
                    foreach (var selection in restorePolicy.Selections)
                    {
                        if (selection.SelectionType == BasePolicySelection.Exclude)
                        {
                            settings.Settings_Deselect(selection.Path);
                        }
                        else if (selection.SelectionType == BasePolicySelection.Include)
                        {
                            settings.Settings_Select(selection.Path);
                        }
                    }
                }

                // Bool options become engine enums. Restoring empty folders maps to restore-all,
                // and otherwise only folders whose content is restored are created.
                settings.Settings_RestoreACL = (restorePolicy.Settings.RestoreACL ? SecurityMode.SEC_RESTORE : SecurityMode.SEC_NO_RESTORE);
                settings.Settings_RestoreEmptyFolder = (restorePolicy.Settings.RestoreEmptyFolders ? EmptyFolderMode.EFO_RESTORE_ALL : EmptyFolderMode.EFO_RESTORE_IF_CONTENT_RESTORED);
                // These direct casts depend on the console enums having the same numeric values as
                // the engine enums.
                settings.Settings_RestoreFileExist = (OverwriteMode)restorePolicy.Settings.RestoreFileExist;
                settings.Settings_RestoreLocation = (RestoreLocation)restorePolicy.Settings.RestoreLocation;
                settings.Settings_RestoreRedirect = restorePolicy.Settings.RestoreRedirect;
                settings.Settings_RestoreFinalize = (RestoreFinalizeDatabase)restorePolicy.Settings.RestoreFinalize;
                settings.Settings_EmailLog = (restorePolicy.Settings.EmailLog ? 1 : 0);
                settings.Settings_LogNotifyOpt = (LogNotification)restorePolicy.Settings.LogNotifyOption;
                settings.Settings_PrintLog = (restorePolicy.Settings.PrintLog ? 1 : 0);
                settings.Settings_RestoreRunBefore = restorePolicy.Settings.RunBefore;
                settings.Settings_RestoreRunAfter = restorePolicy.Settings.RunAfter;
                settings.Settings_SecretKey = restorePolicy.Settings.SecretKey;
                settings.Settings_VirusEnabled = (restorePolicy.Settings.VirusEnabled ? VirusMode.VMODE_ENABLED : VirusMode.VMODE_DISABLED);
                // Maps the console's enum onto the engine's two virus actions: ignore-with-warning
                // keeps infected files (VIR_IGNORED), skip drops them (VIR_DELETED).
                settings.Settings_VirusAction = (restorePolicy.Settings.VirusAction == VirusInfectedFileAction.IgnoreWarning ? VirusAction.VIR_IGNORED : VirusAction.VIR_DELETED);
                settings.Settings_RunAsLoggedIn = (restorePolicy.Settings.RunAsLoggedIn ? 1 : 0);
                settings.Settings_RunAsUser = restorePolicy.Settings.RunAsUser;
                settings.Settings_RunAsDomain = restorePolicy.Settings.RunAsDomain;
                settings.Settings_RunAsPassword = restorePolicy.Settings.RunAsPassword;
                settings.Settings_send_to = restorePolicy.Settings.EmailSendTo;
                settings.Settings_send_cc = restorePolicy.Settings.EmailSendCc;
                settings.Settings_SMTP_host = restorePolicy.Settings.EmailSMTPHost;
                settings.Settings_send_name = restorePolicy.Settings.EmailSendName;
                settings.Settings_send_from = restorePolicy.Settings.EmailSendFrom;
                // An unset authentication or SSL value counts as off. Missing retries, timeout and
                // port get the same 1, 5 and 25 defaults as TestEmailSettings.
                settings.Settings_iAuth = restorePolicy.Settings.EmailSMTPAuthenticate.HasValue && restorePolicy.Settings.EmailSMTPAuthenticate.Value ? 1 : 0;
                settings.Settings_username = restorePolicy.Settings.EmailSMTPUserName;
                settings.Settings_passwd = restorePolicy.Settings.EmailSMTPPassword;
                settings.Settings_iRetry = restorePolicy.Settings.EmailRetries ?? 1;
                settings.Settings_iTimeInt = restorePolicy.Settings.EmailTimeout ?? 5;
                settings.Settings_iPort = restorePolicy.Settings.EmailSMTPPort ?? 25;
                settings.Settings_iUseSSL = (restorePolicy.Settings.EmailUseSsl.HasValue && restorePolicy.Settings.EmailUseSsl.Value ? 1 : 0);


                // FILTERS
                NS_FILTER filter = new NS_FILTER
                {
                    ExcludeMaskEnable = 0,
                    IncludeMaskEnable = 0,
                    MaximumSizeEnable = 0,
                    MinimumSizeEnable = 0,
                    ExcludeAttributesEnable = 0,
                    AccessDateMaximumEnable = 0,
                    AccessDateMinimumEnable = 0,
                    ModifyDateMaximumEnable = 0,
                    ModifyDateMinimumEnable = 0,
                    CreateDateMaximumEnable = 0,
                    CreateDateMinimumEnable = 0,
                    ExcludeMask = new ushort[3 * 1024],
                    IncludeMask = new ushort[3 * 1024]
                };
                // The filter starts with every option disabled and 3072-slot mask buffers. Each
                // option sets its Enable flag only when a value is given, and a mask made only of
                // whitespace counts as not given.
                if (restorePolicy.Settings.ExcludeMask != null && restorePolicy.Settings.ExcludeMask.Trim().Length > 0)
                {
                    filter.ExcludeMaskEnable = 1;
                    ALVONO.BackupClientService.PutString(restorePolicy.Settings.ExcludeMask, filter.ExcludeMask);
                }
                if (restorePolicy.Settings.IncludeMask != null && restorePolicy.Settings.IncludeMask.Trim().Length > 0)
                {
                    filter.IncludeMaskEnable = 1;
                    ALVONO.BackupClientService.PutString(restorePolicy.Settings.IncludeMask, filter.IncludeMask);
                }
                // Size limits of 0 or less, like null, leave the size filter off.
                if (restorePolicy.Settings.FileSizeMax != null && restorePolicy.Settings.FileSizeMax > 0)
                {
                    filter.MaximumSizeEnable = 1;
                    filter.MaximumSize = restorePolicy.Settings.FileSizeMax.Value;
                }
                if (restorePolicy.Settings.FileSizeMin != null && restorePolicy.Settings.FileSizeMin > 0)
                {
                    filter.MinimumSizeEnable = 1;
                    filter.MinimumSize = restorePolicy.Settings.FileSizeMin.Value;
                }
                if (restorePolicy.Settings.ExcludeAttributes != null)
                {
                    // Attribute flags add into one bit value: Hidden adds 2, ReadOnly adds 1 and
                    // System adds 4, so Hidden plus System gives 6. A result of 0 keeps the
                    // attribute filter off.
                    Int32 attribs = 0;
                    if ((restorePolicy.Settings.ExcludeAttributes & ExcludeAttributes.Hidden) == ExcludeAttributes.Hidden)
                        attribs += 2;
                    if ((restorePolicy.Settings.ExcludeAttributes & ExcludeAttributes.ReadOnly) == ExcludeAttributes.ReadOnly)
                        attribs += 1;
                    if ((restorePolicy.Settings.ExcludeAttributes & ExcludeAttributes.System) == ExcludeAttributes.System)
                        attribs += 4;
                    if (attribs > 0)
                    {
                        filter.ExcludeAttributesEnable = 1;
                        filter.ExcludeAttributes = (UInt32)attribs;
                    }
                }
                // End dates set the maximum bounds and start dates the minimum bounds. Each is
                // converted by DateTimeToLong and enabled on its own.
                if (restorePolicy.Settings.DateAccessedEnd.HasValue)
                {
                    filter.AccessDateMaximumEnable = 1;
                    filter.AccessDateMaximum = ALVONO.BackupClientService.DateTimeToLong(restorePolicy.Settings.DateAccessedEnd.Value);
                }
                if (restorePolicy.Settings.DateAccessedStart.HasValue)
                {
                    filter.AccessDateMinimumEnable = 1;
                    filter.AccessDateMinimum = ALVONO.BackupClientService.DateTimeToLong(restorePolicy.Settings.DateAccessedStart.Value);
                }
                if (restorePolicy.Settings.DateCreatedEnd.HasValue)
                {
                    filter.CreateDateMaximumEnable = 1;
                    filter.CreateDateMaximum = ALVONO.BackupClientService.DateTimeToLong(restorePolicy.Settings.DateCreatedEnd.Value);
                }
                if (restorePolicy.Settings.DateCreatedStart.HasValue)
                {
                    filter.CreateDateMinimumEnable = 1;
                    filter.CreateDateMinimum = ALVONO.BackupClientService.DateTimeToLong(restorePolicy.Settings.DateCreatedStart.Value);
                }
                if (restorePolicy.Settings.DateModifiedEnd.HasValue)
                {
                    filter.ModifyDateMaximumEnable = 1;
                    filter.ModifyDateMaximum = ALVONO.BackupClientService.DateTimeToLong(restorePolicy.Settings.DateModifiedEnd.Value);
                }
                if (restorePolicy.Settings.DateModifiedStart.HasValue)
                {
                    filter.ModifyDateMinimumEnable = 1;
                    filter.ModifyDateMinimum = ALVONO.BackupClientService.DateTimeToLong(restorePolicy.Settings.DateModifiedStart.Value);
                }


                // The filter is passed by ref after all the switches above are set, and the script
                // is saved only after this call.
                settings.Settings_WriteFilter(ref filter);

                // Where will the temporary file that tells Engine.job_start() how do it's job?
                string tempPath = Path.GetTempPath();
                // The file name is fixed inside the temp folder, so every restore writes the same
                // file and StartRestoreJob passes that path to the engine.
                scriptSpec = tempPath + "cmcrestore.scp";

                // Saves the engine settings as the script file that Job_Start reads.
                settings.Settings_SaveScript(scriptSpec, SettingsType.ST_UNQUALIFIFED);
            }
            catch (Exception e)
            {
                logger.Error(String.Format("Error in BuildRestoreScript: {0}", e.Message));
                // Any exception, including one from decryption, marks the build as failed.
                status = false;
            }
            return status;
        }

        /// <summary>
        /// Given a device type, find the media associated with it.
        /// Adds to the given list of restore medias.
        /// </summary>
        /// <param name="deviceType">deviceType</param>
        /// <param name="restoreMedias">list of restore medias</param>
        private void FindMedia(int deviceType, ref List<RestoreMedia> restoreMedias)
        {
            // NOTE: The deviceType and search type allow you to sub-categorize the data you
            // are returning from the sds search.  We are looking to retrieve the AVREDISET's
            // as MediaInfo structures.  Using the appropriate device mask will help us to
            // drill into data at the AVRDEVICE level.  The individual informational pieces
            // are contained in the MEDIAINFO structure.  This information is received when
            // a NsPickMedia call returns a non-null media info buffer ( NsPickMedia function
            // fills it in).
            //
            // From 12.0... The drill into the AVREDISET itself (the session information) is
            // obtained using the results from the Sds_FindMediaFirst context and handle.

            int deviceTypeMask = deviceType;

            // Adds one Volume entry for each named media. The loop has no break, so it ends only
            // when an engine call throws. The catch then closes the find, and the release below
            // always runs.
            SdsFind mediaFilter;
            BackupClientService.Engine.Sds_AllocateFind(out mediaFilter);
            try
            {
                Instance instance;
                SdsId mediaId;
                NS_MEDIAINFO mediaInfo;
                BackupClientService.Engine.Sds_FindMediaFirst(mediaFilter, deviceTypeMask, out instance, out mediaId, out mediaInfo);
                try
                {
                    while (true)
                    {
                        string name = ALVONO.BackupClientService.GetString(mediaInfo.mediaName);
                        // Volume entries carry only the name and creation time. Totals stay null
                        // and the location empty, and FindSessions fills those fields on the
                        // backup-set level.
                        if (name.Length > 0)
                        {
                            DateTime creationDateTime = ALVONO.BackupClientService.LongToDateTime(mediaInfo.creationTime);
                            restoreMedias.Add(
                                new RestoreMedia
                                {
                                    Media = name,
                                    Type = RestoreMediaType.Volume,
                                    CreatedOn = creationDateTime,
                                    TotalFiles = null,
                                    TotalBytes = null,
                                    DeviceLocation = String.Empty
                                });
                        }
                        BackupClientService.Engine.Sds_FindMediaNext(mediaFilter, out instance, out mediaId, out mediaInfo);
                    }
                }
                catch
                {
                    BackupClientService.Engine.Sds_FindMediaClose(mediaFilter);
                }
            }
            catch
            {
            }
            BackupClientService.Engine.Sds_ReleaseFind(mediaFilter);
        }

        /// <summary>
        /// Open and parse the session file.
        /// </summary>
        /// <param name="instance">instance</param>
        /// <param name="sessionId">sessionId</param>
        /// <returns>status</returns>
        private bool SelectSession(Instance instance, SdsId sessionId)
        {
            // Once we have a context and an active media handle, open the persistent store
            // and parse the session file.

            try
            {
                // Opens the session's store in query mode into the static sdsStore, replacing the
                // previous handle for every instance.
                BackupClientService.Engine.Sds_OpenStore(instance, ref sessionId, StoreOpenMode.SM_QUERY, 0, 0, out sdsStore);
            }
            catch
            {
                logger.Error("Failed to open the Store, cannot display files.");
                // Any exception counts as failure. Callers then skip browsing or the restore.
                return false;
            }
            return true;
        }

        private int GetOemId()
        {
            try
            {
                int oemId;
                string productFullName;
                string version;
                string licenceType;
                string license;
                int vmRepEnabled;
                int vmFLREnabled;
                int vDashSupported;
                // Uses the same engine call as GetApplicationInformation but keeps only the OEM
                // id.
                BackupClientService.Engine.cmc_GetClientDetail(out oemId, out productFullName, out version, out licenceType, out license, out vmRepEnabled, out vmFLREnabled, out vDashSupported);
                return oemId;
            }
            catch (Exception ex)
            {
                logger.Error(String.Format("Error getting OemId: {0}\nDefaulting to '1' so caller can continue (Currently GetDeviceList/Ex)", ex.Message));
                // Falls back to 1 so the device listings continue. With 1, their localBackup flag
                // is not inverted.
                return 1;
            }
        }

        private string GetServiceName()
        {
            string serviceName;
            int result;
            string resultString;
            // Reads client property ServiceName using the first argument 1. This call has no try
            // block, so engine exceptions reach RestartBackupService, while a failed read returns
            // an empty string.
            BackupClientService.Engine.cmc_GetClientProperty(1, "ServiceName", out serviceName, out result, out resultString);
            if (result == 1)
            {
                return serviceName;
            }
            logger.Error(String.Format("Call to GetServiceName failed: {0}", resultString));
            return string.Empty;
        }
        #endregion
    }
}
