/*
 * Represents one virtual machine to the backup engine. Status queries and power commands go
 * through the COM engine control, and jobs are listed from the configuration. Replication and
 * single-file-restorable (SFRB) backup jobs are created or updated by filling an ISettings object,
 * selecting this machine by FullName and saving the settings as a script under a job id. AddJob
 * and UpdateJob pick the replication or SFRB path by runtime type. Each kind has one private
 * routine shared by add and update and told apart by an isNew flag. Most engine calls check their
 * inputs first and treat an engine result of zero as failure. They pass COM exceptions to
 * Support.HandleComException, rethrow AlvonoException unchanged and wrap any other exception in an
 * AlvonoException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ALVONO.Exceptions;
using BackupClientEngineControlLib;

namespace ALVONO
{
    /// <summary>
    /// Derived classes build it through the protected constructor. The engine, configuration and
    /// factory passed there are the only collaborators, and PropertyChanged is raised through
    /// NotifyPropertyChanged.
    /// </summary>
    public abstract class Machine : VirtualObject, INotifyPropertyChanged, IMachine
    {
        /// <summary>
        /// Source of the job list in GetJobs, which looks jobs up by this machine's ID.
        /// </summary>
        private readonly IConfiguration configuration;
        /// <summary>
        /// Supplies the empty native machine record that each add or update fills in before the
        /// engine's script call.
        /// </summary>
        private readonly INsMachineFactory machineFactory;

        public event PropertyChangedEventHandler PropertyChanged;

        public enum StatusEnum { PoweredOn, PoweredOff, Suspended, Unknown }

        /// <summary>
        /// Key for configuration.GetJobs and for every engine call here. The preconditions throw
        /// when it is empty.
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// The COM control that every engine call in this class goes through. It is set only by the
        /// constructor.
        /// </summary>
        internal IControl Engine { get; private set; }

        protected Machine(IControl engine, IConfiguration configuration, INsMachineFactory machineFactory)
        {
            Engine = engine;
            this.configuration = configuration;
            this.machineFactory = machineFactory;
        }

        /// <summary>
        /// Loads the jobs for this machine's ID and points each job's Machine at this instance.
        /// Later job operations that read job.Machine, such as AddJob's preconditions and
        /// Schedule.ToStruct, then find this machine.
        /// </summary>
        public List<IJob> GetJobs()
        {
            var jobs = configuration.GetJobs(ID);
            foreach (var item in jobs)
            {
                item.Machine = this;
            }
            return jobs;
        }

        /// <summary>
        /// Asks the engine for the machine's state and maps the engine's status value to
        /// StatusEnum. Unlike the power commands, it also requires a non-empty Name, which the
        /// wrapped error message uses.
        /// </summary>
        public Machine.StatusEnum GetStatus()
        {
            // Starting value. It is also what gets returned if the COM handler below returns
            // without throwing.
            var state = StatusEnum.PoweredOff;
            AlvonoException.PreconditionNotEmpty(ID, Strings.MachineIDEmptyError);
            AlvonoException.PreconditionNotEmpty(Name, Strings.MachineNameEmptyError);
            AlvonoException.PreconditionNotNull(HyperVisor, Strings.HyperVisorNullError);
            AlvonoException.PreconditionNotNull(HyperVisor.Configuration, Strings.ConfigurationNullError);
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);
            try
            {
                // Passed by ref: it goes in as a request marker and comes back holding the
                // machine's state.
                VMStatus vm = VMStatus.REQUEST_MACHINE;
                int result;
                string msg;
                Engine.alvono_GetMachineStatus(ID, ref vm, out result, out msg);
                // The engine reports failure as a zero result. Its code and message are carried in
                // the exception.
                if (result == 0)
                {
                    throw new AlvonoException(result, msg);
                }
                // Only the three engine states are mapped; Unknown is never produced here. Any
                // other value, including an unchanged request marker, throws AssertionException.
                switch (vm)
                {
                    case VMStatus.MACHINE_POWEREDOFF:
                        state = StatusEnum.PoweredOff;
                        break;
                    case VMStatus.MACHINE_POWEREDON:
                        state = StatusEnum.PoweredOn;
                        break;
                    case VMStatus.MACHINE_SUSPENDED:
                        state = StatusEnum.Suspended;
                        break;
                    default:
                        throw new AssertionException(Strings.UnexpectedValue);
                }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // If this handler returns rather than throws, execution continues after the try
                // and the method returns normally.
                Support.HandleComException(ex);
            }
            catch (AlvonoException)
            {
                // Rethrown as is, so engine failures keep their code and message instead of being
                // wrapped by the general catch below.
                throw;
            }
            catch (Exception ex)
            {
                // Other failures are wrapped with the machine's Name formatted into the message.
                throw new AlvonoException(string.Format(Strings.MachineGetStateError, Name), ex);
            }
            return state;
        }

        /// <summary>
        /// Sends the power-off command. It uses the same checks, zero-result rule and exception
        /// handling as the other commands, and it does not require Name.
        /// </summary>
        public void PowerOff()
        {
            AlvonoException.PreconditionNotEmpty(ID, Strings.MachineIDEmptyError);
            AlvonoException.PreconditionNotNull(HyperVisor, Strings.HyperVisorNullError);
            AlvonoException.PreconditionNotNull(HyperVisor.Configuration, Strings.ConfigurationNullError);
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);
            try
            {
                int result;
                string msg;
                Engine.alvono_RunMachineCommand(ID, VMCommand.MACHINE_POWEROFF, out result, out msg);
                if (result == 0)
                {
                    throw new AlvonoException(result, msg);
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
                throw new AlvonoException(Strings.PowerOffError, ex);
            }
        }

        /// <summary>
        /// Sends the suspend command. It follows the same pattern as PowerOff, with its own
        /// wrapping message.
        /// </summary>
        public void Suspend()
        {
            AlvonoException.PreconditionNotEmpty(ID, Strings.MachineIDEmptyError);
            AlvonoException.PreconditionNotNull(HyperVisor, Strings.HyperVisorNullError);
            AlvonoException.PreconditionNotNull(HyperVisor.Configuration, Strings.ConfigurationNullError);
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);
            try
            {
                int result;
                string msg;
                Engine.alvono_RunMachineCommand(ID, VMCommand.MACHINE_SUSPEND, out result, out msg);
                if (result == 0)
                {
                    throw new AlvonoException(result, msg);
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
                throw new AlvonoException(Strings.SuspendError, ex);
            }
        }

        /// <summary>
        /// Sends the resume command. It follows the same pattern as PowerOff.
        /// </summary>
        public void Resume()
        {
            AlvonoException.PreconditionNotEmpty(ID, Strings.MachineIDEmptyError);
            AlvonoException.PreconditionNotNull(HyperVisor, Strings.HyperVisorNullError);
            AlvonoException.PreconditionNotNull(HyperVisor.Configuration, Strings.ConfigurationNullError);
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);
            try
            {
                int result;
                string msg;
                Engine.alvono_RunMachineCommand(ID, VMCommand.MACHINE_RESUME, out result, out msg);
                if (result == 0)
                {
                    throw new AlvonoException(result, msg);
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
                throw new AlvonoException(Strings.ResumeError, ex);
            }
        }

        /// <summary>
        /// Sends the power-on command. It follows the same pattern as PowerOff.
        /// </summary>
        public void PowerOn()
        {
            AlvonoException.PreconditionNotEmpty(ID, Strings.MachineIDEmptyError);
            AlvonoException.PreconditionNotNull(HyperVisor, Strings.HyperVisorNullError);
            AlvonoException.PreconditionNotNull(HyperVisor.Configuration, Strings.ConfigurationNullError);
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);
            try
            {
                int result;
                string msg;
                Engine.alvono_RunMachineCommand(ID, VMCommand.MACHINE_POWERON, out result, out msg);
                if (result == 0)
                {
                    throw new AlvonoException(result, msg);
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
                throw new AlvonoException(Strings.PowerOnError, ex);
            }
        }

        /// <summary>
        /// Returns the engine's path for this machine. Unlike the other engine calls, it reads no
        /// result code, and it has no separate AlvonoException catch.
        /// </summary>
        public string GetPath(bool withName)
        {
            string path = string.Empty;
            AlvonoException.PreconditionNotEmpty(ID, Strings.MachineIDEmptyError);
            AlvonoException.PreconditionNotNull(HyperVisor, Strings.HyperVisorNullError);
            AlvonoException.PreconditionNotNull(HyperVisor.Configuration, Strings.ConfigurationNullError);
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);
            try
            {
                // The bool becomes an int flag: true gives 1 and false gives 0. If the COM handler
                // returns, path keeps its empty-string start value.
                Engine.alvono_GetMachinePath(ID, out path, withName ? 1 : 0);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                Support.HandleComException(ex);
            }
            catch (Exception ex)
            {
                throw new AlvonoException(string.Format(Strings.MachineGetStateError, Name), ex);
            }
            return path;
        }

        /// <summary>
        /// Checks that the job has a machine with an ID and Name, then sends it to the add routine
        /// for its kind. The new job's ID is set by that routine.
        /// </summary>
        public void AddJob(IJob job, ISettings settings)
        {
            AlvonoException.PreconditionNotNull(job, Strings.JobNullError);
            AlvonoException.PreconditionNotNull(job.Machine, Strings.MachineNullError);
            AlvonoException.PreconditionNotEmpty(job.Machine.ID, Strings.MachineIDEmptyError);
            AlvonoException.PreconditionNotEmpty(job.Machine.Name, Strings.MachineNameEmptyError);
            // Replication is tested before SFRB. Any other job type throws, with the type name in
            // the message.
            if (job is Replication)
            {
                AddReplication(job as Replication, settings);
            }
            else if (job is SFRB)
            {
                AddSfrb(job as SFRB, settings);
            }
            else
            {
                throw new AlvonoException(string.Format(Strings.JobTypeError, job.GetType()));
            }
        }

        /// <summary>
        /// Same dispatch as AddJob but with isNew false, so the job's existing ID is reused. It
        /// also requires the machine's FullName to be non-empty, which the settings selection uses.
        /// </summary>
        public void UpdateJob(Job job, ISettings settings)
        {
            AlvonoException.PreconditionNotNull(job, Strings.JobNullError);
            AlvonoException.PreconditionNotNull(job.Machine, Strings.MachineNullError);
            AlvonoException.PreconditionNotEmpty(job.Machine.ID, Strings.MachineIDEmptyError);
            AlvonoException.PreconditionNotEmpty(job.Machine.Name, Strings.MachineNameEmptyError);
            AlvonoException.PreconditionNotEmpty(job.Machine.FullName, Strings.MachineFullNameEmptyError);
            if (job is Replication)
            {
                UpdateReplication(job as Replication, settings);
            }
            else if (job is SFRB)
            {
                UpdateSfrb(job as SFRB, settings);
            }
            else
            {
                throw new AlvonoException(string.Format(Strings.JobTypeError, job.GetType()));
            }
        }


        /// <summary>
        /// Deletes a job from the engine in three steps. It stops a running Hyper-V replication,
        /// removes the job's schedule, and then deletes the job by ID. A zero result from the
        /// delete throws.
        /// </summary>
        public void RemoveJob(IJob job)
        {
            AlvonoException.PreconditionNotNull(job, Strings.JobNullError);
            AlvonoException.PreconditionNotEmpty(job.ID, Strings.JobIDEmptyError);
            AlvonoException.PreconditionNotNull(HyperVisor, Strings.HyperVisorNullError);
            AlvonoException.PreconditionNotNull(HyperVisor.Configuration, Strings.ConfigurationNullError);
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);
            try
            {
                // Only Hyper-V replications are stopped first; other job kinds go straight to
                // schedule removal.
                var hvr = job as HyperVReplication;
                if (hvr != null)
                {
                    if (hvr.GetStatus() != HyperVReplication.StatusEnum.Stopped)
                    {
                        try
                        {
                            // Errors from Stop are swallowed, so a failed stop does not block the
                            // schedule removal or deletion that follow.
                            hvr.Stop();

                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                // The schedule is removed before the engine delete. A job without a schedule skips
                // this step.
                var schedule = job.GetSchedule();
                if (schedule != null)
                {
                    job.RemoveSchedule(schedule);
                }


                int result;
                string msg;
                Engine.alvono_DeleteJob(job.ID, out result, out msg);
                if (result == 0)
                {
                    throw new AlvonoException(result, msg);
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
                throw new AlvonoException(Strings.RemoveReplicationError, ex);
            }
        }

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached; with no subscribers nothing
        /// happens.
        /// </summary>
        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Fills the settings object, selects this machine, then saves the script under the job id;
        /// for a new job the id comes from alvono_InitScript, for an update the existing id is reused.
        /// </summary>
        private void AddOrUpdateReplication(Replication replication, ISettings settings, bool isNew)
        {
            // The checks cover the destination hypervisor, the run-as credentials and the engine.
            // The job's Machine is not checked here; AddJob and UpdateJob have already required
            // it.
            AlvonoException.PreconditionNotNull(replication.Destination, Strings.DestinationHyperVisorNullError);
            // Run-as must be either the logged-in user or a specified user with a non-empty User.
            // Anything else, including null, fails.
            AlvonoException.PreconditionTrue(replication.RunAs is CredentialsAsLoggedIn || (replication.RunAs is CredentialsAsSpecifiedUser && !string.IsNullOrEmpty((replication.RunAs as CredentialsAsSpecifiedUser).User)), Strings.RunAsUserError);
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);
            try
            {
                // Null here means the logged-in case: the run-as flag below becomes 1 and domain,
                // user and password become null. For a specified user the flag is 0 and the three
                // values are copied.
                var runas = replication.RunAs as CredentialsAsSpecifiedUser;

                // VMware replications store one more snapshot than SnapshotsKept; other kinds
                // store it unchanged. For example, SnapshotsKept 3 gives 4 for VMware and 3
                // otherwise.
                settings.Settings_TargetSnapKeep = replication is VMwareReplication ? replication.SnapshotsKept + 1 : replication.SnapshotsKept;
                settings.Settings_JobType = JobType.JOB_VMREPLICATION;
                settings.Settings_MachineId = replication.Machine.ID;
                settings.Settings_SessionName = replication.Name;
                settings.Settings_TargetHost = replication.Destination.Address;
                settings.Settings_TargetHostId = replication.Destination.ID;
                settings.Settings_RunAsLoggedIn = runas != null ? 0 : 1;
                settings.Settings_RunAsDomain = runas != null ? runas.Domain : null;
                settings.Settings_RunAsUser = runas != null ? runas.User : null;
                settings.Settings_RunAsPassword = runas != null ? runas.Password : null;

                // The job writes its own e-mail notification values into the same settings object
                // before the machine is selected.
                replication.SaveEmailNotificationSettings(settings);

                // Selects this machine by FullName. The VMware target fields are set after this
                // call.
                settings.Settings_Select(FullName);
                if (replication is VMwareReplication)
                {
                    // An empty or null TargetName falls back to the source machine's Name, and a
                    // null TargetFolder becomes an empty string.
                    settings.Settings_TargetVMName = string.IsNullOrEmpty((replication as VMwareReplication).TargetName) ? Name : (replication as VMwareReplication).TargetName;
                    settings.Settings_TargetParent = ((replication as VMwareReplication).TargetFolder == null) ? string.Empty : (replication as VMwareReplication).TargetFolder;
                    settings.Settings_TargetDataStore = (replication as VMwareReplication).TargetDatastore;
                    settings.Settings_TargetDataCenter = (replication as VMwareReplication).TargetDataCenter;
                }
                else if (!(replication is HyperVReplication))
                {
                    // Hyper-V replications need no target fields. Any other replication type
                    // throws here, after the settings object has already been partly filled.
                    throw new AlvonoException(string.Format(Strings.ReplicationTypeNotRecognizedError, replication.GetType()));
                }

                // Filled with the hypervisor type, the hypervisor ID as parent, and this machine's
                // ID and Name. It is then handed to alvono_InitScript.
                var nsmachine = machineFactory.CreateEmptyMachine();

                nsmachine.ALVONOType = Support.ALVONOTypeOf(HyperVisor);

                // The ids and name are copied into the buffers of the empty machine record that
                // alvono_InitScript receives.
                BackupClientService.PutString(HyperVisor.ID, nsmachine.parentid);
                BackupClientService.PutString(ID, nsmachine.id);
                BackupClientService.PutString(Name, nsmachine.name);

                string jobid;
                // A new job gets its ID from alvono_InitScript. A zero result throws before
                // anything is saved.
                if (isNew)
                {
                    int result;
                    string msg;
                    Engine.alvono_InitScript(ref nsmachine, out jobid, out result, out msg);
                    if (result == 0)
                    {
                        throw new AlvonoException(result, msg);
                    }
                }
                else
                {
                    // An update saves over the script of the job's current ID.
                    jobid = replication.ID;
                }

                // The settings are saved as an engine-qualified script named by the job ID.
                settings.Settings_SaveScript(jobid, SettingsType.ST_ALVONO);

                if (isNew)
                {
                    // The ID is assigned only after the save succeeds, so a new job whose save
                    // fails keeps its previous ID.
                    replication.ID = jobid;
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
                throw new AlvonoException(Strings.AddReplicationError, ex);
            }
        }

        private void AddOrUpdateSfrb(SFRB sfrb, ISettings settings, bool isNew)
        {
            // Requires device credentials for the backup location, a non-empty destination, the
            // same run-as rule as replications, and the engine.
            AlvonoException.PreconditionNotNull(sfrb.DeviceCredentials, Strings.CredentialsNullError);
            AlvonoException.PreconditionNotEmpty(sfrb.Destination, Strings.SFRBDestinationEmptyError);
            AlvonoException.PreconditionTrue(sfrb.RunAs is CredentialsAsLoggedIn || (sfrb.RunAs is CredentialsAsSpecifiedUser && !string.IsNullOrEmpty((sfrb.RunAs as CredentialsAsSpecifiedUser).User)), Strings.RunAsUserError);
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);
            try
            {
                BackupType btype;
                // The backup mode is mapped to the engine's backup type. The Single call that
                // follows then requires the mode to appear exactly once in AcceptedBackupModes. A
                // missing, duplicated or null list throws, and that error is wrapped by the
                // general catch.
                switch (sfrb.BackupMode)
                {
                    case SFRB.BackupModeEnum.Full:
                        btype = BackupType.BCKTYPE_FULL;
                        break;
                    case SFRB.BackupModeEnum.Differential:
                        btype = BackupType.BCKTYPE_DIFFERENTIAL;
                        break;
                    case SFRB.BackupModeEnum.Incremental:
                        btype = BackupType.BCKTYPE_INCREMENTAL;
                        break;
                    default:
                        throw new AssertionException(Strings.UnexpectedValue);
                }
                //Make sure that the mode chosen is supported.
                System.Linq.Enumerable.Single(sfrb.AcceptedBackupModes, item => item == sfrb.BackupMode);
                VMRetentionType vmrtype;
                int count;
                // Retention None sends a count of 0. Days sends DaysKept, and Generations sends
                // GenerationsKept as a count-based retention.
                switch (sfrb.RetentionType)
                {
                    case SFRB.RetentionTypeEnum.None:
                        vmrtype = VMRetentionType.VMR_NONE;
                        count = 0;
                        break;
                    case SFRB.RetentionTypeEnum.Days:
                        vmrtype = VMRetentionType.VMR_DAYS;
                        count = sfrb.DaysKept;
                        break;
                    case SFRB.RetentionTypeEnum.Generations:
                        vmrtype = VMRetentionType.VMR_COUNT;
                        count = sfrb.GenerationsKept;
                        break;
                    default:
                        throw new AssertionException(Strings.UnexpectedValue);
                }
                var runas = sfrb.RunAs as CredentialsAsSpecifiedUser;

                settings.Settings_JobType = JobType.JOB_VMBACKUP_SFRB;
                settings.Settings_MachineId = sfrb.Machine.ID;
                settings.Settings_SessionName = sfrb.Name;
                // The destination is converted by Support.ResolveToUNC before it is stored as the
                // device unit.
                settings.Settings_DeviceUnit = Support.ResolveToUNC(sfrb.Destination);
                settings.Settings_BackupType = btype;
                settings.Settings_VMRetentionType = vmrtype;
                settings.Settings_VMRetentionCount = count;
                settings.Settings_RunAsLoggedIn = runas != null ? 0 : 1;
                settings.Settings_RunAsDomain = runas != null ? runas.Domain : null;
                settings.Settings_RunAsUser = runas != null ? runas.User : null;
                settings.Settings_RunAsPassword = runas != null ? runas.Password : null;
                // The device credentials are copied separately from the run-as credentials. They
                // are not null because of the precondition above.
                settings.Settings_DeviceDomain = sfrb.DeviceCredentials.Domain;
                settings.Settings_DeviceUsername = sfrb.DeviceCredentials.User;
                settings.Settings_DevicePassword = sfrb.DeviceCredentials.Password;

                sfrb.SaveEmailNotificationSettings(settings);

                // Machine selection happens after all SFRB fields and the e-mail settings are
                // written.
                settings.Settings_Select(FullName);

                var nsmachine = machineFactory.CreateEmptyMachine();

                nsmachine.ALVONOType = Support.ALVONOTypeOf(HyperVisor);

                BackupClientService.PutString(HyperVisor.ID, nsmachine.parentid);
                BackupClientService.PutString(ID, nsmachine.id);
                BackupClientService.PutString(Name, nsmachine.name);

                string jobid;
                // As for replications, a new job takes its ID from alvono_InitScript, and a zero
                // result throws.
                if (isNew)
                {
                    int result;
                    string msg;
                    Engine.alvono_InitScript(ref nsmachine, out jobid, out result, out msg);
                    if (result == 0)
                    {
                        throw new AlvonoException(result, msg);
                    }
                }
                else
                {
                    // An update reuses the job's existing ID as the script name.
                    jobid = sfrb.ID;
                }
                settings.Settings_SaveScript(jobid, SettingsType.ST_ALVONO);

                if (isNew)
                {
                    // The new ID is stored only after Settings_SaveScript succeeds.
                    sfrb.ID = jobid;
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
                throw new AlvonoException(Strings.AddReplicationError, ex);
            }
        }

        private void AddReplication(Replication replication, ISettings settings)
        {
            AddOrUpdateReplication(replication, settings, true);
        }

        private void AddSfrb(SFRB sfrb, ISettings settings)
        {
            AddOrUpdateSfrb(sfrb, settings, true);
        }

        private void UpdateReplication(Replication replication, ISettings settings)
        {
            AddOrUpdateReplication(replication, settings, false);
        }

        private void UpdateSfrb(SFRB sfrb, ISettings settings)
        {
            AddOrUpdateSfrb(sfrb, settings, false);
        }
    }
}
