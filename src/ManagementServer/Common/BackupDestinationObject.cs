using System;

namespace ManagementServer.Common.BackupDestinationObject
{
    /// <summary>
    /// Flags the server passes with a backup destination query. A namespace, not a class, holds
    /// the enum, so the name BackupDestinationObject still means the service type where both
    /// namespaces are imported. 32 is taken: it asks for the disaster-recovery disks.
    /// </summary>
    [Flags]
    public enum ParameterFlags
    {
        /// <summary>List only the devices that hold files.</summary>
        BDOPF_FilesOnly = 1
    }
}
