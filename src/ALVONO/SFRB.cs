/*
 * Abstract single-file-restorable backup job. It holds the destination folder, the retention
 * settings, the backup mode with its accepted modes, and the device credentials that Machine
 * writes into the engine settings. Restore reuses the job's own Settings object to describe a
 * restore from one backup data set. It saves that object as a temporary script and starts it
 * through the engine. It then asks the configuration which job is running, and a job still
 * carrying the temporary ID adopts the engine's job ID.
 */
using System;
using System.IO;
using ALVONO.Exceptions;
using BackupClientEngineControlLib;

namespace ALVONO
{
    public abstract class SFRB : Job, ISingleFileRestorableBackupJob
    {
        public enum RetentionTypeEnum { None, Generations, Days }

        /// <summary>
        /// Backup folder. Machine resolves it to a UNC path when saving the job, and Restore uses
        /// it as the source folder.
        /// </summary>
        public string Destination { get; set; }

        /// <summary>
        /// Picks which count Machine sends: none sends 0, Days sends DaysKept and Generations sends
        /// GenerationsKept.
        /// </summary>
        public RetentionTypeEnum RetentionType { get; set; }
        public int GenerationsKept { get; set; }
        public int MinimumGenerationsKept { get; protected set; }
        public int MaximumGenerationsKept { get; protected set; }
        public int DaysKept { get; set; }
        public int MinimumDaysKept { get; protected set; }
        public int MaximumDaysKept { get; protected set; }

        public enum BackupModeEnum { Full, Incremental, Differential }

        public BackupModeEnum BackupMode { get; set; }

        /// <summary>
        /// Machine requires BackupMode to appear exactly once in this array before saving.
        /// </summary>
        public BackupModeEnum[] AcceptedBackupModes { get; protected set; }

        /// <summary>
        /// Placeholder ID. Restore replaces it with the running job's ID when the started script
        /// matches.
        /// </summary>
        public const string TemporaryJobId = "TemporaryId";

        public CredentialsAsSpecifiedUser DeviceCredentials { get; set; }

        /// <summary>
        /// New jobs default to a full backup.
        /// </summary>
        protected SFRB(IControl engine, ISettings settings) : base(engine, settings)
        {
            BackupMode = BackupModeEnum.Full;
        }

        /// <summary>
        /// Matches the lower-cased text, so "FULL" gives Full. Unrecognised text throws
        /// ArgumentException, and a null value fails at ToLower.
        /// </summary>
        public static BackupModeEnum StringToMode(string value)
        {
            var str = value.ToLower();
            if (str == "incremental")
            {
                return SFRB.BackupModeEnum.Incremental;
            }
            else if (str == "differential")
            {
                return SFRB.BackupModeEnum.Differential;
            }
            else if (str == "full")
            {
                return SFRB.BackupModeEnum.Full;
            }
            else
            {
                throw new ArgumentException(string.Format(Strings.InvalidBackupModeString, value));
            }
        }

        /// <summary>
        /// Optional names, the datacenter and the target parent default to empty strings. The
        /// datastore or VHD folder is passed through unchanged, even when null.
        /// </summary>
        public string Restore(IHypervisor destination, string dataId, Credentials runAs, CredentialsAsSpecifiedUser deviceCredentials, string destinationVirtualMachineName = null, string sessionName = null, string dataStoreOrVhdFolder = null, string datacenter = null, string targetparent = null)
        {
            string script = null;
            AlvonoException.PreconditionNotNull(runAs, Strings.CredentialsNullError);
            AlvonoException.PreconditionNotNull(deviceCredentials, Strings.CredentialsNullError);
            AlvonoException.PreconditionNotEmpty(ID, Strings.JobIDEmptyError);
            AlvonoException.PreconditionNotNull(Machine, Strings.MachineNullError);
            AlvonoException.PreconditionNotNull(Machine.HyperVisor, Strings.HyperVisorNullError);
            AlvonoException.PreconditionNotNull(Machine.HyperVisor.Configuration, Strings.ConfigurationNullError);
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);
            AlvonoException.PreconditionNotNull(destination, Strings.HyperVisorNullError);
            AlvonoException.PreconditionNotEmpty(destination.ID, Strings.HyperVisorIDEmptyError);
            AlvonoException.PreconditionNotEmpty(dataId, Strings.DataIdEmptyError);
            AlvonoException.PreconditionNotEmpty(Destination, Strings.DestinationEmptyError);
            try
            {
                var runas = runAs as CredentialsAsSpecifiedUser;

                // These values overwrite the job's own Settings object, so its backup values are
                // replaced by restore values.
                Settings.Settings_JobType = JobType.JOB_VMRESTORE_SFRB;
                Settings.Settings_TargetHostId = destination.ID;
                Settings.Settings_VMSourceDataId = dataId;
                Settings.Settings_VMSourceFolder = Destination;
                Settings.Settings_TargetVMName = destinationVirtualMachineName ?? string.Empty;
                Settings.Settings_SessionName = sessionName ?? string.Empty;
                Settings.Settings_TargetDataStore = dataStoreOrVhdFolder;
                Settings.Settings_TargetDataCenter = datacenter ?? string.Empty;
                Settings.Settings_TargetParent = targetparent ?? string.Empty;
                Settings.Settings_VMSourceJobId = ID;


                // Same run-as rule as the backup: null after the cast means the logged-in user.
                Settings.Settings_RunAsLoggedIn = runas != null ? 0 : 1;
                Settings.Settings_RunAsDomain = runas != null ? runas.Domain : null;
                Settings.Settings_RunAsUser = runas != null ? runas.User : null;
                Settings.Settings_RunAsPassword = runas != null ? runas.Password : null;
                Settings.Settings_DeviceDomain = deviceCredentials.Domain;
                Settings.Settings_DeviceUsername = deviceCredentials.User;
                Settings.Settings_DevicePassword = deviceCredentials.Password;

                // The script is written to a fixed file name in the temporary folder, so each
                // restore overwrites the previous script.
                script = string.Format("{0}\\{1}", Path.GetTempPath(), "avdrestore.scp");

                Settings.Settings_SaveScript(script, SettingsType.ST_UNQUALIFIFED);
                int result;
                string msg;
                // Starts the saved script. A zero result throws, carrying the engine's code and
                // message.
                Engine.ext_StartJob(script, SettingsType.ST_UNQUALIFIFED, out result, out msg);
                if (result == 0)
                {
                    throw new AlvonoException(result, msg);
                }
                string runjobid, filename;
                Machine.HyperVisor.Configuration.GetRunningJob(out runjobid, out filename);
                // The engine's job ID is adopted only while this job holds the placeholder ID and
                // the running job's file is this script.
                if (ID == TemporaryJobId && filename == script)
                {
                    ID = runjobid;
                }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                Support.HandleComException(ex);
            }
            catch (AlvonoException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AlvonoException(Strings.RestoreError, ex);
            }
            return script;
        }

        /// <summary>
        /// Callers through the interface hold the device credentials as Credentials; they are
        /// passed on as the CredentialsAsSpecifiedUser Restore needs.
        /// </summary>
        string ISingleFileRestorableBackupJob.Restore(IHypervisor destination, string dataId, Credentials runAs, Credentials deviceCredentials, string destinationVirtualMachineName, string sessionName, string dataStoreOrVhdFolder, string datacenter, string targetparent)
        {
            // Device credentials that are not CredentialsAsSpecifiedUser become null here, so
            // Restore's precondition throws CredentialsNullError.
            return Restore(destination, dataId, runAs, deviceCredentials as CredentialsAsSpecifiedUser, destinationVirtualMachineName, sessionName, dataStoreOrVhdFolder, datacenter, targetparent);
        }
    }
}
