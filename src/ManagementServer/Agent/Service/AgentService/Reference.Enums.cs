namespace ManagementServer.Agent.Service.AgentService {
    
    
    /// <summary>
    /// Days of the week as single bits, Sunday = 1 through Saturday = 64, so several days combine with bitwise OR.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="DaysOfWeek", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.FlagsAttribute()]
    public enum DaysOfWeek : byte {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Sunday = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Monday = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Tuesday = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Wednesday = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Thursday = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Friday = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Saturday = 64,
    }
    
    /// <summary>
    /// Copied to and from the engine's BackupType with (byte) casts, so the numbering matches the engine's
    /// BCKTYPE_FULL, BCKTYPE_DIFFERENTIAL and BCKTYPE_INCREMENTAL.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="BackupType", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum BackupType : byte {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Full = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Differential = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Incremental = 2,
    }
    
    /// <summary>
    /// Copied to and from the engine's BackupWriteMode with (byte) casts, so the numbering must match the engine's.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="BackupWriteMode", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum BackupWriteMode : byte {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OverWrite = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Append = 1,
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="EncryptionType", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum EncryptionType : byte {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AES128 = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AES192 = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AES256 = 3,
    }
    
    /// <summary>
    /// File attribute bits, the same as the engine's: ReadOnly = 1, Hidden = 2, System = 4.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="ExcludeAttributes", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.FlagsAttribute()]
    public enum ExcludeAttributes : byte {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReadOnly = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Hidden = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        System = 4,
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="VirusInfectedFileAction", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum VirusInfectedFileAction : byte {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IgnoreWarning = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SkipFile = 1,
    }
    
    /// <summary>
    /// No member is named by the agent. Only the value 0 is declared, so a settings object holding its default
    /// value can be serialized.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="LogMode", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum LogMode : byte {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Default = 0,
    }
    
    /// <summary>
    /// Cast to the engine's OverwriteMode. No member is named by the agent; only the value 0 is declared, so
    /// a settings object holding its default value can be serialized.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="OverWriteMode", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum OverWriteMode : byte {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Default = 0,
    }
    
    /// <summary>
    /// Cast to the engine's RestoreFinalizeDatabase. No member is named by the agent; only the value 0 is
    /// declared, so a settings object holding its default value can be serialized.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="RestoreFinalizeDatabase", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum RestoreFinalizeDatabase : byte {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Default = 0,
    }
    
    /// <summary>
    /// Cast to the engine's RestoreLocation. No member is named by the agent; only the value 0 is declared, so
    /// a settings object holding its default value can be serialized.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="RestoreLocation", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum RestoreLocation : byte {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Default = 0,
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="RestoreMediaType", Namespace="http://alsanix/managementserver")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum RestoreMediaType : byte {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Category = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Volume = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BackupSet = 2,
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="BackupSourceObjectType", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum BackupSourceObjectType : byte {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Folder = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        File = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Plugin = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PluginFolder = 3,
    }
    
    /// <summary>
    /// Kept as an int in BackupPolicyBasicData.PolicySelectionType. Backup = 0 and Dr = 1, the same numbers as
    /// ManagementServer.Common.SelectionType.FileSystem and DiskAndPartition.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="BackupPolicySelectionType", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum BackupPolicySelectionType : byte {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Backup = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Dr = 1,
    }
    
    /// <summary>
    /// The same values as ManagementServer.Common.JobStatus (Completed 1, Failed 2, Stopped 3,
    /// CompletedWithWarning 4). UpdateJobHistory2 takes the value as a byte.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="JobStatus", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum JobStatus : byte {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Finished = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Failed = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Stopped = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FinishedWithWarnings = 4,
    }
}
