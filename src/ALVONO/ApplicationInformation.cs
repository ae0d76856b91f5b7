namespace ALVONO
{
    /// <summary>
    /// What the backup client reports about itself. The configuration fills the virtualization
    /// members from the engine's application info; the agent fills the licence and client members
    /// from the client details and sends them to the management server, whose data contract this
    /// is.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="ApplicationInformation", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    public class ApplicationInformation
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EnableReplication { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EnableSFRB { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool OsSupportsVirtual { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LogDataPath { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LogExecutablePath { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string License { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LicenseType { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Type { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VersionNumber { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int OemId { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DeviceSettingsAreReadOnly { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool VirtualDashboardSupportedOs { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsVirtualMachineFileLevelBackupEnabled { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsVirtualMachineReplicationEnabled { get; set; }
    }
}
