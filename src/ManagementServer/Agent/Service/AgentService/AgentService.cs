namespace ManagementServer.Agent.Service.AgentService {
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// Implementation of Datacontract for Service.BLL.Job
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="JobType", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum JobType : byte {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Backup = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Restore = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Copy = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Import = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DisasterRecovery = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VirtualMachineFileLevelBackup = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VirtualMachineReplicationBackup = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VirtualMachineFileLevelRestore = 7,
    }

    /// <summary>
    /// enum for LogNotifyOption. 
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="LogNotifyOption", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum LogNotifyOption : byte {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotifyIfMessageErrorsorWarnings = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotifyIfErrorsOrWarnings = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotifyIfErrors = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotifyAlways = 3,
    }
    
    /// <summary>
    /// enum for ScheduleType. 
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="ScheduleType", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum ScheduleType : byte {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OneTime = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Minute = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Hourly = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Daily = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Weekly = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Monthly = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Never = 7,
    }
    
    /// <summary>
    /// enum for AgentService.Client.StartJobStatus. 
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="StartJobStatus", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum StartJobStatus {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Success = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AgentBusy = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ClientOffline = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnspecifiedError = 3,
    }
    
    /// <summary>
    /// Datacontract VirtualMachineFileLevelBackupType for management server.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineFileLevelBackupType", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL.Jobs.Virtualizati" +
        "on")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum VirtualMachineFileLevelBackupType : byte {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Full = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Incremental = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Differential = 2,
    }

    /// <summary>
    /// VirtualObjectType for management server.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualObjectTypes", Namespace="http://alsanix/managementserver")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.FlagsAttribute()]
    public enum VirtualObjectTypes : byte {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Datastore = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Folder = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VirtualMachine = 4,
    }
}
