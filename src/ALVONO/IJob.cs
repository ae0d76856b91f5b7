using System.Collections.Generic;
using System.Xml;

namespace ALVONO
{
    /// <summary>
    /// A replication or SFRB job as its callers reach it.
    /// </summary>
    public interface IJob
    {
        IMachine Machine { get; set; }

        string ID { get; set; }

        string Name { get; set; }

        Job.StatusSummaryEnum StatusSummary { get; set; }

        string DestinationSummary { get; set; }

        Credentials RunAs { get; set; }

        void SetRunDates(XmlAttributeCollection jobAttributes);

        void LoadSettings();

        void Start();

        List<HistoryItem> GetHistory();

        Schedule GetSchedule();

        void RemoveSchedule(Schedule schedule);
    }

    /// <summary>
    /// A job that copies its machine to a destination hypervisor.
    /// </summary>
    public interface IReplication : IJob
    {
        IHypervisor Destination { get; set; }

        int SnapshotsKept { get; set; }
    }

    /// <summary>
    /// Marks a Hyper-V replication.
    /// </summary>
    public interface IHyperVReplication : IReplication
    {
    }

    /// <summary>
    /// A backup job whose backups can be restored file by file. Restore takes the device
    /// credentials as any Credentials; SFRB passes them on as CredentialsAsSpecifiedUser.
    /// </summary>
    public interface ISingleFileRestorableBackupJob : IJob
    {
        string Destination { get; set; }

        string Restore(IHypervisor destination, string dataId, Credentials runAs, Credentials deviceCredentials, string destinationVirtualMachineName, string sessionName, string dataStoreOrVhdFolder, string datacenter, string targetparent);
    }

    /// <summary>
    /// Marks a VMware single-file-restorable backup job.
    /// </summary>
    public interface IVMwareSingleFileRestorableBackupJob : ISingleFileRestorableBackupJob
    {
    }
}
