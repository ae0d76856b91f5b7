namespace ALVONO
{
    /// <summary>
    /// An object a hypervisor lists: a folder or a machine.
    /// </summary>
    public interface IVirtualObject
    {
        string Name { get; set; }

        /// <summary>
        /// The name with the path in front of it.
        /// </summary>
        string FullName { get; }

        IHypervisor HyperVisor { get; set; }
    }

    /// <summary>
    /// A machine as its jobs reach it. Adding takes any IJob, while updating takes the concrete Job.
    /// </summary>
    public interface IMachine : IVirtualObject
    {
        string ID { get; set; }

        void AddJob(IJob job, BackupClientEngineControlLib.ISettings settings);

        void UpdateJob(Job job, BackupClientEngineControlLib.ISettings settings);

        void RemoveJob(IJob job);
    }
}
