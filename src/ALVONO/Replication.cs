/*
 * Abstract job that copies a machine to a destination hypervisor. It holds the destination and the
 * snapshot counts that Machine writes into the engine settings.
 */
using ALVONO.Exceptions;
using BackupClientEngineControlLib;

namespace ALVONO
{
    public abstract class Replication : Job, IReplication
    {
        /// <summary>
        /// Chains to the full constructor with a null machine and destination.
        /// </summary>
        protected Replication(IControl engine, ISettings settings) : this(engine, settings, null, null)
        {
        }

        protected Replication(IControl engine, ISettings settings, Machine machine, HyperVisor destination)
            : base(engine, settings)
        {
            Machine = machine;
            Destination = destination;
        }


        public IHypervisor Destination { get; set; }

        public int SnapshotsKept { get; set; }
        public int MinimumSnapshotsKept { get; protected set; }
        public int MaximumSnapshotsKept { get; protected set; }
    }
}
