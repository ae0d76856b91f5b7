/*
 * A machine that can read and switch changed block tracking through the engine. Each call first
 * clears CbtState and then sets it only after the engine reports success. Any failure therefore
 * leaves CbtState null, not a stale value. Engine status 0 is treated as failure, COM errors go to
 * Support.HandleComException, and other errors become AlvonoException.
 */
using System;
using BackupClientEngineControlLib;
using ALVONO.Exceptions;
using System.Runtime.InteropServices;

namespace ALVONO
{
    public class VMwareMachine : Machine
    {
        /// <summary>
        /// Three states: true means enabled, false means disabled, and null means unknown or the
        /// last call failed.
        /// </summary>
        private bool? cbtState;

        public VMwareMachine(IControl engine, IConfiguration configuration, INsMachineFactory machineFactory) :
            base(engine, configuration, machineFactory)
        {
        }

        /// <summary>
        /// The setter is private, so only the two methods below change this value. Each assignment,
        /// including the reset to null, raises a change notification, so listeners see null first
        /// and then the result.
        /// </summary>
        public bool? CbtState
        {
            get
            {
                return cbtState;
            }
            private set
            {
                cbtState = value;
                NotifyPropertyChanged("CbtState");
            }
        }

        public bool GetChangeBlockTracking()
        {
            AlvonoException.PreconditionNotEmpty(ID, Strings.MachineIDEmptyError);
            AlvonoException.PreconditionNotNull(HyperVisor, Strings.HyperVisorNullError);
            AlvonoException.PreconditionNotNull(HyperVisor.Configuration, Strings.ConfigurationNullError);
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);

            // Clearing the value first means an exception thrown below leaves CbtState null.
            this.CbtState = null;
            try
            {
                VMStatus cbtstatus = VMStatus.REQUEST_CBT;
                int status;
                string errorString;

                // cbtstatus goes in as REQUEST_CBT, and the engine overwrites it through ref with
                // the reply.
                Engine.alvono_GetMachineStatus(this.ID, ref cbtstatus, out status, out errorString);

                if (status == 0)
                {
                    throw new AlvonoException(status, errorString);
                }

                // The only accepted replies are CBT_ENABLED and CBT_DISABLED. Any other value
                // raises AssertionException, which the AlvonoException catch rethrows unwrapped.
                if (cbtstatus == VMStatus.CBT_DISABLED || cbtstatus == VMStatus.CBT_ENABLED)
                {
                    this.CbtState = (cbtstatus == VMStatus.CBT_ENABLED);
                }
                else
                {
                    throw new AssertionException(Strings.UnexpectedValue);
                }
            }
            catch (COMException e)
            {
                // The COM error occurs before CbtState is assigned, so if the handler returns,
                // CbtState is still null and the method returns false.
                Support.HandleComException(e);
            }
            catch (AlvonoException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Wraps errors that are not AlvonoException. String.Format with no arguments
                // yields the resource text.
                throw new AlvonoException(String.Format(Strings.GetChangeBlockTrackingError), e);
            }

            if (this.CbtState != null)
            {
                return (bool)this.CbtState;
            }

            // false covers both "disabled" and "state unknown". Callers that must tell these apart
            // should read CbtState, which is null in the unknown case.
            return false;
        }

        public void SetChangeBlockTracking(bool requestedStatus)
        {
            AlvonoException.PreconditionNotEmpty(ID, Strings.MachineIDEmptyError);
            AlvonoException.PreconditionNotNull(HyperVisor, Strings.HyperVisorNullError);
            AlvonoException.PreconditionNotNull(HyperVisor.Configuration, Strings.ConfigurationNullError);
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);

            // Cleared before the command, so a failed switch leaves CbtState null rather than the
            // previous setting.
            this.CbtState = null;
            try
            {
                int status;
                string errorString;

                // true sends VMCMD_ENABLE_CBT and false sends VMCMD_DISABLE_CBT.
                Engine.alvono_RunMachineCommand(this.ID, requestedStatus == true ? VMCommand.VMCMD_ENABLE_CBT : VMCommand.VMCMD_DISABLE_CBT, out status, out errorString);

                if (status == 0)
                {
                    throw new AlvonoException(status, errorString);
                }

                // Records the requested value without reading it back from the engine.
                this.CbtState = requestedStatus;
            }
            catch (COMException e)
            {
                Support.HandleComException(e);
            }
            catch (AlvonoException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new AlvonoException(Strings.GetChangeBlockTrackingError, e);
            }
        }
    }
}
