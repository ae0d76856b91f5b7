using BackupClientEngineControlLib;
using ALVONO.Exceptions;

namespace ALVONO
{
    /// <summary>
    /// Builds hypervisors bound to a configuration. The typed methods return the concrete classes,
    /// which callers assign and map to directly.
    /// </summary>
    public interface IHypervisorFactory
    {
        HyperVHyperVisor CreateHyperV(IConfiguration configuration);

        VMwareHyperVisor CreateVMware(IConfiguration configuration);

        /// <summary>
        /// Builds the hypervisor that matches an engine type.
        /// </summary>
        IHypervisor Create(IConfiguration configuration, ALVONOType alvonoType);
    }

    public interface IVirtualMachineFactory
    {
        HyperVMachine CreateHyperVMachine(IConfiguration configuration);

        VMwareMachine CreateVMwareMachine(IConfiguration configuration);
    }

    /// <summary>
    /// Builds jobs around a settings object.
    /// </summary>
    public interface IJobFactory
    {
        HyperVReplication CreateHyperVReplication(ISettings settings);

        VMwareReplication CreateVMwareReplication(ISettings settings);

        HyperVSFRB CreateHyperVSFRB(ISettings settings);

        VMwareSFRB CreateVMwareSFRB(ISettings settings);
    }

    public interface ISettingsFactory
    {
        ISettings CreateSettings();
    }

    public interface INsHypervisorFactory
    {
        /// <summary>
        /// An engine hypervisor record with its string buffers allocated.
        /// </summary>
        NS_HYPERVISOR CreateEmptyHypervisor();
    }

    public interface INsMachineFactory
    {
        /// <summary>
        /// An engine machine record with its string buffers allocated.
        /// </summary>
        NS_MACHINE CreateEmptyMachine();
    }

    /// <summary>
    /// Every hypervisor gets the one engine control and the factories it builds machines and
    /// engine records with.
    /// </summary>
    public class HypervisorFactory : IHypervisorFactory
    {
        private readonly IControl control;
        private readonly IVirtualMachineFactory virtualMachineFactory;
        private readonly INsHypervisorFactory nsHypervisorFactory;
        private readonly INsMachineFactory nsMachineFactory;

        public HypervisorFactory(IControl control, IVirtualMachineFactory virtualMachineFactory, INsHypervisorFactory nsHypervisorFactory, INsMachineFactory nsMachineFactory)
        {
            this.control = control;
            this.virtualMachineFactory = virtualMachineFactory;
            this.nsHypervisorFactory = nsHypervisorFactory;
            this.nsMachineFactory = nsMachineFactory;
        }

        public HyperVHyperVisor CreateHyperV(IConfiguration configuration)
        {
            return new HyperVHyperVisor(this.control, configuration, this.virtualMachineFactory, this.nsHypervisorFactory, this.nsMachineFactory);
        }

        public VMwareHyperVisor CreateVMware(IConfiguration configuration)
        {
            return new VMwareHyperVisor(this.control, configuration, this.virtualMachineFactory, this.nsHypervisorFactory, this.nsMachineFactory);
        }

        /// <summary>
        /// Any type other than HYPERV or VMWARE throws UnknownHypervisorTypeException.
        /// </summary>
        public IHypervisor Create(IConfiguration configuration, ALVONOType alvonoType)
        {
            switch (alvonoType)
            {
                case ALVONOType.HYPERV:
                    return CreateHyperV(configuration);
                case ALVONOType.VMWARE:
                    return CreateVMware(configuration);
                default:
                    throw new UnknownHypervisorTypeException(alvonoType);
            }
        }
    }

    public class VirtualMachineFactory : IVirtualMachineFactory
    {
        private readonly IControl control;
        private readonly INsMachineFactory nsMachineFactory;

        public VirtualMachineFactory(IControl control, INsMachineFactory nsMachineFactory)
        {
            this.control = control;
            this.nsMachineFactory = nsMachineFactory;
        }

        public HyperVMachine CreateHyperVMachine(IConfiguration configuration)
        {
            return new HyperVMachine(this.control, configuration, this.nsMachineFactory);
        }

        public VMwareMachine CreateVMwareMachine(IConfiguration configuration)
        {
            return new VMwareMachine(this.control, configuration, this.nsMachineFactory);
        }
    }

    public class JobFactory : IJobFactory
    {
        private readonly IControl control;

        public JobFactory(IControl control)
        {
            this.control = control;
        }

        public HyperVReplication CreateHyperVReplication(ISettings settings)
        {
            return new HyperVReplication(this.control, settings);
        }

        /// <summary>
        /// Uses the constructor marked for injection; it leaves source, destination and target
        /// name unset.
        /// </summary>
        public VMwareReplication CreateVMwareReplication(ISettings settings)
        {
            return new VMwareReplication(this.control, settings);
        }

        public HyperVSFRB CreateHyperVSFRB(ISettings settings)
        {
            return new HyperVSFRB(this.control, settings);
        }

        public VMwareSFRB CreateVMwareSFRB(ISettings settings)
        {
            return new VMwareSFRB(this.control, settings);
        }
    }

    /// <summary>
    /// Each call gives a new engine settings object.
    /// </summary>
    public class SettingsFactory : ISettingsFactory
    {
        public ISettings CreateSettings()
        {
            return new BSettingsClass();
        }
    }

    /// <summary>
    /// PutString writes a string and its terminating 0 into these buffers, so each holds up to
    /// BufferLength - 1 characters.
    /// </summary>
    public class NsHypervisorFactory : INsHypervisorFactory
    {
        public const int BufferLength = 256;

        public NS_HYPERVISOR CreateEmptyHypervisor()
        {
            return new NS_HYPERVISOR
            {
                id = new ushort[BufferLength],
                name = new ushort[BufferLength],
                address = new ushort[BufferLength],
                user = new ushort[BufferLength],
                password = new ushort[BufferLength]
            };
        }
    }

    /// <summary>
    /// Same buffer rule as NsHypervisorFactory.
    /// </summary>
    public class NsMachineFactory : INsMachineFactory
    {
        public const int BufferLength = 256;

        public NS_MACHINE CreateEmptyMachine()
        {
            return new NS_MACHINE
            {
                parentid = new ushort[BufferLength],
                id = new ushort[BufferLength],
                name = new ushort[BufferLength]
            };
        }
    }
}
