/*
 * Wraps one backup or replication job handled by the COM engine in `BackupClientEngineControlLib`,
 * with shared code that its replication and SFRB subclasses inherit. Status, history and schedules
 * come from engine calls that return XML strings or schedule structs, and are copied into the
 * job's properties or into new `Schedule` and `HistoryItem` objects. Settings and email options
 * travel between the `ISettings` object and `EmailNotificationSettings`: `LoadSettings` reads them
 * in and `SaveEmailNotificationSettings` writes them back out. Most public methods first check
 * `ID`, `Machine`, its hypervisor configuration and `Engine` through `AlvonoException`
 * preconditions. They then send COM errors to `Support.HandleComException` and wrap other failures
 * in an `AlvonoException`.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Web;
using System.Xml;

using ALVONO.Exceptions;
using BackupClientEngineControlLib;

namespace ALVONO
{
    /// <summary>
    /// Base type for all jobs; `LoadSettings` tests the runtime type against `Replication`,
    /// `VMwareReplication` and `SFRB` to decide which extra fields it fills.
    /// </summary>
    public abstract class Job : IJob
    {
        /// <summary>
        /// `GetHistory` produces these values by mapping the engine's `JobType` codes, and falls
        /// back to `Unspecified` for any code it does not map.
        /// </summary>
        public enum JobTypeEnum
        {
            Unspecified = 0,
            Replication = 1,
            BackupSFRB = 2,
            RestoreSFRB = 3
        }

        /// <summary>
        /// `Refresh`, `GetStatusSummary` and `GetHistory` cast the engine's numbers straight into
        /// this enum, so each numeric value has to stay equal to the engine's status code.
        /// </summary>
        public enum StatusSummaryEnum
        {
            None = 0,
            Running = 1,
            Failed = 2,
            Complete = 3,
            CompleteWithWarnings = 4,
        }

        /// <summary>
        /// Not set by the constructor; most methods reject a null machine, hypervisor or
        /// configuration before talking to the engine.
        /// </summary>
        public IMachine Machine { get; set; }

        /// <summary>
        /// Engine-side job identifier; it is passed to every engine call and used to pick this
        /// job's node out of a status XML covering all jobs.
        /// </summary>
        public string ID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Filled by `SetRunDates`; `default(DateTime)` means the engine gave no usable value.
        /// </summary>
        public DateTime LastRun { get; set; }

        public DateTime NextRun { get; set; }

        public Credentials RunAs { get; set; }


        //Characterized run attributes
        public StatusSummaryEnum StatusSummary { get; set; }

        /// <summary>
        /// Overwritten by `Refresh` from the `DestinationSummary` attribute of the engine's job
        /// XML.
        /// </summary>
        public string DestinationSummary { get; set; }

        /// <summary>
        /// `UpdateEmailNotificationSettings` and `LoadSettings` change the values inside this one
        /// object rather than replacing it.
        /// </summary>
        public EmailNotificationSettings EmailNotificationSettings { get; internal set; }

        /// <summary>
        /// Settings store read by `LoadSettings`; it is fixed at construction because its setter is
        /// private.
        /// </summary>
        internal ISettings Settings { get; private set; }

        internal IControl Engine { get; private set; }


        /// <summary>
        /// Starts the job as running under the logged-in user with empty email settings; `Machine`,
        /// `ID` and `Name` still have to be set before most methods pass their preconditions.
        /// </summary>
        protected Job(IControl engine, ISettings settings)
        {
            Engine = engine;
            Settings = settings;
            RunAs = new CredentialsAsLoggedIn();
            EmailNotificationSettings = new EmailNotificationSettings();
        }

        /// <summary>
        /// Reads the `NextRun` and `LastRun` attributes as engine time values and converts them
        /// with `BackupClientService.LongToDateTime`.
        /// </summary>
        public void SetRunDates(XmlAttributeCollection jobAttributes)
        {
            var xmlAttribute = jobAttributes["NextRun"];
            long pTMValue;
            // A missing attribute, text that is not a number, or a value of 0 or below all give
            // `default(DateTime)`. For example "abc" or "-5" gives the default, while a positive
            // number is converted.
            NextRun = (xmlAttribute == null || !long.TryParse(xmlAttribute.Value, out pTMValue) || 0L >= pTMValue)
                ? default(DateTime)
                : BackupClientService.LongToDateTime(pTMValue);

            xmlAttribute = jobAttributes["LastRun"];
            LastRun = (xmlAttribute == null || !long.TryParse(xmlAttribute.Value, out pTMValue) || 0L >= pTMValue)
                ? default(DateTime)
                : BackupClientService.LongToDateTime(pTMValue);
        }

        /// <summary>
        /// Re-reads this job's status summary, name, destination summary and run dates from the
        /// engine and overwrites the matching properties. Because `Name` is refreshed here, a later
        /// `GetSchedule` can pass its non-empty-name check.
        /// </summary>
        public void Refresh()
        {
            AlvonoException.PreconditionNotEmpty(ID, Strings.JobIDEmptyError);
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);

            try
            {
                var xmlDoc = new XmlDocument();
                string pJobStatusInfo;
                int pErrCode;
                string pErrMsg;
                // Asks the engine for the status of this job alone, returned as an XML string in
                // `pJobStatusInfo`.
                Engine.alvono_RefreshJobStatus(ID, out pJobStatusInfo, out pErrCode, out pErrMsg);
                if (pErrCode == 0)
                    throw new AlvonoException(pErrCode, pErrMsg);
                xmlDoc.LoadXml(pJobStatusInfo);

                // Takes the first `Job` node under `Configuration` without checking its `JobId`,
                // relying on the engine having returned only this job.
                var jobNode = xmlDoc.SelectSingleNode("//Configuration/Job");

                // If the node or any of these attributes is missing, the resulting null
                // dereference reaches the general catch and is rethrown as a `JobRefreshError`
                // `AlvonoException`.
                StatusSummary = (StatusSummaryEnum)Convert.ToInt16(jobNode.Attributes["StatusSummary"].Value);
                Name = jobNode.Attributes["Name"].Value;
                DestinationSummary = jobNode.Attributes["DestinationSummary"].Value;
                SetRunDates(jobNode.Attributes);
            }
            catch (COMException ex)
            {
                // COM errors go to the shared handler. Engine-reported AlvonoExceptions pass through
                // unchanged, and every other exception is wrapped with a message specific to the
                // method.
                Support.HandleComException(ex);
            }
            catch (AlvonoException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AlvonoException(Strings.JobRefreshError, ex);
            }
        }

        /// <summary>
        /// Returns this job's status without changing any property, unlike `Refresh`, which updates
        /// several fields.
        /// </summary>
        public StatusSummaryEnum GetStatusSummary()
        {
            var status = StatusSummaryEnum.None;

            AlvonoException.PreconditionNotEmpty(ID, Strings.JobIDEmptyError);
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);

            try
            {
                var xmlDoc = new XmlDocument();
                string pJobStatusInfo;
                int pErrCode;
                string pErrMsg;
                // Passing an empty ID makes the call cover every job, which is why the node is
                // picked by `JobId` below.
                Engine.alvono_RefreshJobStatus(String.Empty, out pJobStatusInfo, out pErrCode, out pErrMsg); //get all job statuses
                if (pErrCode == 0)
                    throw new AlvonoException(pErrCode, pErrMsg);
                xmlDoc.LoadXml(pJobStatusInfo);

                // The engine was asked for every job's status, so the node for this job is picked
                // out by its JobId attribute. If no node matches, JobNotFoundException is thrown,
                // which the AlvonoException catch below passes through unchanged.
                var jobNode = xmlDoc.SelectSingleNode(string.Format("//Configuration/Job[@JobId='{0}']", ID));
                if (jobNode == null)
                    throw new JobNotFoundException(ID);

                status = (StatusSummaryEnum)Convert.ToInt16(jobNode.Attributes["StatusSummary"].Value);
            }
            catch (COMException ex)
            {
                Support.HandleComException(ex);
            }
            catch (AlvonoException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AlvonoException(Strings.GetStatusSummaryError, ex);
            }
            // `status` keeps its starting value `None` when a COM error is handled and
            // `HandleComException` returns without throwing.
            return status;
        }

        /// <summary>
        /// Loads this job's stored settings script and copies its values into `RunAs`,
        /// `EmailNotificationSettings` and the subclass-specific fields.
        /// </summary>
        public void LoadSettings()
        {
            AlvonoException.PreconditionNotEmpty(ID, Strings.JobIDEmptyError);
            AlvonoException.PreconditionNotNull(Machine, Strings.MachineNullError);
            AlvonoException.PreconditionNotNull(Machine.HyperVisor, Strings.HyperVisorNullError);
            AlvonoException.PreconditionNotNull(Machine.HyperVisor.Configuration, Strings.ConfigurationNullError);
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);

            // The `Settings_*` properties read below hold the values loaded here for this job's ID
            // under the ALVONO settings type.
            Settings.Settings_LoadScript(ID, SettingsType.ST_ALVONO);

            // Only the value 0 selects an explicit domain, user and password; any other value
            // means running as the logged-in user.
            if (Settings.Settings_RunAsLoggedIn == 0)
                RunAs = new CredentialsAsSpecifiedUser { Domain = Settings.Settings_RunAsDomain,
                    User = Settings.Settings_RunAsUser, Password = Settings.Settings_RunAsPassword };
            else
                RunAs = new CredentialsAsLoggedIn();

            // Each of these flags is true only when the stored value is exactly 1, so a stored 2
            // loads as false and `SaveEmailNotificationSettings` later writes it back as 0.
            EmailNotificationSettings.SendEmailNotifications = (Settings.Settings_EmailLog == 1);
            EmailNotificationSettings.AttachLog = (Settings.Settings_EmailLogAttachment == 1);
            EmailNotificationSettings.UseAutomaticEmailNotificationService = (Settings.Settings_UseDefaultSmtp == 1);
            EmailNotificationSettings.SmtpServerAddress = Settings.Settings_SMTP_host;
            EmailNotificationSettings.SmtpServerPort = Settings.Settings_iPort;
            EmailNotificationSettings.SmtpServerUseSsl = (Settings.Settings_iUseSSL == 1);
            EmailNotificationSettings.SmtpServerRequiresAuthentication = (Settings.Settings_iAuth == 1);
            EmailNotificationSettings.SendEmailNotificationCondition = Settings.Settings_LogNotifyOpt;
            EmailNotificationSettings.SmtpServerUsername = Settings.Settings_username;
            // The stored plain password is turned into a secure string here;
            // `SaveEmailNotificationSettings` turns it back with `ToUnsecureString`.
            EmailNotificationSettings.SmtpServerPassword = Settings.Settings_passwd.ToSecureString();
            EmailNotificationSettings.Retries = Settings.Settings_iRetry;
            EmailNotificationSettings.TimeoutIntervalSeconds = Settings.Settings_iTimeInt;
            EmailNotificationSettings.SenderName = Settings.Settings_send_name;
            EmailNotificationSettings.SenderEmailAddress = Settings.Settings_send_from;
            EmailNotificationSettings.Subject = Settings.Settings_send_subject;
            EmailNotificationSettings.SendTo = Settings.Settings_send_to;
            EmailNotificationSettings.SendCc = Settings.Settings_send_cc;

            // `VMwareReplication` is checked inside the `Replication` branch, so the VMware fields
            // are set after the common replication field.
            var replication = this as Replication;
            if (replication != null)
            {
                replication.SnapshotsKept = Settings.Settings_TargetSnapKeep;
                var replicationVmWare = this as VMwareReplication;
                if (replicationVmWare != null)
                {
                    replicationVmWare.TargetDataCenter = Settings.Settings_TargetDataCenter;
                    replicationVmWare.TargetDatastore = Settings.Settings_TargetDataStore;
                    replicationVmWare.TargetFolder = Settings.Settings_TargetParent;
                    replicationVmWare.TargetName = Settings.Settings_TargetVMName;

                    // For VMware replication the stored snapshot count is reduced by one after the
                    // replication branch has set it. A stored value of 3, for example, gives
                    // `SnapshotsKept` 2.
                    replicationVmWare.SnapshotsKept = replicationVmWare.SnapshotsKept - 1;
                }
            }

            else
            {
                // Every job that is not a `Replication` is handled as an `SFRB` from here on.
                var sfrb = this as SFRB;
                sfrb.Destination = Settings.Settings_DeviceUnit;

                //map repo backup type values to sfrb enum
                switch (Settings.Settings_BackupType)
                {
                    // Maps each backup type one-to-one onto `SFRB.BackupModeEnum`. An unknown
                    // value throws `AssertionException` after `RunAs` and the email settings have
                    // already been overwritten.
                    case BackupType.BCKTYPE_FULL:
                        sfrb.BackupMode = SFRB.BackupModeEnum.Full;
                        break;
                    case BackupType.BCKTYPE_INCREMENTAL:
                        sfrb.BackupMode = SFRB.BackupModeEnum.Incremental;
                        break;
                    case BackupType.BCKTYPE_DIFFERENTIAL:
                        sfrb.BackupMode = SFRB.BackupModeEnum.Differential;
                        break;
                    default:
                        throw new AssertionException(Strings.UnexpectedValue);
                }

                //map repo backup retention values to sfrb enum
                switch (Settings.Settings_VMRetentionType)
                {
                    // The retention count goes only into the field that matches the retention type
                    // and the other field is zeroed. For example, `VMR_DAYS` with count 7 gives
                    // `DaysKept` 7 and `GenerationsKept` 0; `VMR_NONE` zeroes both.
                    case VMRetentionType.VMR_NONE:
                        sfrb.RetentionType = SFRB.RetentionTypeEnum.None;
                        sfrb.DaysKept = 0;
                        sfrb.GenerationsKept = 0;
                        break;

                    case VMRetentionType.VMR_DAYS:
                        sfrb.RetentionType = SFRB.RetentionTypeEnum.Days;
                        sfrb.DaysKept = Settings.Settings_VMRetentionCount;
                        sfrb.GenerationsKept = 0;
                        break;

                    case VMRetentionType.VMR_COUNT:
                        sfrb.RetentionType = SFRB.RetentionTypeEnum.Generations;
                        sfrb.DaysKept = 0;
                        sfrb.GenerationsKept = Settings.Settings_VMRetentionCount;
                        break;

                    default:
                        throw new AssertionException(Strings.UnexpectedValue);
                }

                // The device login is always stored as an explicit user, whatever `RunAs` mode the
                // job itself uses.
                sfrb.DeviceCredentials = new CredentialsAsSpecifiedUser { Domain = Settings.Settings_DeviceDomain,
                    User = Settings.Settings_DeviceUsername, Password = Settings.Settings_DevicePassword };
            }
        }

        /// <summary>
        /// Builds a `Schedule` from the engine's schedule for this job, or returns null when the
        /// engine reports schedule ID 0. It also needs a non-empty `Name`, which `Refresh` can
        /// supply.
        /// </summary>
        public Schedule GetSchedule()
        {
            AlvonoException.PreconditionNotEmpty(ID, Strings.JobIDEmptyError);
            AlvonoException.PreconditionNotNull(Machine, Strings.MachineNullError);
            AlvonoException.PreconditionNotNull(Machine.HyperVisor, Strings.HyperVisorNullError);
            AlvonoException.PreconditionNotNull(Machine.HyperVisor.Configuration, Strings.ConfigurationNullError);
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);
            AlvonoException.PreconditionNotEmpty(Name, Strings.JobNameEmptyError);

            var schedule = new Schedule();

            try
            {
                schedule.Job = this;

                int pSchedID;
                int pErrCode;
                string pErrMsg;
                // Looks up the schedule ID attached to this job ID under the ALVONO settings type.
                Engine.ext_LookupScheduleId(ID, SettingsType.ST_ALVONO, out pSchedID, out pErrCode, out pErrMsg);
                if (pErrCode == 0)
                    throw new AlvonoException(pErrCode, pErrMsg);

                // ID 0 means the job has no schedule, and `schedule` is set to null so the method
                // returns null.
                if (pSchedID != 0)
                {
                    NS_SCHEDULE ns_Schedule;
                    Engine.Sch_Get(pSchedID, out ns_Schedule);
                    schedule.Job = this;
                    schedule.ID = pSchedID;
                    // These are direct casts and copies, so `Schedule.RepeatTypeEnum` has to use
                    // the same numbers as the engine's `schMode`.
                    schedule.RepeatType = (Schedule.RepeatTypeEnum)ns_Schedule.schMode;
                    schedule.IntervalMonthDays = ns_Schedule.dayNumber;
                    schedule.DayOfWeekMask = ns_Schedule.dayOfWeekMask;
                    schedule.IntervalDays = ns_Schedule.intervalDays;
                    schedule.IntervalHours = ns_Schedule.intervalHours;
                    schedule.IntervalMinutes = ns_Schedule.intervalMinutes;
                    schedule.IntervalMonths = ns_Schedule.intervalMonths;
                    schedule.IntervalSeconds = ns_Schedule.intervalSeconds;
                    schedule.IntervalWeeks = ns_Schedule.intervalWeeks;
                    // A start time of 0 is replaced by the current local time; any other value
                    // goes through `LongToDateTime`.
                    schedule.StartDateTime = (ns_Schedule.startTime == 0L)
                            ? DateTime.Now
                            : BackupClientService.LongToDateTime(ns_Schedule.startTime);
                }
                else
                    schedule = null;
            }
            catch (COMException ex)
            {
                Support.HandleComException(ex);
                // If `HandleComException` returns instead of throwing, callers see null, the same
                // result as "no schedule".
                return null;
            }
            catch (AlvonoException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AlvonoException(Strings.GetScheduleError, ex);
            }

            return schedule;
        }

        /// <summary>
        /// Creates a new engine schedule from `schedule` and writes the ID the engine assigns back
        /// into `schedule.ID`.
        /// </summary>
        public void AddSchedule(Schedule schedule)
        {
            AlvonoException.PreconditionNotNull(schedule, Strings.ScheduleNullError);
            AlvonoException.PreconditionNotNull(Machine, Strings.MachineNullError);
            AlvonoException.PreconditionNotNull(Machine.HyperVisor, Strings.HyperVisorNullError);
            AlvonoException.PreconditionNotNull(Machine.HyperVisor.Configuration, Strings.ConfigurationNullError);
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);

            try
            {
                // Calls `GetSchedule` first, so `ID` and `Name` must also be set; at most one
                // schedule per job is added here.
                if (GetSchedule() != null)
                    throw new ScheduleAlreadyExistsException(string.Format(Strings.ScheduleAlreadyExistsError, ID));

                // `Sch_Add` takes the struct by reference and reports the new ID through
                // `schedID`.
                var ns_schedule = schedule.ToStruct();
                int schedID;
                Engine.Sch_Add(ref ns_schedule, out schedID);
                // After this line `schedule.ID` is non-zero if the engine assigned an ID, which is
                // what `RemoveSchedule` requires later.
                schedule.ID = schedID;
            }
            catch (COMException ex)
            {
                Support.HandleComException(ex);
            }
            catch (ScheduleAlreadyExistsException)
            {
                // Only ScheduleAlreadyExistsException is rethrown as is. Any other exception,
                // including an AlvonoException raised by GetSchedule, is wrapped in a new
                // AlvonoException with the add-schedule message.
                throw;
            }
            catch (Exception ex)
            {
                throw new AlvonoException(Strings.AddScheduleError, ex);
            }
        }

        /// <summary>
        /// Sends the whole schedule struct to the engine's modify call; which schedule changes is
        /// decided by what `ToStruct` puts in the struct.
        /// </summary>
        public void UpdateSchedule(Schedule schedule)
        {
            AlvonoException.PreconditionNotNull(schedule, Strings.ScheduleNullError);
            AlvonoException.PreconditionNotNull(Machine, Strings.MachineNullError);
            AlvonoException.PreconditionNotNull(Machine.HyperVisor, Strings.HyperVisorNullError);
            AlvonoException.PreconditionNotNull(Machine.HyperVisor.Configuration, Strings.ConfigurationNullError);
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);

            try
            {
                // Any failure other than a COM error, including an `AlvonoException`, is wrapped
                // with the update-schedule message.
                var nsSchedule = schedule.ToStruct();
                Engine.Sch_Modify(ref nsSchedule);
            }
            catch (COMException ex)
            {
                Support.HandleComException(ex);
            }
            catch (Exception ex)
            {
                throw new AlvonoException(Strings.UpdateScheduleError, ex);
            }
        }

        /// <summary>
        /// Deletes the engine schedule whose ID is stored in `schedule`; a schedule that was never
        /// added (ID 0) is rejected before any engine call.
        /// </summary>
        public void RemoveSchedule(Schedule schedule)
        {
            AlvonoException.PreconditionNotNull(schedule, Strings.ScheduleNullError);
            AlvonoException.PreconditionTrue(schedule.ID != 0, Strings.ScheduleIDError);
            AlvonoException.PreconditionNotNull(Machine, Strings.MachineNullError);
            AlvonoException.PreconditionNotNull(Machine.HyperVisor, Strings.HyperVisorNullError);
            AlvonoException.PreconditionNotNull(Machine.HyperVisor.Configuration, Strings.ConfigurationNullError);
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);

            try
            {
                // Only `schedule.ID` is used; the other schedule fields and the job's own `ID` are
                // not sent.
                Engine.Sch_Delete(schedule.ID);
            }
            catch (COMException ex)
            {
                Support.HandleComException(ex);
            }
            catch (Exception ex)
            {
                throw new AlvonoException(Strings.RemoveScheduleError, ex);
            }
        }

        /// <summary>
        /// Returns one `HistoryItem` per log the engine keeps for this job, parsed from a separate
        /// XML string for each log.
        /// </summary>
        public List<HistoryItem> GetHistory()
        {
            AlvonoException.PreconditionNotNull(Machine, Strings.MachineNullError);
            AlvonoException.PreconditionNotNull(Machine.HyperVisor, Strings.HyperVisorNullError);
            AlvonoException.PreconditionNotNull(Machine.HyperVisor.Configuration, Strings.EngineNullError);
            AlvonoException.PreconditionNotEmpty(ID, Strings.MachineIDEmptyError);

            var list = new List<HistoryItem>();
            try
            {
                var xmlDoc = new XmlDocument();

                object objLogsBuffer;
                // The engine returns the logs as an untyped object; the loop below treats it as an
                // enumerable of values whose `ToString` gives the XML.
                Engine.alvono_GetJobHistory(ID, out objLogsBuffer);

                // `ToArray` collects every string before parsing starts, so the engine buffer is
                // enumerated only once.
                foreach (string strLogBuffer in ((IEnumerable)objLogsBuffer).Cast<object>().Select(x => x.ToString()).ToArray())
                {
                    // A single `XmlDocument` is reused; each `LoadXml` replaces the previous log's
                    // content before its `JobHistory` node is read.
                    xmlDoc.LoadXml(strLogBuffer);

                    var jobNode = xmlDoc.SelectSingleNode("//Configuration/JobHistory");
                    var attributes = jobNode.Attributes;

                    var jobType = JobTypeEnum.Unspecified;
                    // The attribute is parsed as a long and narrowed to int before the cast to
                    // `JobType`; codes outside the three cases below leave the type as
                    // `Unspecified`.
                    var mappedJobType = (JobType)(int)long.Parse(attributes["JobType"].Value);
                    switch (mappedJobType)
                    {
                        case  JobType.JOB_VMBACKUP_SFRB:
                            jobType = JobTypeEnum.BackupSFRB;
                            break;
                        case  JobType.JOB_VMREPLICATION:
                            jobType = JobTypeEnum.Replication;
                            break;
                        case JobType.JOB_VMRESTORE_SFRB:
                            jobType = JobTypeEnum.RestoreSFRB;
                            break;
                    }

                    // Time attributes that are missing, not numeric or 0 and below become
                    // `default(DateTime)`. Counts that fail to parse become 0, and `IsRestorable`
                    // is true only for "true" in any letter case, so "TRUE" gives true and "1"
                    // gives false. A missing `LogId`, `DataId`, `Status` or restore attribute
                    // throws, which the general catch wraps as a `GetHistoryError`
                    // `AlvonoException`.
                    list.Add(new HistoryItem(Engine)
                    {
                        Job = this,
                        ID = attributes["LogId"].Value,
                        DataId = attributes["DataId"].Value,
                        Status = (StatusSummaryEnum)int.Parse(attributes["Status"].Value), //status codes mirror the StatusSummaryEnum
                        Type = jobType,
                        IsRestorable = (String.Compare(attributes["IsRestoreable"].Value, "true", StringComparison.OrdinalIgnoreCase) == 0),
                        StartTime = (attributes["StartTime"] == null || !long.TryParse(attributes["StartTime"].Value, out var lValue) || 0L >= lValue)
                                    ? default(DateTime)
                                    : BackupClientService.LongToDateTime(lValue),
                        EndTime = (attributes["EndTime"] == null || !long.TryParse(attributes["EndTime"].Value, out lValue) || 0L >= lValue)
                                    ? default(DateTime)
                                    : BackupClientService.LongToDateTime(lValue),
                        EndTimeEx = (attributes["EndTimeEx"] == null || !long.TryParse(attributes["EndTimeEx"].Value, out lValue) || 0L >= lValue)
                                    ? default(DateTime)
                                    : BackupClientService.LongToDateTime(lValue),
                        InformationCount = int.TryParse(attributes["NumInfo"].Value, out var numInfo) ? numInfo : 0,
                        WarningCount = int.TryParse(attributes["NumWarnings"].Value, out numInfo) ? numInfo : 0,
                        ErrorCount = int.TryParse(attributes["NumErrors"].Value, out numInfo) ? numInfo : 0,
                        RestoreBackupId =  attributes["Rst_bkpid"].Value,
                        RestoreMachineName = attributes["Rst_vmname"].Value,
                        RestoreDestinationPath = attributes["Rst_dstpath"].Value
                    });
                }
            }
            catch (COMException ex)
            {
                Support.HandleComException(ex);
                // A handled COM error returns null rather than a partly filled list, so callers
                // must handle a null result as well as an empty one.
                return null;
            }
            catch (AlvonoException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AlvonoException(Strings.GetHistoryError, ex);
            }

            return list;
        }

        /// <summary>
        /// A null argument clears every history log of the job; a list clears only the logs in it,
        /// and an empty list clears nothing.
        /// </summary>
        public void CleanHistory(List<HistoryItem> histories = null)
        {
            AlvonoException.PreconditionNotEmpty(ID, Strings.JobIDEmptyError);
            AlvonoException.PreconditionNotNull(Machine, Strings.MachineNullError);
            AlvonoException.PreconditionNotNull(Machine.HyperVisor, Strings.HyperVisorNullError);
            AlvonoException.PreconditionNotNull(Machine.HyperVisor.Configuration, Strings.ConfigurationNullError);
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);

            try
            {
                // The empty string passed as the log ID is what selects all logs for this job.
                if (histories == null)
                {
                    Engine.alvono_CleanJobHistory(ID, String.Empty); //clears all history logs
                }
                else
                {
                    // The restorable check runs over the whole list before any delete, so a single
                    // restorable item stops all deletions in that call.
                    if (histories.FirstOrDefault(item => item.IsRestorable) != null)
                        throw new CantDeleteRestorableHistoryException();

                    // Each log is removed with its own engine call; if one call fails, the logs
                    // before it stay deleted.
                    foreach (var history in histories)
                    {
                        Engine.alvono_CleanJobHistory(ID, history.ID); //clear specified history log
                    }
                }
            }
            catch (COMException ex)
            {
                Support.HandleComException(ex);
            }
            catch (AlvonoException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AlvonoException(Strings.JobStartError, ex);
            }
        }

        /// <summary>
        /// Asks the engine to start this job now under the ALVONO settings type; only the job ID is
        /// sent.
        /// </summary>
        public void Start()
        {
            AlvonoException.PreconditionNotEmpty(ID, Strings.JobIDEmptyError);
            AlvonoException.PreconditionNotNull(Machine, Strings.MachineNullError);
            AlvonoException.PreconditionNotNull(Machine.HyperVisor, Strings.HyperVisorNullError);
            AlvonoException.PreconditionNotNull(Machine.HyperVisor.Configuration, Strings.ConfigurationNullError);
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);

            try
            {
                int pErrCode;
                string pErrMsg;
                // The engine reports its result through `pErrCode` and `pErrMsg`, which the next
                // line checks before returning.
                Engine.ext_StartJob(ID, SettingsType.ST_ALVONO, out pErrCode, out pErrMsg);
                if (pErrCode == 0)
                    throw new AlvonoException(pErrCode, pErrMsg);
            }
            catch (COMException ex)
            {
                Support.HandleComException(ex);
            }
            catch (AlvonoException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AlvonoException(Strings.JobStartError, ex);
            }
        }

        /// <summary>
        /// Copies the caller's email settings field by field into this job's existing
        /// `EmailNotificationSettings`; nothing is written to the settings store until
        /// `SaveEmailNotificationSettings` is called.
        /// </summary>
        public void UpdateEmailNotificationSettings(EmailNotificationSettings emailNotificationSettings)
        {
            // The flag is kept in a local so the sender name and address lines below can choose
            // null from it.
            bool useAutomaticEmailNotificationService = emailNotificationSettings.UseAutomaticEmailNotificationService;
            EmailNotificationSettings.UseAutomaticEmailNotificationService = emailNotificationSettings.UseAutomaticEmailNotificationService;
            EmailNotificationSettings.SendEmailNotifications = emailNotificationSettings.SendEmailNotifications;
            EmailNotificationSettings.SendEmailNotificationCondition = emailNotificationSettings.SendEmailNotificationCondition;
            EmailNotificationSettings.SmtpServerAddress = emailNotificationSettings.SmtpServerAddress;
            EmailNotificationSettings.SmtpServerPort = emailNotificationSettings.SmtpServerPort;
            EmailNotificationSettings.SmtpServerUseSsl = emailNotificationSettings.SmtpServerUseSsl;
            EmailNotificationSettings.SmtpServerRequiresAuthentication = emailNotificationSettings.SmtpServerRequiresAuthentication;
            EmailNotificationSettings.SmtpServerUsername = emailNotificationSettings.SmtpServerUsername;
            EmailNotificationSettings.SmtpServerPassword = emailNotificationSettings.SmtpServerPassword;
            //nullify these if using the automatic email notification service
            EmailNotificationSettings.SenderName = useAutomaticEmailNotificationService ? null : emailNotificationSettings.SenderName;
            // With the automatic service both sender fields end up null; `SendTo`, `SendCc` and
            // `Subject` are copied either way.
            EmailNotificationSettings.SenderEmailAddress = useAutomaticEmailNotificationService ? null : emailNotificationSettings.SenderEmailAddress;
            EmailNotificationSettings.SendTo = emailNotificationSettings.SendTo;
            EmailNotificationSettings.SendCc = emailNotificationSettings.SendCc;
            EmailNotificationSettings.Subject = emailNotificationSettings.Subject;
            EmailNotificationSettings.Retries = emailNotificationSettings.Retries;
            EmailNotificationSettings.TimeoutIntervalSeconds = emailNotificationSettings.TimeoutIntervalSeconds;
            EmailNotificationSettings.AttachLog = emailNotificationSettings.AttachLog;
        }

        /// <summary>
        /// Writes this job's email settings into the given `ISettings`, reversing the mapping in
        /// `LoadSettings`, with each boolean stored as 1 or 0.
        /// </summary>
        internal void SaveEmailNotificationSettings(ISettings settings)
        {
            settings.Settings_EmailLog = (EmailNotificationSettings.SendEmailNotifications) ? 1 : 0;
            settings.Settings_EmailLogAttachment = (EmailNotificationSettings.AttachLog) ? 1 : 0;
            settings.Settings_UseDefaultSmtp = (EmailNotificationSettings.UseAutomaticEmailNotificationService) ? 1 : 0;
            settings.Settings_SMTP_host = EmailNotificationSettings.SmtpServerAddress;
            settings.Settings_iPort = EmailNotificationSettings.SmtpServerPort;
            settings.Settings_iUseSSL = (EmailNotificationSettings.SmtpServerUseSsl) ? 1 : 0;
            settings.Settings_iAuth = (EmailNotificationSettings.SmtpServerRequiresAuthentication) ? 1 : 0;
            settings.Settings_LogNotifyOpt = EmailNotificationSettings.SendEmailNotificationCondition;
            settings.Settings_username = EmailNotificationSettings.SmtpServerUsername;
            // The secure password is turned back into a plain string because the settings store
            // keeps it in that form.
            settings.Settings_passwd = EmailNotificationSettings.SmtpServerPassword.ToUnsecureString();
            settings.Settings_iRetry = EmailNotificationSettings.Retries;
            settings.Settings_iTimeInt = EmailNotificationSettings.TimeoutIntervalSeconds;
            settings.Settings_send_name = EmailNotificationSettings.SenderName;
            settings.Settings_send_from = EmailNotificationSettings.SenderEmailAddress;
            settings.Settings_send_subject = EmailNotificationSettings.Subject;
            settings.Settings_send_to = EmailNotificationSettings.SendTo;
            settings.Settings_send_cc = EmailNotificationSettings.SendCc;
        }
    }
}
