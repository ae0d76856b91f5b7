/*
 * Declares DataStore, a plain holder of a name, a data-center name and accessibility text, and
 * Folder, a VirtualObject whose second constructor sets path, name and hypervisor.
 */
using System;

namespace ALVONO
{
    public class DataStore
    {
        public String Name { get; set; }

        public String DataCenterName { get; set; }

        public String IsAccessible { get; set; }
    }

    /// <summary>
    /// Directory inside the file system
    /// </summary>
    public class Folder : VirtualObject
    {
        #region Constructors

        /// <summary>
        /// Leaves Path, Name and HyperVisor at their defaults.
        /// </summary>
        public Folder()
        {
        }

        public Folder(HyperVisor hyperVisor, string path, string name)
        {
            Path = path;
            Name = name;
            HyperVisor = hyperVisor;
        }

        #endregion
    }
}
