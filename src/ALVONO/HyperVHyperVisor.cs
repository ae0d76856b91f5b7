using BackupClientEngineControlLib;

namespace ALVONO
{
    /// <summary>
    /// MS Hyper-V
    /// </summary>
    public class HyperVHyperVisor : HyperVisor
    {
        #region Constructors

        /// <summary>
        /// Adds no behaviour of its own; the type exists so that ALVONOTypeOf can tell Hyper-V
        /// apart.
        /// </summary>
        public HyperVHyperVisor(IControl engine, IConfiguration configuration, IVirtualMachineFactory virtualMachineFactory, INsHypervisorFactory hypervisorFactory, INsMachineFactory machineFactory)
            : base(engine, configuration, virtualMachineFactory, hypervisorFactory, machineFactory)
        {
        }

        #endregion
    }
}
