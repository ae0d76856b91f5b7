using System;
using System.Runtime.InteropServices;
using ALVONO.Exceptions;

namespace ALVONO
{
    /// <summary>
    /// Represents a HyperV replication.
    /// </summary>
    public class HyperVReplication : Replication, IHyperVReplication
    {
        /// <summary>
        /// Default value for the <see cref="Replication.MinimumSnapshotsKept"/> property.
        /// </summary>
        public const int DefaultMinimumSnapshotsKept = 1;

        /// <summary>
        /// Default value for the <see cref="Replication.MaximumSnapshotsKept"/> property.
        /// </summary>
        public const int DefaultMaximumSnapshotsKept = 15;

        /// <summary>
        /// Default value for the <see cref="Replication.SnapshotsKept"/> property.
        /// </summary>
        public const int DefaultSnapshotsKept = 7;

        /// <summary>
        /// Initializes a new instance of the <see cref="HyperVReplication"/> class.
        /// </summary>
        /// <param name="engine">The engine.</param>
        /// <param name="settings">The settings.</param>
        public HyperVReplication(BackupClientEngineControlLib.IControl engine, BackupClientEngineControlLib.ISettings settings) : base(engine, settings)
        {
            // set default values.
            MinimumSnapshotsKept = DefaultMinimumSnapshotsKept;
            // The defaults keep 1 ≤ 7 ≤ 15, so the kept count starts inside the range.
            MaximumSnapshotsKept = DefaultMaximumSnapshotsKept;
            SnapshotsKept = DefaultSnapshotsKept;
        }

        /// <summary>
        /// Status enumeration.
        /// </summary>
        public enum StatusEnum
        {
            /// <summary>
            /// Value corresponding to the replication being started.
            /// </summary>
            Started,

            /// <summary>
            /// Value corresponding to the replication being stopped.
            /// </summary>
            Stopped,

            /// <summary>
            /// Value corresponding to the replication being suspended.
            /// </summary>
            Suspended
        }

        /// <summary>
        /// Gets the status of the replication. 
        /// </summary>
        /// <returns>The status</returns>
        /// <exception cref="System.ArgumentException">thrown when there is an argument error</exception>
        /// <exception cref="AlvonoException">thrown if something went wrong</exception>
        public StatusEnum GetStatus()
        {
            // Stopped is only the starting value; every path either sets it from the engine's
            // status or throws.
            var status = StatusEnum.Stopped;

            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);
            AlvonoException.PreconditionNotNull(Machine, Strings.MachineNullError);
            AlvonoException.PreconditionNotEmpty(Machine.ID, Strings.MachineIDEmptyError);
            // Name is needed only for the error message built in the general catch.
            AlvonoException.PreconditionNotEmpty(Name, Strings.MachineNameEmptyError);

            try
            {
                // The value is passed by ref, so the engine reads this request value and writes
                // the current state into the same variable.
                BackupClientEngineControlLib.VMStatus cStatus = BackupClientEngineControlLib.VMStatus.REQUEST_REPLICA;
                int retVal;
                string errorMessage;
                Engine.alvono_GetMachineStatus(this.Machine.ID, ref cStatus, out retVal, out errorMessage);

                if (retVal == 0)
                {
                    throw new AlvonoException(retVal, errorMessage);
                }

                switch (cStatus)
                {
                    case BackupClientEngineControlLib.VMStatus.REPLICA_STARTED:
                        status = StatusEnum.Started;
                        break;
                    case BackupClientEngineControlLib.VMStatus.REPLICA_STOPPED:
                        status = StatusEnum.Stopped;
                        break;
                    case BackupClientEngineControlLib.VMStatus.REPLICA_SUSPENDED:
                        status = StatusEnum.Suspended;
                        break;
                    default:
                        // Any state outside the three replica states is reported as an assertion,
                        // so a new engine state needs a new case here.
                        throw new AssertionException(Strings.UnexpectedValue);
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
                throw new AlvonoException(string.Format(Strings.MachineGetStateError, Name), ex);
            }

            return status;
        }

        /// <summary>
        /// Starts this HyperVReplication.
        /// </summary>
        /// <exception cref="System.ArgumentException">thrown if an argument error occurred</exception>
        /// <exception cref="AlvonoException">thrown if there was an error</exception>
        public void HyperVStart()
        {
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);
            AlvonoException.PreconditionNotNull(Machine, Strings.MachineNullError);
            AlvonoException.PreconditionNotEmpty(Machine.ID, Strings.MachineIDEmptyError);

            try
            {
                int retVal;
                string errorMessage;
                // Start, stop, suspend and resume differ only in the command sent and the error
                // message, so a change to one should be made in all four.
                Engine.alvono_RunMachineCommand(this.Machine.ID, BackupClientEngineControlLib.VMCommand.REPLICA_START, out retVal, out errorMessage);
                if (retVal == 0)
                {
                    throw new AlvonoException(retVal, errorMessage);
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
                throw new AlvonoException(Strings.HyperVReplicationStartError, ex);
            }
        }

        /// <summary>
        /// Stops this HyperVReplication.
        /// </summary>
        /// <exception cref="System.ArgumentException">thrown if an argument error occurred</exception>
        /// <exception cref="AlvonoException">thrown if there was an error</exception>
        public void Stop()
        {
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);
            AlvonoException.PreconditionNotNull(Machine, Strings.MachineNullError);
            AlvonoException.PreconditionNotEmpty(Machine.ID, Strings.MachineIDEmptyError);

            try
            {
                int retVal;
                string errorMessage;
                Engine.alvono_RunMachineCommand(this.Machine.ID, BackupClientEngineControlLib.VMCommand.REPLICA_STOP, out retVal, out errorMessage);
                if (retVal == 0)
                {
                    throw new AlvonoException(retVal, errorMessage);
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
                throw new AlvonoException(Strings.HyperVReplicationStopError, ex);
            }
        }

        /// <summary>
        /// Suspends this HyperVReplication.
        /// </summary>
        /// <exception cref="System.ArgumentException">thrown if an argument error occurred</exception>
        /// <exception cref="AlvonoException">thrown if there was an error</exception>
        public void Suspend()
        {
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);
            AlvonoException.PreconditionNotNull(Machine, Strings.MachineNullError);
            AlvonoException.PreconditionNotEmpty(Machine.ID, Strings.MachineIDEmptyError);

            try
            {
                int retVal;
                string errorMessage;
                Engine.alvono_RunMachineCommand(this.Machine.ID, BackupClientEngineControlLib.VMCommand.REPLICA_SUSPEND, out retVal, out errorMessage);
                if (retVal == 0)
                {
                    throw new AlvonoException(retVal, errorMessage);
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
                throw new AlvonoException(Strings.HyperVReplicationSuspendError, ex);
            }
        }

        /// <summary>
        /// Resumes this HyperVReplication.
        /// </summary>
        /// <exception cref="System.ArgumentException">thrown if an argument error occurred</exception>
        /// <exception cref="AlvonoException">thrown if there was an error</exception>
        public void Resume()
        {
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);
            AlvonoException.PreconditionNotNull(Machine, Strings.MachineNullError);
            AlvonoException.PreconditionNotEmpty(Machine.ID, Strings.MachineIDEmptyError);

            try
            {
                int retVal;
                string errorMessage;
                Engine.alvono_RunMachineCommand(this.Machine.ID, BackupClientEngineControlLib.VMCommand.REPLICA_RESUME, out retVal, out errorMessage);
                if (retVal == 0)
                {
                    throw new AlvonoException(retVal, errorMessage);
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
                throw new AlvonoException(Strings.HyperVReplicationResumeError, ex);
            }
        }
    }
}
