namespace ALVONO
{
    /// <summary>
    /// Base of the folders and machines a hypervisor lists. The ID and change notification belong
    /// to the machine, not to this base.
    /// </summary>
    public abstract class VirtualObject : IVirtualObject
    {
        public string Name { get; set; }

        /// <summary>
        /// The folder the object sits in on its hypervisor; null or empty at the root.
        /// </summary>
        public string Path { get; set; }

        public IHypervisor HyperVisor { get; set; }

        /// <summary>
        /// Path and name joined by a backslash, e.g. "DC1\Vms" and "web01" give "DC1\Vms\web01";
        /// at the root, the name alone.
        /// </summary>
        public string FullName
        {
            get { return string.IsNullOrEmpty(Path) ? Name : string.Format("{0}\\{1}", Path, Name); }
        }
    }
}
