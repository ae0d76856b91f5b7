/*
 * A VMware replication that adds target placement fields: datastore, data center, folder and name.
 * Both constructors set snapshot retention to 1 minimum, 32 maximum and 3 kept.
 */
using ALVONO.Exceptions;
using BackupClientEngineControlLib;
using Unity;

namespace ALVONO
{
    public class VMwareReplication : Replication
    {
        public const int DefaultMinimumSnapshotsKept = 1;
        public const int DefaultMaximumSnapshotsKept = 32;
        public const int DefaultSnapshotsKept = 3;

        public string TargetDatastore { get; set; }
        public string TargetDataCenter { get; set; }
        public string TargetFolder { get; set; }
        public string TargetName { get; set; }
        
        /// <summary>
        /// Unity uses this constructor when resolving the type. It leaves TargetName and the other
        /// target fields null.
        /// </summary>
        [InjectionConstructor]
        public VMwareReplication(IControl engine,  ISettings settings) : base(engine, settings)
        {
            MinimumSnapshotsKept = DefaultMinimumSnapshotsKept;
            MaximumSnapshotsKept = DefaultMaximumSnapshotsKept;
            SnapshotsKept = DefaultSnapshotsKept;
        }
        /// <summary>
        /// source must be non-null, because its Name is read to set TargetName.
        /// </summary>
        public VMwareReplication(IControl engine,  ISettings settings, Machine source, HyperVisor destination)
            : base(engine, settings, source, destination)
        {
            TargetName = source.Name;
            MinimumSnapshotsKept = DefaultMinimumSnapshotsKept;
            MaximumSnapshotsKept = DefaultMaximumSnapshotsKept;
            SnapshotsKept = DefaultSnapshotsKept;
        }
    }
}
