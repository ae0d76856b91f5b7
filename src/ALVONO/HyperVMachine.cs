/*
 * Hyper-V kind of Machine with no members of its own; the constructor forwards all three
 * dependencies to the base class.
 */
namespace ALVONO
{
    /// <summary>
    /// Represents a Hyper-V machine.
    /// </summary>
    public class HyperVMachine : Machine
    {
        public HyperVMachine(BackupClientEngineControlLib.IControl engine, IConfiguration configuration, INsMachineFactory machineFactory) : base(engine, configuration, machineFactory)
        {
        }
    }
}
