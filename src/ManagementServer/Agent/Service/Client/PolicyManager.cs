/*
 * Keeps a local XML record of backup policies, turns each policy into a backup engine script and
 * schedule, and can rebuild a policy from them. The record is cmcPolicies.xml beside the service
 * config. InitXml makes or rebuilds it, AddPolicy, DeletePolicy and UpdatePolicy edit it by policy
 * ID, and GetPolicyStateList reads it back. AddPolicyToClient writes the script through
 * CreateScriptFromPolicy, then adds, changes or removes the schedule named after the policy, whose
 * script path is \cmc\<name>.nbk. ActivatePolicy reads an engine schedule and its script back into
 * a policy object, and GetClientBackupPolicies uses it to list usable backup schedules.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using ALVONO;
using BackupClientEngineControlLib;
using ManagementServer.Encryption;
using ManagementServer.Agent.Service.AgentService;
using BackupType = ManagementServer.Agent.Service.AgentService.BackupType;
using BackupWriteMode = ManagementServer.Agent.Service.AgentService.BackupWriteMode;
using JobType = BackupClientEngineControlLib.JobType;

#endregion

namespace ManagementServer.Agent.Service.Client
{
    /// <summary>
    /// Each record method loads, edits and saves the whole XML file on its own, so the file on disk
    /// is the only state shared between calls. The engine work goes through
    /// BackupClientService.Instance and AgentServiceClientSingleton.Instance rather than through
    /// fields of this class.
    /// </summary>
    public class PolicyManager : IPolicyManager
    {
        /// <summary>
        /// Receives the errors caught below. The record, delete and script-building methods log and
        /// then rethrow. InitXml, CreateXml, LookupSchedule, PurgePolicy, GetClientBackupPolicies
        /// and the two device helpers log and then carry on with a fallback value.
        /// </summary>
        private readonly ILogger logger;
        /// <summary>
        /// Cached full path of the record file. It stays null until XmlFilename is first read, then
        /// stays fixed for the life of the instance, so an existing instance does not see a changed
        /// app setting.
        /// </summary>
        private string xmlFilename;

        public PolicyManager(ILogger logger)
		{
			this.logger = logger;
		}

        /// <summary>
        /// Resolves the record path once. If the app setting holds "C:\svc\agent.exe.config", the
        /// directory "C:\svc" is kept and the result is "C:\svc\cmcPolicies.xml". If the setting is
        /// missing or empty, the folder of the running assembly is used instead.
        /// </summary>
        private string XmlFilename
        {
            get
            {
                if (xmlFilename == null)
                {
                    // The setting's value is treated as a full file path and only its directory
                    // part is used; the file named in it is never opened here.
                    string configFQPath = ConfigurationManager.AppSettings["ManagementServer.Agent.Service.exe.config"];
                    string configSpot;
                    if (string.IsNullOrEmpty(configFQPath))
                    {
                        configSpot = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    }
                    else
                    {
                        configSpot = Path.GetDirectoryName(configFQPath);
                    }
                    xmlFilename = Path.Combine(configSpot, "cmcPolicies.xml");
                }
                return xmlFilename;
            }
        }
        /// <summary>
        /// Returns true when the record is usable. A file whose root has a basicinit child with the
        /// text "verified" is kept as it is. A missing file, a file that fails to parse, or a file
        /// without that marker leads to CreateXml, and the result then depends on whether that
        /// write succeeds.
        /// </summary>
        public bool InitXml()
        {
            bool isVerified = false;
            bool haveXml = false;
            try
            {
                if (File.Exists(XmlFilename))
                {
                    haveXml = true;
                    var doc = XElement.Load(XmlFilename);
                    // If basicinit is absent, Element returns null and reading Value throws. The
                    // catch logs this, and the file is then handled like any other unverified
                    // file.
                    if (doc.Element("basicinit").Value == "verified") isVerified = true;
                }
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("Exception in InitXml: {0}", ex));
            }
            if (!isVerified)
            {
                // Any policies held in an unverified file are lost here, because the file is
                // deleted and replaced with an empty Policies list. A failure to delete is not
                // caught and leaves this method as an exception.
                if (haveXml) File.Delete(XmlFilename);
                isVerified = CreateXml();
            }
            return isVerified;
        }

        /// <summary>
        /// One summary row per Policy element: the numeric ID attribute plus the LastModified and
        /// PolicyName text from BasicData. ModDate stays the stored string, which AddPolicy writes
        /// with the invariant culture.
        /// </summary>
        public class PolicyState
        {
            public long Id { get; set; }
            public string ModDate { get; set; }
            public string PolicyName { get; set; }
        }

        /// <summary>
        /// The only record reader that calls InitXml first, so it creates the file when it is
        /// missing. An empty Policies element yields an empty list, and any error is logged and
        /// rethrown to the caller.
        /// </summary>
        public List<PolicyState> GetPolicyStateList()
        {
            List<PolicyState> policyStateList = new List<PolicyState>();
            try
            {
                // InitXml returns false only when CreateXml failed to write a fresh file, so this
                // throw means the record cannot be written at its path.
                if (!InitXml()) throw new Exception("Failed to initialize xml.");
                var doc = XElement.Load(XmlFilename);
                var policies = doc.Element("Policies");
                var items = from item in policies.Elements("Policy")
                            select item;
                foreach (XElement item in items)
                {
                    var basicData = item.Element("BasicData");
                    // The explicit long conversion of the ID attribute throws if the attribute is
                    // missing or is not a whole number. A Policy without BasicData, LastModified
                    // or PolicyName throws on the null element. Either case aborts the whole list.
                    PolicyState ps = new PolicyState()
                    {
                        Id = (long)item.Attribute("ID"),
                        ModDate = basicData.Element("LastModified").Value,
                        PolicyName = basicData.Element("PolicyName").Value
                    };
                    policyStateList.Add(ps);
                }
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("Exception in GetPolicyStateList: {0}", ex));
                throw;
            }
            return policyStateList;
        }
        /// <summary>
        /// Appends one Policy element built from the policy object, then saves the file. It loads
        /// the file without calling InitXml, so the record must already exist. It does not check
        /// for an existing entry with the same ID: adding twice gives two elements, which
        /// UpdatePolicy avoids by deleting first.
        /// </summary>
        public void AddPolicy(BackupPolicy backupPolicy)
        {
            try
            {
                XElement xmlDoc = XElement.Load(XmlFilename);

                XElement policies = xmlDoc.Element("Policies");
                // The ID attribute is the key that DeletePolicy matches on and that
                // GetPolicyStateList reads back as a long.
                XElement policy = new XElement("Policy",
                    new XAttribute("ID", backupPolicy.BasicData.PolicyId));

                // The BasicData dates use the invariant culture, as does the schedule's first run
                // time, so they read the same under any machine locale.
                XElement basicData = new XElement("BasicData",
                    new XElement("PolicyName", backupPolicy.BasicData.PolicyName),
                    new XElement("PolicyDescription", backupPolicy.BasicData.PolicyDescription),
                    new XElement("CreationDate", backupPolicy.BasicData.CreationDate.ToString(CultureInfo.InvariantCulture)),
                    new XElement("LastModified", backupPolicy.BasicData.LastModified.ToString(CultureInfo.InvariantCulture)));

                XElement device = new XElement("Device",
                    new XElement("DevicePath", backupPolicy.Device.DevicePath),
                    new XElement("MediaName", backupPolicy.Device.MediaName),
                    new XElement("SessionName", backupPolicy.Device.SessionName));


                XElement selections = new XElement("Selections");
                // Zero-based item numbers for each Selection. Numbering restarts at 0 for the
                // custom list below, so the two lists number independently: three selections get
                // 0, 1, 2 and two custom paths get 0, 1.
                int itemCount = 0;
                foreach (BackupPolicySelection policySelection in backupPolicy.Selections)
                {
                    XElement selectionsItem = new XElement("Selection",
                        new XAttribute("item", itemCount++),
                        new XElement("SelectionType", policySelection.SelectionType),
                        new XElement("Path", policySelection.Path));

                    selections.Add(selectionsItem);
                }

                XElement customSelections = new XElement("CustomSelections");
                if (backupPolicy.CustomSelection != null)
                {
                    // Custom paths are not held on the policy; they are fetched by custom
                    // selection ID from the agent service for this agent. CreateScriptFromPolicy
                    // makes the same call again, so the record and the script each take their own
                    // copy of the list.
                    List<custom_selection_paths> rgCSPaths = AgentServiceClientSingleton.Instance.Create().
                        GetCustomSelectionPaths(AgentServiceClientSingleton.Instance.AgentGuid,
                                                backupPolicy.CustomSelection.CustomSelectionId).
                        ToList();

                    itemCount = 0;
                    foreach (custom_selection_paths customSelection in rgCSPaths)
                    {
                        XElement selectionsItem = new XElement("Selection",
                            new XAttribute("item", itemCount++),
                            new XElement("SelectionType", customSelection.SelectionType),
                            new XElement("Path", customSelection.SelectionPath));
                        customSelections.Add(selectionsItem);
                    }
                }
                
                // Values are written as the policy object holds them at the time of this call.
                // CreateScriptFromPolicy replaces Settings with a decrypted copy on the same
                // object, so running it first changes what is stored for the keys and passwords.
                // The date filters here use plain ToString, so they follow the current culture,
                // and an unset nullable date writes an empty element.
                XElement settings = new XElement("Settings",
                    new XElement("IncludeMask", backupPolicy.Settings.IncludeMask),
                    new XElement("ExcludeMask", backupPolicy.Settings.ExcludeMask),
                    new XElement("DateCreatedStart", backupPolicy.Settings.DateCreatedStart.ToString()),
                    new XElement("DateCreatedEnd", backupPolicy.Settings.DateCreatedEnd.ToString()),
                    new XElement("DateModifiedStart", backupPolicy.Settings.DateModifiedStart.ToString()),
                    new XElement("DateModifiedEnd", backupPolicy.Settings.DateModifiedEnd.ToString()),
                    new XElement("DateAccessedStart", backupPolicy.Settings.DateAccessedStart.ToString()),
                    new XElement("DateAccessedEnd", backupPolicy.Settings.DateAccessedEnd.ToString()),
                    new XElement("FileSizeMin", backupPolicy.Settings.FileSizeMin),
                    new XElement("FileSizeMax", backupPolicy.Settings.FileSizeMax),
                    new XElement("ExcludeAttributes", backupPolicy.Settings.ExcludeAttributes),
                    new XElement("BackupDeviceDLMEnable", backupPolicy.Settings.BackupDeviceDLMEnable),
                    new XElement("IsDrSet", backupPolicy.Settings.IsDrSet),
                    new XElement("BackupEnableVSS", backupPolicy.Settings.BackupEnableVSS),
                    new XElement("BackupACL", backupPolicy.Settings.BackupACL),
                    new XElement("BackupVerify", backupPolicy.Settings.BackupVerify),
                    new XElement("BackupEncryptFiles", backupPolicy.Settings.BackupEncryptFiles),
                    new XElement("BackupCompressFiles", backupPolicy.Settings.BackupCompressFiles),
                    new XElement("BackupEjectMedia", backupPolicy.Settings.BackupEjectMedia),
                    new XElement("BackupWriteMode", backupPolicy.Settings.BackupWriteMode),
                    new XElement("BackupType", backupPolicy.Settings.BackupType),
                    new XElement("ChunkSize", backupPolicy.Settings.ChunkSize),
                    new XElement("LogNotifyOption", backupPolicy.Settings.LogNotifyOption),
                    new XElement("PrintLog", backupPolicy.Settings.PrintLog),
                    new XElement("EmailLog", backupPolicy.Settings.EmailLog),
                    new XElement("EmailLogAttachment", backupPolicy.Settings.EmailLogAttachment),
                    new XElement("EmailSendTo", backupPolicy.Settings.EmailSendTo),
                    new XElement("EmailSendCc", backupPolicy.Settings.EmailSendCc),
                    new XElement("EmailSendName", backupPolicy.Settings.EmailSendName),
                    new XElement("EmailSendFrom", backupPolicy.Settings.EmailSendFrom),
                    new XElement("EmailSMTPHost", backupPolicy.Settings.EmailSMTPHost),
                    new XElement("EmailSMTPPort", backupPolicy.Settings.EmailSMTPPort),
                    new XElement("EmailSMTPAuthenticate", backupPolicy.Settings.EmailSMTPAuthenticate),
                    new XElement("EmailSMTPUserName", backupPolicy.Settings.EmailSMTPUserName),
                    new XElement("EmailSMTPPassword", backupPolicy.Settings.EmailSMTPPassword),
                    new XElement("EmailUseSsl", backupPolicy.Settings.EmailUseSsl),
                    new XElement("EmailRetries", backupPolicy.Settings.EmailRetries),
                    new XElement("EmailTimeout", backupPolicy.Settings.EmailTimeout),
                    new XElement("SecretKey", backupPolicy.Settings.SecretKey),
                    new XElement("RunAsLoggedIn", backupPolicy.Settings.RunAsLoggedIn),
                    new XElement("RunAsDomain", backupPolicy.Settings.RunAsDomain),
                    new XElement("RunAsUser", backupPolicy.Settings.RunAsUser),
                    new XElement("RunAsPassword", backupPolicy.Settings.RunAsPassword),
                    new XElement("RunBefore", backupPolicy.Settings.RunBefore),
                    new XElement("RunAfter", backupPolicy.Settings.RunAfter),
                    new XElement("VirusEnabled", backupPolicy.Settings.VirusEnabled),
                    new XElement("VirusAction", backupPolicy.Settings.VirusAction));

                // Each schedule value gets its own element. A nullable interval with no value
                // writes an empty element, because a null Nullable prints as an empty string.
                XElement schedule = new XElement("Schedule",
                    new XElement("ScheduleType", backupPolicy.Schedule.ScheduleType),
                    new XElement("Randomize", backupPolicy.Schedule.Randomize),
                    new XElement("FirstRunDateTime", backupPolicy.Schedule.FirstRunDateTime.ToString(CultureInfo.InvariantCulture)),
                    new XElement("IntervalSeconds", backupPolicy.Schedule.IntervalSeconds),
                    new XElement("IntervalMinutes", backupPolicy.Schedule.IntervalMinutes),
                    new XElement("IntervalHours", backupPolicy.Schedule.IntervalHours),
                    new XElement("IntervalDays", backupPolicy.Schedule.IntervalDays),
                    new XElement("IntervalWeeks", backupPolicy.Schedule.IntervalWeeks),
                    new XElement("IntervalMonths", backupPolicy.Schedule.IntervalMonths),
                    new XElement("RandomizeRangeMinutes", backupPolicy.Schedule.RandomizeRangeMinutes),
                    new XElement("DayOfMonth", backupPolicy.Schedule.DayOfMonth),
                    new XElement("DaysOfWeek", backupPolicy.Schedule.DaysOfWeek));

                // The six sections are added under Policy in this order. GetPolicyStateList relies
                // only on the ID attribute and on BasicData.
                policy.Add(basicData);
                policy.Add(device);
                policy.Add(selections);
                policy.Add(customSelections);
                policy.Add(settings);
                policy.Add(schedule);
                policies.Add(policy);
                xmlDoc.Save(XmlFilename);
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("Exception in AddPolicy: {0}", ex));
                throw;
            }
        }
        /// <summary>
        /// Replaces a policy by ID through two separate load-and-save rounds. DeletePolicy removes
        /// each element with that ID, then AddPolicy appends the new one at the end of Policies. If
        /// AddPolicy fails, the first save has already happened and the file holds no entry for
        /// that ID.
        /// </summary>
        public void UpdatePolicy(BackupPolicy backupPolicy)
        {
            try
            {
                DeletePolicy(backupPolicy.BasicData.PolicyId);
                AddPolicy(backupPolicy);
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("Exception in UpdatePolicy: {0}", ex));
                throw;
            }
        }
        /// <summary>
        /// Removes the Policy elements whose ID attribute text equals the given ID and saves the
        /// file, even when nothing matched. A Policy element with no ID attribute makes the
        /// comparison throw, which is logged and rethrown.
        /// </summary>
        public void DeletePolicy(long policyId)
        {
            try
            {
                XElement xmlDoc = XElement.Load(XmlFilename);
                XElement policies = xmlDoc.Element("Policies");
                // AddPolicy's XAttribute stores a long in XML number form, and invariant
                // formatting produces the same text. So 1234 becomes "1234" on both sides, and the
                // string match works under any locale.
                string policyIdAsString = policyId.ToString(CultureInfo.InvariantCulture);
                var deleteItem = from item in policies.Elements("Policy")
                                 where (item.Attribute("ID").Value == policyIdAsString)
                                 select item;
                foreach (var item in deleteItem)
                {
                    item.Remove();
                }
                xmlDoc.Save(XmlFilename);
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("Exception in DeletePolicy: {0}", ex));
                throw;
            }
        }
        /// <summary>
        /// Pushes a policy to the engine. The script is always written first, because the schedule
        /// points at it. A ScheduleType of Never removes any schedule already named after the
        /// policy and leaves the script in place; any other type adds or modifies the schedule.
        /// Errors from either step reach the caller.
        /// </summary>
        public void AddPolicyToClient(BackupPolicy bp)
        {
            CreateScriptFromPolicy(bp);
            if (bp.Schedule.ScheduleType == ScheduleType.Never)
            {
                DeleteScheduleFromClient(bp.BasicData.PolicyName);
            }
            else
            {
                CreateScheduleFromPolicy(bp);
            }
        }
        /// <summary>
        /// Removes the script by policy name, using the fixed \cmc\ folder path, and then removes
        /// the schedule by name. If the script delete throws, the schedule is left in place.
        /// </summary>
        public void DeletePolicyFromClient(string policyName)
        {
            DeleteScriptFromClient(policyName, false);
            DeleteScheduleFromClient(policyName);
        }
        /// <summary>
        /// Takes either a bare policy name or, when asFullyQualified is true, a full script path.
        /// For "Nightly", the bare form deletes "\cmc\Nightly.nbk" as a backup job. A full path is
        /// passed unchanged with an unspecified job type; PurgePolicy uses this form for scripts
        /// found through a schedule.
        /// </summary>
        public void DeleteScriptFromClient(string policyName, bool asFullyQualified)
        {
            try
            {
                JobType jobType;
                string scriptPath;
                if (asFullyQualified)
                {
                    jobType = JobType.JOB_UNSPECIFIED;
                    scriptPath = policyName;
                }
                else
                {
                    jobType = JobType.JOB_BACKUP;
                    scriptPath = "\\cmc\\" + policyName + ".nbk"; // Intentionally hard coded.
                }
                BackupClientService.Instance.Engine.cmc_DeleteScript(scriptPath, jobType);
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("Exception in DeleteScriptFromClient: {0}", ex));
                throw;
            }
        }
        /// <summary>
        /// LookupSchedule returns 0 both when no schedule has this name and when the lookup failed.
        /// In either case nothing is deleted and no error is raised.
        /// </summary>
        public void DeleteScheduleFromClient(string policyName)
        {
            try
            {
                int idx = LookupSchedule(policyName);
                if (idx != 0) BackupClientService.Instance.Engine.Sch_Delete(idx);
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("Exception in DeleteScheduleFromClient: {0}", ex));
                throw;
            }
        }
        /// <summary>
        /// Builds an engine settings object from the policy and saves it as the script
        /// "&lt;PolicyName&gt;.nbk". It sets the device first, then the selections and custom
        /// selections, the DR options, the general and email settings, and finally a filter of
        /// masks, sizes, attributes and dates. The filter is written before the script is saved.
        /// The variable table is written after, keyed by the same \cmc\ path that
        /// CreateScheduleFromPolicy and DeleteScriptFromClient use. Failures are logged and
        /// rethrown.
        /// </summary>
        public void CreateScriptFromPolicy(BackupPolicy backupPolicy)
        {
            try
            {
                BSettings bSettings = new BSettingsClass();
                List<string> variableSelections = new List<string>();
                List<string> variableSwitches = new List<string>();
                string fileName = string.Concat(backupPolicy.BasicData.PolicyName, ".nbk");

                // The decrypted settings replace the ones on the caller's object, so after this
                // call the policy holds decrypted values. Every settings field below reads from
                // this copy.
                backupPolicy.Settings = CallbackSupport.DecryptPolicySettings(backupPolicy.Settings);
                // A policy counts as DR only when its selection type equals the Dr value. Both the
                // job type and the DR block further down follow this flag.
                bool isDrPolicy = backupPolicy.BasicData.PolicySelectionType == (int)BackupPolicySelectionType.Dr;
                bSettings.Settings_JobType = isDrPolicy ? JobType.JOB_DRBACKUP : JobType.JOB_BACKUP;

                string variableDevicePath = string.Empty;

                // A device path starting with "[" is a symbol such as "[DISK]" or "[NET]", which
                // is resolved by class against the engine's device list. Any other path is a
                // literal location, matched by FillDeviceParams.
                if (backupPolicy.Device.DevicePath.StartsWith("["))
                {
                    // The media name falls back to the session name when it is null or empty; the
                    // literal branch below does the same for an empty name.
                    bSettings.Settings_MediaName = string.IsNullOrEmpty(backupPolicy.Device.MediaName) ? backupPolicy.Device.SessionName : backupPolicy.Device.MediaName;
                    bSettings.Settings_SessionName = backupPolicy.Device.SessionName;
                    // On success this sets the device name, ID and class ID, and it may set
                    // variableDevicePath to the text after the closing bracket. A false result
                    // stops the script build with UnknownDeviceException.
                    if (!FillDeviceParamsFromSymbol(ref bSettings, backupPolicy.Device.DevicePath, ref variableDevicePath))
                    {
                        throw new UnknownDeviceException("Unknown Device Classification");
                    }
                    // Without a variable part, the device unit is the engine device's own name.
                    // With one, such as "<X>" from "[DISK]<X>", the unit is "<X>", and "*<X>" is
                    // also added to the variable selections passed to WriteCustomSelections.
                    if (string.IsNullOrEmpty(variableDevicePath))
                    {
                        bSettings.Settings_DeviceUnit = bSettings.Settings_DeviceName;
                    }
                    else
                    {
                        bSettings.Settings_DeviceUnit = variableDevicePath;
                        variableSelections.Add("*" + variableDevicePath);
                    }
                }
                else
                {
                    // The client currently does not allow medianame to be an empty string, so we need to default it to something.
                    if (backupPolicy.Device.MediaName.Length == 0)
                    {
                        bSettings.Settings_MediaName = backupPolicy.Device.SessionName;
                    }
                    else
                    {
                        bSettings.Settings_MediaName = backupPolicy.Device.MediaName;
                    }
                    bSettings.Settings_SessionName = backupPolicy.Device.SessionName;
                    string targetDevice = backupPolicy.Device.DevicePath;
                    // Upper-cases a drive letter, so "d:\bk" becomes "D:\bk", and the media-name
                    // cut and device matching below see the upper-cased form. A path shorter than
                    // two characters makes this index check throw.
                    if (targetDevice[1] == ':')
                    {
                        targetDevice =
                            string.Concat(
                                backupPolicy.Device.DevicePath.Substring(0, 1).ToUpper(),
                                backupPolicy.Device.DevicePath.Substring(1));
                    }
                    // When the path names the media file itself, it is cut back to the folder. For
                    // example, "D:\bk\Week.nbd" with the media name "Week" gives "D:\bk\". The cut
                    // keeps the upper-cased drive letter.
                    int mediaNamePosition = targetDevice.IndexOf(string.Concat(backupPolicy.Device.MediaName, ".nbd"), StringComparison.Ordinal);
                    // Only a match after the first character cuts the path. With an empty media
                    // name the search is for ".nbd" alone, so "D:\bk\x.nbd" would be cut to
                    // "D:\bk\x".
                    if (mediaNamePosition > 0)
                    {
                        targetDevice = targetDevice.Substring(0, mediaNamePosition);
                    }
                    bSettings.Settings_DeviceUnit = targetDevice;

                    // Deal with network drives.  See cmdV1.GetSelectionsFromScript()
                    if (targetDevice.StartsWith("Network\\"))
                    {
                        // Rewrites a path given as "Network\..." into a UNC path. For
                        // "Network\srv\data" the first backslash is at index 7, Substring gives
                        // "\srv\data", and the added backslash makes "\\srv\data".
                        bSettings.Settings_DeviceUnit = "\\" +
                                                        targetDevice.Substring(targetDevice.IndexOf("\\",
                                                            StringComparison.Ordinal));
                    }
                    // Looks up the engine device whose name occurs in the unit just set, filling
                    // in the device ID, class ID and name. No match ends the build with
                    // UnknownDeviceException.
                    if (!FillDeviceParams(ref bSettings))
                    {
                        throw new UnknownDeviceException("Unknown Device Classification");
                    }
                }

                // remove any trailing \\ on the path since the client will interpret it as a name we don't want it to have.
                // The engine expects an absolute path for this field, and this removes ANY trailing \\.  
                // This means that you can no longer specify to backuo a drive directly and expect a particular namespace, 
                // unless you DO include the drive.
                int deviceUnitLen = bSettings.Settings_DeviceUnit.Length;
                // For example, "D:\bk\" (length 6) becomes "D:\bk", while a bare drive root "D:\"
                // (length 3) keeps its backslash.
                if (bSettings.Settings_DeviceUnit.EndsWith("\\") && (deviceUnitLen > 3)) 
                    bSettings.Settings_DeviceUnit = bSettings.Settings_DeviceUnit.Substring(0, deviceUnitLen-1);

                // A selection type of exactly "+" selects the path; any other value, including an
                // empty one, deselects it. Network paths get the same UNC rewrite as the device
                // unit.
                foreach (BackupPolicySelection policySelection in backupPolicy.Selections)
                {
                    string selectionPath = policySelection.Path;
                    // Deal with network drives.  See cmdV1.GetSelectionsFromScript()
                    if (selectionPath.StartsWith("Network\\"))
                    {
                        selectionPath = "\\" + policySelection.Path.Substring(policySelection.Path.IndexOf("\\", StringComparison.Ordinal));
                    }

                    if (policySelection.SelectionType == "+")
                    {
                        bSettings.Settings_Select(selectionPath);
                    }
                    else
                    {
                        bSettings.Settings_Deselect(selectionPath);
                    }
                }

                string includeCustomSelection = string.Empty;
                string excludeCustomSelection = string.Empty;
                // Custom selection masks are merged into the filter masks further down. Each
                // custom path becomes a variable selection of type plus path, so "+" and "C:\data"
                // give "+C:\data".
                if (backupPolicy.CustomSelection != null)
                {
                    excludeCustomSelection = backupPolicy.CustomSelection.ExcludeMask ?? string.Empty;
                    includeCustomSelection = backupPolicy.CustomSelection.IncludeMask ?? string.Empty;

                    List<custom_selection_paths> rgCSPaths = AgentServiceClientSingleton.Instance.Create().
                        GetCustomSelectionPaths(AgentServiceClientSingleton.Instance.AgentGuid,
                                                backupPolicy.CustomSelection.CustomSelectionId).ToList();

                    foreach (var item in rgCSPaths)
                    {
                        variableSelections.Add(item.SelectionType + item.SelectionPath);
                    }
                }
                // Hands the variable selections, including any "*"-prefixed variable device path,
                // to the service together with the settings, both by reference. Any switches it
                // returns in variableSwitches are stored as a variable table once the script has
                // been saved.
                BackupClientService.Instance.WriteCustomSelections(variableSelections, ref variableSwitches, ref bSettings);
                if (isDrPolicy) // Do DR
                {
                    // The DR fields are set only for DR policies. The base image path and secret
                    // key come from the decrypted settings.
                    bSettings.Settings_BaseImageFile = backupPolicy.Settings.DRBaseImageFilePath;
                    // Only the OverWrite write mode sets the DR overwrite flag; Append or any
                    // other mode gives 0. Backup types other than full, differential and
                    // incremental fall back to a full DR backup.
                    bSettings.Settings_OverwriteDR = backupPolicy.Settings.BackupWriteMode == BackupWriteMode.OverWrite ? 1 : 0;
                    switch (backupPolicy.Settings.BackupType)
                    {
                        case BackupType.Full:
                            bSettings.Settings_DRBackupType = DrBackupType.BKPFULL;
                            break;
                        case BackupType.Differential:
                            bSettings.Settings_DRBackupType = DrBackupType.BKPDIFF;
                            break;
                        case BackupType.Incremental:
                            bSettings.Settings_DRBackupType = DrBackupType.BKPINCR;
                            break;
                        default:
                            bSettings.Settings_DRBackupType = DrBackupType.BKPFULL;
                            break;
                    }
                    // A differential or incremental DR backup always uses the FULL image type.
                    // Only a full DR backup takes its image type from the policy, read through
                    // Value.
                    bSettings.Settings_DRImageType = (bSettings.Settings_DRBackupType != DrBackupType.BKPFULL) 
                        ? DrImageType.FULL : (DrImageType)backupPolicy.Settings.DRImageType.Value;
                    bSettings.Settings_DRCompress = backupPolicy.Settings.BackupCompressFiles ? 1 : 0;
                    bSettings.Settings_DRVerify = backupPolicy.Settings.BackupVerify ? 1 : 0;
                    // Encryption types other than the three AES sizes map to no DR encryption.
                    switch (backupPolicy.Settings.EncryptionType)
                    {
                        case EncryptionType.None:
                            bSettings.Settings_DREncryption = DrEncodingType.ENCTYPE_NONE;
                            break;
                        case EncryptionType.AES128:
                            bSettings.Settings_DREncryption = DrEncodingType.ENCTYPE_AES128;
                            break;
                        case EncryptionType.AES192:
                            bSettings.Settings_DREncryption = DrEncodingType.ENCTYPE_AES192;
                            break;
                        case EncryptionType.AES256:
                            bSettings.Settings_DREncryption = DrEncodingType.ENCTYPE_AES256;
                            break;
                        default:
                            bSettings.Settings_DREncryption = DrEncodingType.ENCTYPE_NONE;
                            break;
                    }
                    bSettings.Settings_DRSecretKey = backupPolicy.Settings.SecretKey;
                }
                // These general settings are written for DR and non-DR policies alike, so a DR
                // script also carries the normal compression, verify and encryption flags.
                bSettings.Settings_BackupACL = (backupPolicy.Settings.BackupACL ? SecurityMode.SECURITY_FULL : SecurityMode.SECURITY_NONE);
                bSettings.Settings_BackupCompressFiles = (backupPolicy.Settings.BackupCompressFiles ? CompressionMode.COMPRESSION_FULL : CompressionMode.COMPRESSION_NONE);
                bSettings.Settings_BackupEjectMedia = (backupPolicy.Settings.BackupEjectMedia ? EjectMode.EJECT_AFTER_COMPLETE : EjectMode.EJECT_NONE);
                bSettings.Settings_BackupEnableVSS = (backupPolicy.Settings.BackupEnableVSS ? OpenFileMode.OPEN_FILE_USE_VSS : OpenFileMode.OPEN_FILE_NONE);
                bSettings.Settings_BackupEncryptFiles = (backupPolicy.Settings.BackupEncryptFiles ? EncryptionMode.ENCRYPTION_BLOWFISH : EncryptionMode.ENCRYPTION_NONE);
                bSettings.Settings_BackupRunAfter = backupPolicy.Settings.RunAfter;
                bSettings.Settings_BackupRunBefore = backupPolicy.Settings.RunBefore;
                // The (byte) casts carry the numeric value from the service enums into the engine
                // enums, so those enums must keep matching numbers. ActivatePolicy casts the same
                // way on the way back.
                bSettings.Settings_BackupType = (BackupClientEngineControlLib.BackupType)(byte)backupPolicy.Settings.BackupType;
                bSettings.Settings_BackupVerify = (VerifyMode)(byte)(backupPolicy.Settings.BackupVerify ? 1 : 0);
                bSettings.Settings_BackupWriteMode = (BackupClientEngineControlLib.BackupWriteMode)(byte)backupPolicy.Settings.BackupWriteMode;
                // The policy's chunk size is multiplied by 1024, so 64 becomes 65536.
                // ActivatePolicy divides by 1024 to get 64 back.
                bSettings.Settings_ChunkSize = backupPolicy.Settings.ChunkSize * 1024;
                bSettings.Settings_EmailLog = backupPolicy.Settings.EmailLog ? 1 : 0;
                bSettings.Settings_EmailLogAttachment = backupPolicy.Settings.EmailLogAttachment ? 1 : 0;
                bSettings.Settings_LogNotifyOpt = (LogNotification)(byte)backupPolicy.Settings.LogNotifyOption;
                bSettings.Settings_PrintLog = backupPolicy.Settings.PrintLog ? 1 : 0;
                bSettings.Settings_SecretKey = backupPolicy.Settings.SecretKey;
                bSettings.Settings_BackupDeviceDLMEnable = (backupPolicy.Settings.BackupDeviceDLMEnable
                                                                ? DriveLetterManager.DLM_YES
                                                                : DriveLetterManager.DLM_NO);
                bSettings.Settings_BackupEmptyFolder = (backupPolicy.Settings.BackupEmptyFolders
                                                                ? EmptyFolderMode.EMPTY_FOLDER_YES
                                                                : EmptyFolderMode.EMPTY_FOLDER_NO);
                bSettings.Settings_VirusEnabled = (backupPolicy.Settings.VirusEnabled
                                                                ? VirusMode.VIRUS_FULL_SCAN
                                                                : VirusMode.VIRUS_NO_SCAN);
                bSettings.Settings_VirusAction = (backupPolicy.Settings.VirusAction == VirusInfectedFileAction.IgnoreWarning
                                                                ? VirusAction.VIRUS_FOUND_IGNORE
                                                                : VirusAction.VIRUS_FOUND_SKIP);
                bSettings.Settings_DeviceDomain = backupPolicy.Settings.NetworkCredentialsDomain;
                bSettings.Settings_DeviceUsername = backupPolicy.Settings.NetworkCredentialsUser;
                bSettings.Settings_DevicePassword = backupPolicy.Settings.NetworkCredentialsPassword;
                bSettings.Settings_RunAsLoggedIn = backupPolicy.Settings.RunAsLoggedIn ? 1 : 0;
                bSettings.Settings_RunAsUser = backupPolicy.Settings.RunAsUser;
                bSettings.Settings_RunAsDomain = backupPolicy.Settings.RunAsDomain;
                bSettings.Settings_RunAsPassword = backupPolicy.Settings.RunAsPassword;

                // Email notifications.
                bSettings.Settings_send_to = backupPolicy.Settings.EmailSendTo;
                bSettings.Settings_send_cc = backupPolicy.Settings.EmailSendCc;
                bSettings.Settings_SMTP_host = backupPolicy.Settings.EmailSMTPHost;
                bSettings.Settings_send_name = backupPolicy.Settings.EmailSendName;
                bSettings.Settings_send_from = backupPolicy.Settings.EmailSendFrom;
                // A nullable email flag counts as on only when it is set and true, so an unset
                // authenticate or SSL flag gives 0.
                bSettings.Settings_iAuth = ((backupPolicy.Settings.EmailSMTPAuthenticate.HasValue && backupPolicy.Settings.EmailSMTPAuthenticate.Value) ? 1 : 0);
                bSettings.Settings_username = backupPolicy.Settings.EmailSMTPUserName;
                bSettings.Settings_passwd = backupPolicy.Settings.EmailSMTPPassword;
                // Unset email numbers take the defaults chosen here: 1 retry, a time interval of
                // 5, and port 25.
                bSettings.Settings_iRetry = (!backupPolicy.Settings.EmailRetries.HasValue ? 1 : backupPolicy.Settings.EmailRetries.Value);
                bSettings.Settings_iTimeInt = (!backupPolicy.Settings.EmailTimeout.HasValue ? 5 : backupPolicy.Settings.EmailTimeout.Value);
                bSettings.Settings_iPort = (!backupPolicy.Settings.EmailSMTPPort.HasValue ? 25 : backupPolicy.Settings.EmailSMTPPort.Value);
                bSettings.Settings_iUseSSL = ((backupPolicy.Settings.EmailUseSsl.HasValue && backupPolicy.Settings.EmailUseSsl.Value) ? 1 : 0);

                // Every filter criterion starts disabled. Each block below sets a value and turns
                // on its Enable flag only when the policy supplies that criterion. The two mask
                // buffers have 3072 ushort slots each for PutString to write into.
                NS_FILTER nsFilter = new NS_FILTER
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
                        ExcludeMask = new ushort[3072],
                        IncludeMask = new ushort[3072],
                    };

                string excludeMask = string.Empty;
                // A settings mask that is null or only whitespace is ignored. The custom selection
                // mask goes first, joined by a comma: custom "*.tmp" with settings "*.bak" gives
                // "*.tmp,*.bak", and with no settings mask the result is just "*.tmp".
                if (backupPolicy.Settings.ExcludeMask != null &&
                    backupPolicy.Settings.ExcludeMask.Trim().Length > 0)
                {
                    excludeMask = backupPolicy.Settings.ExcludeMask;
                }
                if (excludeCustomSelection.Length > 0 && excludeMask.Length > 0)
                {
                    excludeMask = excludeCustomSelection + "," + excludeMask;
                }
                else if (excludeCustomSelection.Length > 0)
                {
                    excludeMask = excludeCustomSelection;
                }

                if (excludeMask.Length > 0)
                {
                    nsFilter.ExcludeMaskEnable = 1;
                    BackupClientService.PutString(excludeMask, nsFilter.ExcludeMask);
                }

                // The include mask is built the same way as the exclude mask, with the custom
                // include mask first.
                string includeMask = string.Empty;
                if (backupPolicy.Settings.IncludeMask != null &&
                    backupPolicy.Settings.IncludeMask.Trim().Length > 0)
                {
                    includeMask = backupPolicy.Settings.IncludeMask;
                }
                if (includeCustomSelection.Length > 0 && includeMask.Length > 0)
                {
                    includeMask = includeCustomSelection + "," + includeMask;
                }
                else if (includeCustomSelection.Length > 0)
                {
                    includeMask = includeCustomSelection;
                }

                if (includeMask.Length > 0)
                {
                    nsFilter.IncludeMaskEnable = 1;
                    BackupClientService.PutString(includeMask, nsFilter.IncludeMask);
                }

                // A size limit of 0 or less leaves that limit off, so 0 cannot be used as a real
                // bound.
                if (backupPolicy.Settings.FileSizeMax != null && backupPolicy.Settings.FileSizeMax > 0)
                {
                    nsFilter.MaximumSizeEnable = 1;
                    nsFilter.MaximumSize = backupPolicy.Settings.FileSizeMax.Value;
                }

                if (backupPolicy.Settings.FileSizeMin != null && backupPolicy.Settings.FileSizeMin > 0)
                {
                    nsFilter.MinimumSizeEnable = 1;
                    nsFilter.MinimumSize = backupPolicy.Settings.FileSizeMin.Value;
                }

                // The attribute flags are summed into one number: ReadOnly adds 1, Hidden 2 and
                // System 4, so Hidden plus System gives 6. A set value holding none of the three
                // flags leaves the filter off.
                if (backupPolicy.Settings.ExcludeAttributes != null)
                {
                    uint attributes = 0;
                    if ((backupPolicy.Settings.ExcludeAttributes &
                         ExcludeAttributes.Hidden) == ExcludeAttributes.Hidden)
                    {
                        attributes += 2;
                    }
                    if ((backupPolicy.Settings.ExcludeAttributes &
                         ExcludeAttributes.ReadOnly) == ExcludeAttributes.ReadOnly)
                    {
                        attributes += 1;
                    }
                    if ((backupPolicy.Settings.ExcludeAttributes &
                         ExcludeAttributes.System) == ExcludeAttributes.System)
                    {
                        attributes += 4;
                    }

                    if (attributes > 0)
                    {
                        nsFilter.ExcludeAttributesEnable = 1;
                        nsFilter.ExcludeAttributes = attributes;
                    }
                }

                // Each date bound is enabled on its own. End values become the maximum and Start
                // values the minimum, converted by BackupClientService.DateTimeToLong, which
                // ActivatePolicy reverses with LongToDateTime.
                if (backupPolicy.Settings.DateAccessedEnd != null)
                {
                    nsFilter.AccessDateMaximumEnable = 1;
                    nsFilter.AccessDateMaximum =
                        BackupClientService.DateTimeToLong(backupPolicy.Settings.DateAccessedEnd.Value);
                }

                if (backupPolicy.Settings.DateAccessedStart != null)
                {
                    nsFilter.AccessDateMinimumEnable = 1;
                    nsFilter.AccessDateMinimum =
                        BackupClientService.DateTimeToLong(backupPolicy.Settings.DateAccessedStart.Value);
                }

                if (backupPolicy.Settings.DateCreatedEnd != null)
                {
                    nsFilter.CreateDateMaximumEnable = 1;
                    nsFilter.CreateDateMaximum = BackupClientService.DateTimeToLong(backupPolicy.Settings.DateCreatedEnd.Value);
                }

                if (backupPolicy.Settings.DateCreatedStart != null)
                {
                    nsFilter.CreateDateMinimumEnable = 1;
                    nsFilter.CreateDateMinimum = BackupClientService.DateTimeToLong(backupPolicy.Settings.DateCreatedStart.Value);
                }

                if (backupPolicy.Settings.DateModifiedEnd != null)
                {
                    nsFilter.ModifyDateMaximumEnable = 1;
                    nsFilter.ModifyDateMaximum = BackupClientService.DateTimeToLong(backupPolicy.Settings.DateModifiedEnd.Value);
                }

                if (backupPolicy.Settings.DateModifiedStart != null)
                {
                    nsFilter.ModifyDateMinimumEnable = 1;
                    nsFilter.ModifyDateMinimum = BackupClientService.DateTimeToLong(backupPolicy.Settings.DateModifiedStart.Value);
                }

                // The filter is stored in the settings before the save, so the saved script
                // carries it. The script is saved under the bare file name with the ST_CMC type,
                // and the schedule and variable table refer to it as "\cmc\<name>.nbk".
                bSettings.Settings_WriteFilter(ref nsFilter);
                bSettings.Settings_SaveScript(fileName, SettingsType.ST_CMC);

                // The variable table is written only when WriteCustomSelections produced switches.
                // It is keyed by the script's \cmc\ path as a backup job.
                if (variableSwitches.Count > 0)
                {
                    BackupClientService.Instance.PutEnvVarTable("\\cmc\\" + fileName, variableSwitches, JobType.JOB_BACKUP);
                }
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("Exception in CreateScriptFromPolicy: {0}", ex));
                throw;
            }
        }
        /// <summary>
        /// Builds an engine schedule record for the policy. It then either modifies the schedule
        /// that already carries the policy name or adds a new one. The schedule points at
        /// "\cmc\&lt;PolicyName&gt;.nbk", the script CreateScriptFromPolicy saves, which is why
        /// AddPolicyToClient writes the script first.
        /// </summary>
        public void CreateScheduleFromPolicy(BackupPolicy backupPolicy)
        {
            try
            {
                // Fixed-size ushort buffers for the engine's strings: 4096 slots for the script
                // path and 100 each for the schedule name and the run-as user, plus seven day
                // flags.
                NS_SCHEDULE scheduleItem = new NS_SCHEDULE
                                               {
                                                   scriptPath = new ushort[4096],
                                                   schName = new ushort[100],
                                                   runAs = new ushort[100],
                                                   dayOfWeekMask = new int[7],
                                               };
                // The run-as field is always written empty, so the schedule itself carries no
                // run-as account.
                BackupClientService.PutString(string.Empty, scheduleItem.runAs);

                string policyName = backupPolicy.BasicData.PolicyName;
                BackupClientService.PutString(policyName, scheduleItem.schName);
                // This path must match the script name CreateScriptFromPolicy saves and the \cmc\
                // path DeleteScriptFromClient deletes, since the schedule runs that script.
                BackupClientService.PutString(string.Concat("\\cmc\\", policyName, ".nbk"), scheduleItem.scriptPath);
                // The schedule mode crosses by numeric value, as the settings enums do in
                // CreateScriptFromPolicy.
                scheduleItem.schMode = (SchedMode)(byte)backupPolicy.Schedule.ScheduleType;

                DateTime firstRunDateTime = backupPolicy.Schedule.FirstRunDateTime;

                // Randomizing needs the flag, a range value, and a range above 0. Only the start
                // time sent to the engine moves; the policy's own FirstRunDateTime stays
                // unchanged.
                if (backupPolicy.Schedule.Randomize &&
                    backupPolicy.Schedule.RandomizeRangeMinutes != null &&
                    backupPolicy.Schedule.RandomizeRangeMinutes.Value > 0)
                {
                    // gets the DateTime after we fiddle with it
                    firstRunDateTime = GetRandomDateTimeInRange(backupPolicy.Schedule.FirstRunDateTime,
                        backupPolicy.Schedule.RandomizeRangeMinutes.Value);
                }

                // Converted with BackupClientService.DateTimeToLong, the same conversion used for
                // the filter dates; ActivatePolicy reverses it with LongToDateTime.
                scheduleItem.startTime = BackupClientService.DateTimeToLong(firstRunDateTime);
                // An unset interval or day of month is sent as 1, so ActivatePolicy later reads
                // back 1 rather than an empty value.
                scheduleItem.intervalSeconds = (backupPolicy.Schedule.IntervalSeconds == null
                                                    ? 1
                                                    : backupPolicy.Schedule.IntervalSeconds.Value);
                scheduleItem.intervalMinutes = (backupPolicy.Schedule.IntervalMinutes == null
                                                    ? 1
                                                    : backupPolicy.Schedule.IntervalMinutes.Value);
                scheduleItem.intervalDays = (backupPolicy.Schedule.IntervalDays == null
                                                 ? 1
                                                 : backupPolicy.Schedule.IntervalDays.Value);
                scheduleItem.intervalHours = (backupPolicy.Schedule.IntervalHours == null
                                                  ? 1
                                                  : backupPolicy.Schedule.IntervalHours.Value);
                scheduleItem.intervalWeeks = (backupPolicy.Schedule.IntervalWeeks == null
                                                  ? 1
                                                  : backupPolicy.Schedule.IntervalWeeks.Value);
                scheduleItem.intervalMonths = (backupPolicy.Schedule.IntervalMonths == null
                                                   ? 1
                                                   : backupPolicy.Schedule.IntervalMonths.Value);
                scheduleItem.dayNumber = (backupPolicy.Schedule.DayOfMonth == null
                                              ? 1
                                              : backupPolicy.Schedule.DayOfMonth.Value);

                // Days map to slots 0 to 6, from Sunday to Saturday, so Monday plus Friday gives
                // {0,1,0,0,0,1,0}. With no days set, the array stays all zero, which
                // ActivatePolicy reads back as every day.
                int[] days = new int[7];
                if (backupPolicy.Schedule.DaysOfWeek != null)
                {
                    if ((backupPolicy.Schedule.DaysOfWeek & DaysOfWeek.Sunday) == DaysOfWeek.Sunday)
                    {
                        days[0] = 1;
                    }
                    if ((backupPolicy.Schedule.DaysOfWeek & DaysOfWeek.Monday) == DaysOfWeek.Monday)
                    {
                        days[1] = 1;
                    }
                    if ((backupPolicy.Schedule.DaysOfWeek & DaysOfWeek.Tuesday) == DaysOfWeek.Tuesday)
                    {
                        days[2] = 1;
                    }
                    if ((backupPolicy.Schedule.DaysOfWeek & DaysOfWeek.Wednesday) == DaysOfWeek.Wednesday)
                    {
                        days[3] = 1;
                    }
                    if ((backupPolicy.Schedule.DaysOfWeek & DaysOfWeek.Thursday) == DaysOfWeek.Thursday)
                    {
                        days[4] = 1;
                    }
                    if ((backupPolicy.Schedule.DaysOfWeek & DaysOfWeek.Friday) == DaysOfWeek.Friday)
                    {
                        days[5] = 1;
                    }
                    if ((backupPolicy.Schedule.DaysOfWeek & DaysOfWeek.Saturday) == DaysOfWeek.Saturday)
                    {
                        days[6] = 1;
                    }
                }

                scheduleItem.dayOfWeekMask = days;

                // backup timeout is represented in the management server in minutes, we need to convert to seconds.
                scheduleItem.timeoutSecTicks = backupPolicy.Schedule.MaximumRuntimeMinutes * 60;

                // An existing schedule with this name is updated in place. Its ID is reused, and
                // its script path is taken from the engine record rather than from the \cmc\ path
                // built above.
                int idx = LookupSchedule(backupPolicy.BasicData.PolicyName);

                if (idx != 0)
                {
                    NS_SCHEDULE nsSched;
                    BackupClientService.Instance.Engine.Sch_Get(idx, out nsSched);
                    scheduleItem.scriptPath = nsSched.scriptPath;
                    scheduleItem.id = idx;
                    BackupClientService.Instance.Engine.Sch_Modify(ref scheduleItem);
                }
                else
                {
                    // Otherwise a new schedule is added; the ID the engine returns is not kept.
                    BackupClientService.Instance.Engine.Sch_Add(ref scheduleItem, out idx);
                }
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("Exception in CreateScheduleFromPolicy: {0}", ex.Message));
                throw;
            }
        }
        /// <summary>
        /// Scans the engine's 100 schedule slots and appends to policyList the name of each
        /// schedule whose script is a backup or DR backup job. Scripts in the excluded folders are
        /// skipped. Errors are logged and never thrown. An error inside the loop ends the scan,
        /// leaving the names found so far in the list.
        /// </summary>
        public void GetClientBackupPolicies(ref List<string> policyList)
        {
            try
            {
                for (int i = 0; i < 100; i++)
                {
                    NS_SCHEDULE nsSchedule;
                    BackupClientService.Instance.Engine.Sch_GetByIndex(i, out nsSchedule);
                    // An ID of 0 marks an empty slot, the same test that LookupSchedule uses.
                    if (nsSchedule.id != 0)
                    {
                        string scriptPath = BackupClientService.GetString(nsSchedule.scriptPath);
                        string pathOnly = Path.GetDirectoryName(scriptPath);
                        if (pathOnly == null)
                        {
                            // A script path with no directory part, such as a drive root, gives
                            // null here. The resulting exception ends the scan through the outer
                            // catch.
                            throw new Exception(string.Format("Failed to get directory name: {0}", scriptPath));
                        }
                        // Only the last folder of the script path is compared, case-insensitively.
                        // Scripts in a "cmc" or "alvono" folder are skipped.
                        string checkPath = pathOnly.Split(Path.DirectorySeparatorChar).Last();
                        List<string> exclusions = new List<string>() { "cmc", "alvono" };
                        // "\cmc\Nightly.nbk" gives the folder "\cmc" and then "cmc", so it is
                        // skipped. "C:\Jobs\Nightly.nbk" gives "Jobs" and is checked.
                        if (!exclusions.Contains(checkPath.ToLower()))
                        {
                            string schedName = BackupClientService.GetString(nsSchedule.schName);
                            BackupPolicy bp = null;
                            // With an empty user name, ActivatePolicy only checks the script's job
                            // type, so a null policy is acceptable here. It still throws if the
                            // schedule or script cannot be loaded, which ends the scan.
                            if (ActivatePolicy(schedName, string.Empty, ref bp, ref scriptPath))
                            {
                                policyList.Add(schedName);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // do not rethrow, because this endpoint cannot handle an exception.
                logger.Error(string.Format("Error getting policy list from client: {0}", ex));
            }
        }
        /// <summary>
        /// Looks up the schedule by name, loads its script, and sets scriptPath once the schedule
        /// is read. With an empty userName it only reports whether the job is a backup or DR
        /// backup. Otherwise it fills backupPolicy from the engine with the schedule, basic data,
        /// device, selections, settings and filter values, and returns true; backupPolicy must then
        /// be non-null. Lookup and load failures throw exceptions naming the schedule or script.
        /// </summary>
        public bool ActivatePolicy(string clientPolicyName, string userName, ref BackupPolicy backupPolicy, ref string scriptPath)
        {
            int id = LookupSchedule(clientPolicyName);
            // A missing schedule is an error here rather than a false result.
            if (id == 0)
                throw new Exception(string.Format("Unable to locate the named schedule: {0}", clientPolicyName));
            NS_SCHEDULE nsSchedule;
            try
            {
                BackupClientService.Instance.Engine.Sch_Get(id, out nsSchedule);
            }
            catch
            {
                throw new Exception(string.Format("Unable to load the named schedule: {0}", clientPolicyName));
            }

            BSettings bSettings = new BSettingsClass();
            try 
            { 
                scriptPath = BackupClientService.GetString(nsSchedule.scriptPath);
                // The script is loaded with ST_SYNC, unlike the ST_CMC save in
                // CreateScriptFromPolicy. Any load error is replaced by a new exception naming the
                // path, so the engine's own message is not passed on.
                bSettings.Settings_LoadScript(scriptPath, SettingsType.ST_SYNC);
            }
            catch
            {
                throw new Exception(string.Format("Unable to load the script: {0}", scriptPath));
            }

            // true is for this function was called to make the client do something, otherwise we just need to determine if it is valid.
            if (string.IsNullOrEmpty(userName))
            {
                return ((bSettings.Settings_JobType == JobType.JOB_BACKUP) ||
                        (bSettings.Settings_JobType == JobType.JOB_DRBACKUP));
            }

            bool isDrPolicy = bSettings.Settings_JobType == JobType.JOB_DRBACKUP;
            // Build a list of selections.
            List<string> scriptSelections = new List<string>();
            try
            {
                // For DR scripts, the selection paths have any bracketed suffix stripped.
                GetScriptSelections(scriptPath, ref scriptSelections, isDrPolicy);
            }
            catch
            {
                throw new Exception(string.Format("Unable to get selections from script: {0}", scriptPath));
            }

            NS_FILTER nsFilter;
            try
            {
                bSettings.Settings_ReadFilter(out nsFilter);
            }
            catch
            {
                throw new Exception(string.Format("Unable to get filters from script: {0}", scriptPath));
            }
            // The schedule fields come straight from the engine record. The timeout in seconds is
            // divided by 60, so 5400 becomes 90 minutes, and DaysOfWeek starts empty to be filled
            // from the mask below.
            backupPolicy.Schedule = new BackupPolicySchedule() {
                ScheduleType = (ScheduleType)(byte)nsSchedule.schMode,
                IntervalSeconds = nsSchedule.intervalSeconds,
                IntervalMinutes = nsSchedule.intervalMinutes,
                IntervalHours = nsSchedule.intervalHours,
                IntervalDays = nsSchedule.intervalDays,
                IntervalWeeks = nsSchedule.intervalWeeks,
                IntervalMonths = nsSchedule.intervalMonths,
                FirstRunDateTime = BackupClientService.LongToDateTime(nsSchedule.startTime),
                DayOfMonth = (byte)nsSchedule.dayNumber,
                MaximumRuntimeMinutes = nsSchedule.timeoutSecTicks / 60,
                DaysOfWeek = 0
            };

            // An all-zero mask, which CreateScheduleFromPolicy sends when no days are chosen, is
            // read as every day of the week.
            if ((nsSchedule.dayOfWeekMask[0] == 0) &&
                (nsSchedule.dayOfWeekMask[1] == 0) &&
                (nsSchedule.dayOfWeekMask[2] == 0) &&
                (nsSchedule.dayOfWeekMask[3] == 0) &&
                (nsSchedule.dayOfWeekMask[4] == 0) &&
                (nsSchedule.dayOfWeekMask[5] == 0) &&
                (nsSchedule.dayOfWeekMask[6] == 0))
            {
                backupPolicy.Schedule.DaysOfWeek |= DaysOfWeek.Sunday;
                backupPolicy.Schedule.DaysOfWeek |= DaysOfWeek.Monday;
                backupPolicy.Schedule.DaysOfWeek |= DaysOfWeek.Tuesday;
                backupPolicy.Schedule.DaysOfWeek |= DaysOfWeek.Wednesday;
                backupPolicy.Schedule.DaysOfWeek |= DaysOfWeek.Thursday;
                backupPolicy.Schedule.DaysOfWeek |= DaysOfWeek.Friday;
                backupPolicy.Schedule.DaysOfWeek |= DaysOfWeek.Saturday;
            }
            else
            {
                // Only a slot holding exactly 1 sets its day; any other value is ignored.
                backupPolicy.Schedule.DaysOfWeek |= (nsSchedule.dayOfWeekMask[0] == 1 ? DaysOfWeek.Sunday : (DaysOfWeek)0);
                backupPolicy.Schedule.DaysOfWeek |= (nsSchedule.dayOfWeekMask[1] == 1 ? DaysOfWeek.Monday : (DaysOfWeek)0);
                backupPolicy.Schedule.DaysOfWeek |= (nsSchedule.dayOfWeekMask[2] == 1 ? DaysOfWeek.Tuesday : (DaysOfWeek)0);
                backupPolicy.Schedule.DaysOfWeek |= (nsSchedule.dayOfWeekMask[3] == 1 ? DaysOfWeek.Wednesday : (DaysOfWeek)0);
                backupPolicy.Schedule.DaysOfWeek |= (nsSchedule.dayOfWeekMask[4] == 1 ? DaysOfWeek.Thursday : (DaysOfWeek)0);
                backupPolicy.Schedule.DaysOfWeek |= (nsSchedule.dayOfWeekMask[5] == 1 ? DaysOfWeek.Friday : (DaysOfWeek)0);
                backupPolicy.Schedule.DaysOfWeek |= (nsSchedule.dayOfWeekMask[6] == 1 ? DaysOfWeek.Saturday : (DaysOfWeek)0);
            }

            // we need to do something to deal with a unique name.
            // prepend the machine name, along with the original in the client to save it. 
            backupPolicy.BasicData =
                new BackupPolicyBasicData
                    {
                        PolicyName = String.Concat(Environment.MachineName, "_", clientPolicyName), 
                        PolicyDescription = clientPolicyName,
                        OwnerName = userName, 
                        PolicySelectionType = (isDrPolicy ? (int)BackupPolicySelectionType.Dr : (int)BackupPolicySelectionType.Backup)
                    };

            // The policy name set above joins the machine and client names, so schedule "Nightly"
            // on machine "HOST1" is stored as "HOST1_Nightly", with "Nightly" as its description.
            // Device path, media name and session name come straight from the script, with no
            // drive, network or media-file rewriting.
            string devicePath = bSettings.Settings_DeviceUnit;
            string deviceMediaName = bSettings.Settings_MediaName;
            string deviceSessionName = bSettings.Settings_SessionName;

            backupPolicy.Device = new BackupPolicyDevice
                {
                    DevicePath = devicePath,
                    MediaName = deviceMediaName, 
                    SessionName = deviceSessionName
                };

            List<BackupPolicySelection> selections = new List<BackupPolicySelection>();
            foreach (var selection in scriptSelections)
            {
                // Each stored selection is split after its first character, so "+C:\data" gives
                // type "+" and path "C:\data". This is the same form CreateScriptFromPolicy reads,
                // where only "+" selects.
                selections.Add(new BackupPolicySelection()
                {
                    SelectionType = selection.Substring(0, 1), Path = selection.Substring(1)
                });
            }
            
            backupPolicy.Selections = selections.ToArray();

            // Passwords read from the script are passed through EncryptionUtility.Encrypt before
            // being stored in the policy, the reverse of the DecryptPolicySettings step in
            // CreateScriptFromPolicy. ChunkSize is divided by 1024, so 65536 becomes 64.
            backupPolicy.Settings = new BackupPolicySetting()
                {
                    BackupACL = bSettings.Settings_BackupACL == SecurityMode.SECURITY_FULL,
                    BackupEjectMedia = bSettings.Settings_BackupEjectMedia == EjectMode.EJECT_AFTER_COMPLETE,
                    BackupEnableVSS = bSettings.Settings_BackupEnableVSS == OpenFileMode.OPEN_FILE_USE_VSS,
                    BackupEncryptFiles = bSettings.Settings_BackupEncryptFiles == EncryptionMode.ENCRYPTION_BLOWFISH,
                    ChunkSize = bSettings.Settings_ChunkSize / 1024,
                    BackupDeviceDLMEnable = bSettings.Settings_BackupDeviceDLMEnable == DriveLetterManager.DLM_YES,
                    BackupEmptyFolders = bSettings.Settings_BackupEmptyFolder == EmptyFolderMode.EMPTY_FOLDER_YES,
                    NetworkCredentialsDomain = bSettings.Settings_DeviceDomain,
                    NetworkCredentialsUser = bSettings.Settings_DeviceUsername,
                    NetworkCredentialsPassword = EncryptionUtility.Encrypt(bSettings.Settings_DevicePassword, null),
                    DRBaseImageFilePath = bSettings.Settings_BaseImageFile,
                    DRImageType = (int)bSettings.Settings_DRImageType
                };

            // DR scripts keep their type, write mode, compression, verify and encryption in their
            // DR fields, so those values are read from there. The mapping mirrors
            // CreateScriptFromPolicy, with unknown DR types read as full and unknown encryption
            // read as none.
            if (isDrPolicy)
            {
                switch (bSettings.Settings_DRBackupType)
                {
                    case DrBackupType.BKPFULL:
                        backupPolicy.Settings.BackupType = BackupType.Full;
                        break;
                    case DrBackupType.BKPDIFF:
                        backupPolicy.Settings.BackupType = BackupType.Differential;
                        break;
                    case DrBackupType.BKPINCR:
                        backupPolicy.Settings.BackupType = BackupType.Incremental;
                        break;
                    default:
                        backupPolicy.Settings.BackupType = BackupType.Full;
                        break;
                }
                backupPolicy.Settings.BackupWriteMode = (bSettings.Settings_OverwriteDR == 1
                                                    ? BackupWriteMode.OverWrite
                                                    : BackupWriteMode.Append);
                backupPolicy.Settings.BackupCompressFiles = bSettings.Settings_DRCompress == 1;
                backupPolicy.Settings.BackupVerify = bSettings.Settings_DRVerify == 1;
                switch (bSettings.Settings_DREncryption)
                {
                    case DrEncodingType.ENCTYPE_NONE:
                        backupPolicy.Settings.EncryptionType = EncryptionType.None;
                        break;
                    case DrEncodingType.ENCTYPE_AES128:
                        backupPolicy.Settings.EncryptionType = EncryptionType.AES128;
                        break;
                    case DrEncodingType.ENCTYPE_AES192:
                        backupPolicy.Settings.EncryptionType = EncryptionType.AES192;
                        break;
                    case DrEncodingType.ENCTYPE_AES256:
                        backupPolicy.Settings.EncryptionType = EncryptionType.AES256;
                        break;
                    default:
                        backupPolicy.Settings.EncryptionType = EncryptionType.None;
                        break;
                }
                // For DR policies, this key is overwritten further down by the general secret key
                // from the script.
                backupPolicy.Settings.SecretKey = EncryptionUtility.Encrypt(bSettings.Settings_DRSecretKey, null);
            }
            else
            {
                // Non-DR values cross back by numeric value, and any nonzero verify mode counts as
                // on.
                backupPolicy.Settings.BackupWriteMode = (BackupWriteMode)(byte)bSettings.Settings_BackupWriteMode;
                backupPolicy.Settings.BackupType = (BackupType)(byte)bSettings.Settings_BackupType;
                backupPolicy.Settings.BackupVerify = ((byte)bSettings.Settings_BackupVerify) != 0;
                backupPolicy.Settings.BackupCompressFiles = (bSettings.Settings_BackupCompressFiles == CompressionMode.COMPRESSION_FULL);
            }

            // Filter values are copied back only when their Enable flag is exactly 1, so criteria
            // left off keep their defaults. The attribute sum is cast straight to
            // ExcludeAttributes, which assumes that enum uses the values 1, 2 and 4 written by
            // CreateScriptFromPolicy.
            if (nsFilter.ExcludeAttributesEnable == 1)
            {
                backupPolicy.Settings.ExcludeAttributes = (ExcludeAttributes)(byte)nsFilter.ExcludeAttributes;
            }

            if (nsFilter.IncludeMaskEnable == 1)
            {
                backupPolicy.Settings.IncludeMask = BackupClientService.GetString(nsFilter.IncludeMask);
            }

            if (nsFilter.ExcludeMaskEnable == 1)
            {
                backupPolicy.Settings.ExcludeMask = BackupClientService.GetString(nsFilter.ExcludeMask);
            }

            if (nsFilter.MinimumSizeEnable == 1)
            {
                backupPolicy.Settings.FileSizeMin = nsFilter.MinimumSize;
            }

            if (nsFilter.MaximumSizeEnable == 1)
            {
                backupPolicy.Settings.FileSizeMax = nsFilter.MaximumSize;
            }

            if (nsFilter.AccessDateMaximumEnable == 1)
            {
                backupPolicy.Settings.DateAccessedEnd = BackupClientService.LongToDateTime(nsFilter.AccessDateMaximum);
            }

            if (nsFilter.AccessDateMinimumEnable == 1)
            {
                backupPolicy.Settings.DateAccessedStart = BackupClientService.LongToDateTime(nsFilter.AccessDateMinimum);
            }

            if (nsFilter.CreateDateMaximumEnable == 1)
            {
                backupPolicy.Settings.DateCreatedEnd = BackupClientService.LongToDateTime(nsFilter.CreateDateMaximum);
            }

            if (nsFilter.CreateDateMinimumEnable == 1)
            {
                backupPolicy.Settings.DateCreatedStart = BackupClientService.LongToDateTime(nsFilter.CreateDateMinimum);
            }

            if (nsFilter.ModifyDateMaximumEnable == 1)
            {
                backupPolicy.Settings.DateModifiedEnd = BackupClientService.LongToDateTime(nsFilter.ModifyDateMaximum);
            }

            if (nsFilter.ModifyDateMinimumEnable == 1)
            {
                backupPolicy.Settings.DateModifiedStart = BackupClientService.LongToDateTime(nsFilter.ModifyDateMinimum);
            }

            // Email fields come back as stored. Retries, timeout and port always return values,
            // even when these were only the defaults 1, 5 and 25 sent by CreateScriptFromPolicy.
            // The SMTP password is encrypted like the other secrets.
            backupPolicy.Settings.EmailLog = (bSettings.Settings_EmailLog == 1);
            backupPolicy.Settings.EmailLogAttachment = (bSettings.Settings_EmailLogAttachment == 1);
            backupPolicy.Settings.EmailRetries = bSettings.Settings_iRetry;
            backupPolicy.Settings.EmailTimeout = bSettings.Settings_iTimeInt;
            backupPolicy.Settings.EmailSendCc = bSettings.Settings_send_cc;
            backupPolicy.Settings.EmailSendFrom = bSettings.Settings_send_from;
            backupPolicy.Settings.EmailSendName = bSettings.Settings_send_name; 
            backupPolicy.Settings.EmailSendTo = bSettings.Settings_send_to; 
            backupPolicy.Settings.EmailSMTPAuthenticate = (bSettings.Settings_iAuth == 1);
            backupPolicy.Settings.EmailSMTPHost = bSettings.Settings_SMTP_host; 
            backupPolicy.Settings.EmailSMTPPassword = EncryptionUtility.Encrypt(bSettings.Settings_passwd, null); 
            backupPolicy.Settings.EmailSMTPPort = bSettings.Settings_iPort;
            backupPolicy.Settings.EmailUseSsl = (bSettings.Settings_iUseSSL == 1);
            backupPolicy.Settings.EmailSMTPUserName = bSettings.Settings_username;

            // The remaining log, run-as, secret key, script and virus settings are mapped back.
            // Any virus action other than the ignore value is read as skip.
            backupPolicy.Settings.LogNotifyOption = (LogNotifyOption)(byte)bSettings.Settings_LogNotifyOpt;
            backupPolicy.Settings.PrintLog = bSettings.Settings_PrintLog == 1;
            backupPolicy.Settings.RunAsUser = bSettings.Settings_RunAsUser;
            backupPolicy.Settings.RunAsDomain = bSettings.Settings_RunAsDomain;
            backupPolicy.Settings.RunAsLoggedIn = bSettings.Settings_RunAsLoggedIn == 1;
            backupPolicy.Settings.RunAsPassword = EncryptionUtility.Encrypt(bSettings.Settings_RunAsPassword, null);
            backupPolicy.Settings.SecretKey = EncryptionUtility.Encrypt(bSettings.Settings_SecretKey, null);
            backupPolicy.Settings.RunAfter = bSettings.Settings_BackupRunAfter;
            backupPolicy.Settings.RunBefore = bSettings.Settings_BackupRunBefore;
            backupPolicy.Settings.VirusEnabled = bSettings.Settings_VirusEnabled == VirusMode.VIRUS_FULL_SCAN;
            backupPolicy.Settings.VirusAction = bSettings.Settings_VirusAction == VirusAction.VIRUS_FOUND_IGNORE
                                                    ? VirusInfectedFileAction.IgnoreWarning
                                                    : VirusInfectedFileAction.SkipFile;

            // Reached only when the steps above succeeded, because failures leave as exceptions. A
            // false result comes only from the job-type check made for an empty user name.
            return true;
        }
        /// <summary>
        /// Removes a schedule by name and its script by the full path ActivatePolicy reported.
        /// Errors are logged and not rethrown, and if the schedule delete throws, the script delete
        /// is skipped.
        /// </summary>
        public void PurgePolicy(string schName, string scriptPath)
        {
            try
            {
                DeleteScheduleFromClient(schName);
                DeleteScriptFromClient(scriptPath, true);
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("Error deleting script/schedule ({0} / {1}) after activating a client policy: {2}", scriptPath, schName, ex));
            }
        }

        /// <summary>
        /// Adds a random fraction of the range. NextDouble is at least 0 and below 1, so with a
        /// range of 30 minutes, a draw of 0.5 moves the start 15 minutes later, and the result
        /// never reaches a full 30 minutes later.
        /// </summary>
        public DateTime GetRandomDateTimeInRange(DateTime startDateTime, int minuteRange)
        {
            Random random = new Random();
            // Add a random number of minutes, the just calculate a new date.
            return startDateTime.AddMinutes(random.NextDouble() * minuteRange);
        }
        /// <summary>
        /// Returns the engine ID of the first of the 100 slots whose name equals scheduleName
        /// exactly, case included; slots with ID 0 count as empty. A miss or an engine error
        /// returns 0, which each caller here treats as not found.
        /// </summary>
        public int LookupSchedule(string scheduleName)
        {
            int scheduleId = 0;
            try
            {
                for (int i = 0; i < 100; i++)
                {
                    NS_SCHEDULE nsSchedule;
                    BackupClientService.Instance.Engine.Sch_GetByIndex(i, out nsSchedule);
                    if (nsSchedule.id != 0)
                    {
                        if (BackupClientService.GetString(nsSchedule.schName) == scheduleName)
                        {
                            scheduleId = nsSchedule.id;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return scheduleId;
        }
        /// <summary>
        /// Writes a new record with a declaration, a header comment, and a root holding basicinit
        /// "verified" and an empty Policies element, overwriting any file at the path. InitXml
        /// checks for this marker on later calls. A write failure is logged and gives false.
        /// </summary>
        private bool CreateXml()
        {
            bool success = true;
            try
            {
                XDocument xmlDoc = new XDocument(
                    new XDeclaration("1.0", "utf-8", "yes"),
                    new XComment("Policy Tracker for AlsaNix Central Management Console (CMC)"),
                    new XElement("root",
                        new XElement("basicinit", "verified"),
                        new XElement("Policies")));

                xmlDoc.Save(XmlFilename);
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("Exception in CreateXml: {0}", ex));
                success = false;
            }
            return success;
        }
        /// <summary>
        /// The first engine call, made with index 0, is read as returning the number of selected
        /// paths in maxIdx. The loop then asks for paths 1 up to that number in turn. Only entries
        /// starting with "+" or "-" are kept. For DR scripts, anything from the first "[" after
        /// position 0 is dropped, so "+C:\data[x]" becomes "+C:\data".
        /// </summary>
        private void GetScriptSelections(string scriptPath, ref List<string> scriptSelections, bool asDR)
        {
            int maxIdx = 0;
            string selectionPath;

            BackupClientService.Instance.Engine.cmc_GetSelectedPaths(scriptPath, JobType.JOB_UNSPECIFIED, ref maxIdx, out selectionPath);
            if (maxIdx == 0)
            {
                return;
            }
            int len = maxIdx;
            // maxIdx is reused as the 1-based index passed to the engine; the count is saved in
            // len first because the call takes maxIdx by reference.
            for (maxIdx = 1; maxIdx <= len; maxIdx++)
            {
                BackupClientService.Instance.Engine.cmc_GetSelectedPaths(scriptPath, JobType.JOB_UNSPECIFIED, ref maxIdx, out selectionPath);
                // Entries starting with any other character are dropped, so ActivatePolicy only
                // sees "+" and "-" selections.
                if ((selectionPath.StartsWith("-")) || (selectionPath.StartsWith("+")))
                {
                    if (asDR)
                    {
                        int bracketidx = selectionPath.IndexOf('[');
                        if (bracketidx > 0)
                        {
                            selectionPath = selectionPath.Substring(0, bracketidx);
                        }
                    }
                    scriptSelections.Add(selectionPath);
                }
            }
        }
        /// <summary>
        /// Matches the current device unit against the engine's device list. It takes the first
        /// device whose trimmed name, or the first three characters of a drive-style name, occurs
        /// in the unit. A UNC unit starting with \\ passes the name test for every device. Returns
        /// false when nothing matched or when the engine call threw.
        /// </summary>
        private bool FillDeviceParams(ref BSettings bSettings)
        {
            bool paramsFilled = false;
            string testDeviceUnit = bSettings.Settings_DeviceUnit;
            try
            {
                NS_DEVICES nsDevices;
                BackupClientService.Instance.Engine.Ctl_GetDevices(-1, out nsDevices);
                // The first device in list order that passes the tests wins, so the engine's order
                // decides between devices whose names both occur in the unit.
                for (int i = 0; i < nsDevices.numDevices; i++)
                {
                    string deviceName = BackupClientService.GetString(nsDevices.device[i].name);
                    string deviceClassId = BackupClientService.GetString(nsDevices.device[i].classId);

                    // Trim any trailing whitespace from the device name.
                    string deviceLetter = deviceName.Trim();
                    if ((deviceName.IndexOf(':') == 1) && (deviceName.Length > 3))
                    {
                        // A drive-style name longer than three characters is cut to its first
                        // three, so "C:\ Data" becomes "C:\". Otherwise the whole trimmed name is
                        // tested.
                        deviceLetter = deviceName.Substring(0, 3);
                    }
                    string testDeviceName = deviceLetter;
                    if (testDeviceUnit.Contains(testDeviceName) || testDeviceUnit.StartsWith(@"\\"))
                    {
                        // Network Share.  Try to get device name for device ID.  
                        // Example : \\127.0.0.1\temp
                        bool match = false;
                        if (deviceClassId.Contains("ntwk"))
                        {
                            // For a network-class device, a unit starting with \\ is taken as it
                            // is. A network device whose name matched but whose unit holds no \\
                            // is passed over.
                            if (testDeviceUnit.StartsWith(@"\\"))
                            {
                                match = true;
                            }
                            else if (testDeviceUnit.Contains(@"\\"))
                            {
                                // A unit with \\ further in is split there. For example,
                                // "Share\\srv\data" gives the device name "Share" and the unit
                                // "\\srv\data".
                                int split = testDeviceUnit.IndexOf(@"\\");
                                int splitLen = testDeviceUnit.Length - split;
                                bSettings.Settings_DeviceId = nsDevices.device[i].deviceId;
                                bSettings.Settings_DeviceClassId = BackupClientService.GetString(nsDevices.device[i].classId);
                                bSettings.Settings_DeviceUnit = testDeviceUnit.Substring(split, splitLen);
                                bSettings.Settings_DeviceName = testDeviceUnit.Substring(0, split);
                                paramsFilled = true;
                                break;
                            }
                        }
                        else
                        {
                            // Any other device class matches as soon as the name test passes.
                            match = true;
                        }

                        if (match)
                        {
                            bSettings.Settings_DeviceId = nsDevices.device[i].deviceId;
                            bSettings.Settings_DeviceClassId = BackupClientService.GetString(nsDevices.device[i].classId);
                            bSettings.Settings_DeviceName = BackupClientService.GetString(nsDevices.device[i].name);
                            paramsFilled = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("Error in FillDeviceParams: {0}", ex.ToString()));
                paramsFilled = false;
            }
            return paramsFilled;
        }
        /// <summary>
        /// Thrown only by CreateScriptFromPolicy when a device cannot be resolved. Its catch logs
        /// and rethrows it, and outside callers see it as a plain Exception because the type is
        /// private.
        /// </summary>
        private class UnknownDeviceException : Exception
        {
            public UnknownDeviceException(string message) : base(message) { }
        }
        /// <summary>
        /// Resolves a "[SYMBOL]" device path to an engine device by class. Returns false, after
        /// logging, when the symbol is malformed, the device list cannot be read, or no device of
        /// that class exists. For [DISK] it returns false only when the engine lists no disk-class
        /// device at all. variableDevicePath is set only when the text after the bracket holds both
        /// '&lt;' and '&gt;'.
        /// </summary>
        private bool FillDeviceParamsFromSymbol(ref BSettings bSettings, string devSymbol, ref string variableDevicePath)
        {
            bool paramsFilled = false;
            try
            {
                NS_DEVICES nsDevices = new NS_DEVICES();
                BackupClientService.Instance.Engine.Ctl_GetDevices(-1, out nsDevices);
                string classId = "notfound";
                // For "[DISK]<X>", the ']' is at index 5 and both '<' and '>' come after it, so
                // variableDevicePath becomes "<X>" and the symbol is cut to "[DISK]". A ']' at
                // index 0 or 1, or none at all, throws, and the catch turns that into false.
                int idx = devSymbol.IndexOf(']');

                if (idx > 1)
                {
                    if ((devSymbol.IndexOf('<') > idx) && (devSymbol.IndexOf('>') > idx))
                    {
                        variableDevicePath = devSymbol.Substring(idx + 1);
                    }
                    devSymbol = devSymbol.Substring(0, (idx + 1));
                }
                else
                {
                    throw new Exception("Device symbol missing closing square bracket, improper specification.");
                }

                bool diskFlag = false;

                // Each known symbol maps to a class ID text that is searched for inside each
                // device's class ID. An unknown symbol keeps "notfound" as the search text. Only
                // [DISK] turns on the disk rules below.
                switch (devSymbol)
                {
                    case "[XSP]":
                        classId = "nnwb";
                        break;
                    case "[FTP]":
                        classId = "ftpp";
                        break;
                    case "[AMZ]":
                        classId = "webp"; //AMAZON is using webp device, until AWS is enabled with "amzp".
                        break;
                    case "[TAPE]":
                        classId = "tape";
                        break;
                    case "[NET]":
                        classId = "ntwk";
                        break;
                    case "[DISK]":
                        classId = "disk";
                        diskFlag = true;
                        break;
                }
                bool specifiedDevice = false;
                int firstDiskFound = -1;

                for (int i = 0; i < nsDevices.numDevices; i++)
                {
                    string currClassId = BackupClientService.GetString(nsDevices.device[i].classId);
                    // Records the first disk-class device whatever symbol was given; only the disk
                    // fallback after the loop uses it.
                    if (currClassId.Contains("disk") && (firstDiskFound == -1))
                    {
                        firstDiskFound = i;
                    }
                    if (currClassId.Length > 0 && currClassId.Contains(classId))
                    {
                        // For a non-disk symbol, the first device whose class ID contains the
                        // search text is taken. For [DISK], each disk device's name, ID and class
                        // are written in turn until one is accepted.
                        if (!diskFlag || (diskFlag && !specifiedDevice))
                        {
                            bSettings.Settings_DeviceName = BackupClientService.GetString(nsDevices.device[i].name);
                            bSettings.Settings_DeviceId = nsDevices.device[i].deviceId;
                            bSettings.Settings_DeviceClassId = currClassId;
                        }
                        if (diskFlag && !specifiedDevice)
                        {
                            // No variable path, or one starting with "<", is accepted on the first
                            // disk device, with no drive comparison.
                            if (string.IsNullOrEmpty(variableDevicePath) || variableDevicePath.StartsWith("<"))
                            {
                                specifiedDevice = true;
                            }
                            else if (bSettings.Settings_DeviceName.Contains(variableDevicePath.Substring(0, 3)))
                            {
                                // Reached when the device name contains the first three characters
                                // of the variable path, so "D:\<v>" is accepted on a device whose
                                // name contains "D:\". A variable path shorter than three
                                // characters makes Substring throw, and the catch returns false.
                                specifiedDevice = true;
                            }
                        }
                        // A non-disk match, or an accepted disk device, ends the search with the
                        // fields already filled.
                        if (!diskFlag || specifiedDevice)
                        {
                            paramsFilled = true;
                            break;
                        }
                    }
                }

                // When no disk-class device matched the named drive, this falls back to the first
                // disk-class device in the engine's list, and the fields count as filled.
                if (diskFlag && !specifiedDevice && (firstDiskFound != -1))
                {
                    paramsFilled = true;
                    bSettings.Settings_DeviceName = BackupClientService.GetString(nsDevices.device[firstDiskFound].name);
                    bSettings.Settings_DeviceId = nsDevices.device[firstDiskFound].deviceId;
                    bSettings.Settings_DeviceClassId = BackupClientService.GetString(nsDevices.device[firstDiskFound].classId);
                }
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("Error in FillDeviceParams: {0}", ex.ToString()));
                paramsFilled = false;
            }
            return paramsFilled;
        }
    }
}
