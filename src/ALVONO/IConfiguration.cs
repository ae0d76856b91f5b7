using System.Collections.Generic;

namespace ALVONO
{
    /// <summary>
    /// The configuration as its callers reach it. Adding takes any IHypervisor, while updating
    /// takes the concrete HyperVisor.
    /// </summary>
    public interface IConfiguration
    {
        bool IsVirtualizationEnabled { get; }

        List<IHypervisor> GetHyperVisors();

        IHypervisor GetHypervisor(string hypervisorId);

        void AddHypervisor(IHypervisor hyperVisor, bool pingSuccessNecessary = true);

        void UpdateHypervisor(HyperVisor hyperVisor);

        void RemoveHypervisor(string id);

        void RemoveHypervisor(IHypervisor hyperVisor);

        List<IJob> GetJobs(string machineId = null);

        Dictionary<string, Job.StatusSummaryEnum> GetJobStatuses();

        void GetRunningJob(out string id, out string scriptPath);
    }
}
