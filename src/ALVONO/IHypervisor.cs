using System.Collections.Generic;

namespace ALVONO
{
    /// <summary>
    /// A hypervisor as its callers reach it. Configuration maps the engine record onto exactly
    /// these seven settable properties, so a new settable property here needs a rule in that map.
    /// </summary>
    public interface IHypervisor
    {
        string ID { get; set; }

        string Name { get; set; }

        string Address { get; set; }

        string User { get; set; }

        string Password { get; set; }

        bool IsLocal { get; set; }

        IConfiguration Configuration { get; set; }

        List<Folder> GetFolders(string path);

        List<IVirtualObject> GetLiveMachines(string path = null);

        void AddMachine(IMachine machine);

        void RemoveMachine(Machine machine);
    }

    /// <summary>
    /// A hypervisor that can list its data stores.
    /// </summary>
    public interface IVMwareHyperVisor : IHypervisor
    {
        List<DataStore> GetDataStores();
    }
}
