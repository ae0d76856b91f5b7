namespace ManagementServer.Agent.Service.AgentService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Job", Namespace="http://alsanix/managementserver")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.BackupJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.BackupPolicy))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VirtualMachineBackupJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VirtualMachineReplicationBackupJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.HyperVVirtualMachineReplicationBackupJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VMwareVirtualMachineReplicationBackupJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VirtualMachineFileLevelBackupJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.HyperVVirtualMachineFileLevelBackupJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VMwareVirtualMachineFileLevelBackupJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.RestoreJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.FileLevelRestoreJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VirtualMachineFileLevelRestoreJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.HyperVVirtualMachineFileLevelRestoreJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VMwareVirtualMachineFileLevelRestoreJob))]
    public class Job : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private bool CanDeleteField;
        
        private bool CanStopField;
        
        private bool IsRunningField;
        
        private long JobIdField;
        
        private string NameField;
        
        private ManagementServer.Agent.Service.AgentService.RunAsUser RunAsField;
        
        private long RunningJobIdField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CanDelete {
            get {
                return this.CanDeleteField;
            }
            set {
                if ((this.CanDeleteField.Equals(value) != true)) {
                    this.CanDeleteField = value;
                    this.RaisePropertyChanged("CanDelete");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CanStop {
            get {
                return this.CanStopField;
            }
            set {
                if ((this.CanStopField.Equals(value) != true)) {
                    this.CanStopField = value;
                    this.RaisePropertyChanged("CanStop");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsRunning {
            get {
                return this.IsRunningField;
            }
            set {
                if ((this.IsRunningField.Equals(value) != true)) {
                    this.IsRunningField = value;
                    this.RaisePropertyChanged("IsRunning");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long JobId {
            get {
                return this.JobIdField;
            }
            set {
                if ((this.JobIdField.Equals(value) != true)) {
                    this.JobIdField = value;
                    this.RaisePropertyChanged("JobId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.RunAsUser RunAs {
            get {
                return this.RunAsField;
            }
            set {
                if ((object.ReferenceEquals(this.RunAsField, value) != true)) {
                    this.RunAsField = value;
                    this.RaisePropertyChanged("RunAs");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long RunningJobId {
            get {
                return this.RunningJobIdField;
            }
            set {
                if ((this.RunningJobIdField.Equals(value) != true)) {
                    this.RunningJobIdField = value;
                    this.RaisePropertyChanged("RunningJobId");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BackupJob", Namespace="http://alsanix/managementserver")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.BackupPolicy))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VirtualMachineBackupJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VirtualMachineReplicationBackupJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.HyperVVirtualMachineReplicationBackupJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VMwareVirtualMachineReplicationBackupJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VirtualMachineFileLevelBackupJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.HyperVVirtualMachineFileLevelBackupJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VMwareVirtualMachineFileLevelBackupJob))]
    public class BackupJob : ManagementServer.Agent.Service.AgentService.Job {
        
        private bool CanConvertToPolicyField;
        
        private bool CanStartField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CanConvertToPolicy {
            get {
                return this.CanConvertToPolicyField;
            }
            set {
                if ((this.CanConvertToPolicyField.Equals(value) != true)) {
                    this.CanConvertToPolicyField = value;
                    this.RaisePropertyChanged("CanConvertToPolicy");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CanStart {
            get {
                return this.CanStartField;
            }
            set {
                if ((this.CanStartField.Equals(value) != true)) {
                    this.CanStartField = value;
                    this.RaisePropertyChanged("CanStart");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineBackupJob", Namespace="http://alsanix/managementserver")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VirtualMachineReplicationBackupJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.HyperVVirtualMachineReplicationBackupJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VMwareVirtualMachineReplicationBackupJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VirtualMachineFileLevelBackupJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.HyperVVirtualMachineFileLevelBackupJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VMwareVirtualMachineFileLevelBackupJob))]
    public class VirtualMachineBackupJob : ManagementServer.Agent.Service.AgentService.BackupJob {
        
        private ManagementServer.Agent.Service.AgentService.VirtualMachineBackupDestination DestinationField;
        
        private ManagementServer.Agent.Service.AgentService.VirtualMachine SourceField;
        
        private ManagementServer.Agent.Service.AgentService.Trigger TriggerField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.VirtualMachineBackupDestination Destination {
            get {
                return this.DestinationField;
            }
            set {
                if ((object.ReferenceEquals(this.DestinationField, value) != true)) {
                    this.DestinationField = value;
                    this.RaisePropertyChanged("Destination");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.VirtualMachine Source {
            get {
                return this.SourceField;
            }
            set {
                if ((object.ReferenceEquals(this.SourceField, value) != true)) {
                    this.SourceField = value;
                    this.RaisePropertyChanged("Source");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.Trigger Trigger {
            get {
                return this.TriggerField;
            }
            set {
                if ((object.ReferenceEquals(this.TriggerField, value) != true)) {
                    this.TriggerField = value;
                    this.RaisePropertyChanged("Trigger");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineReplicationBackupJob", Namespace="http://alsanix/managementserver")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.HyperVVirtualMachineReplicationBackupJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VMwareVirtualMachineReplicationBackupJob))]
    public class VirtualMachineReplicationBackupJob : ManagementServer.Agent.Service.AgentService.VirtualMachineBackupJob {
        
        private int KeepNumberOfRecoverySnapshotsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int KeepNumberOfRecoverySnapshots {
            get {
                return this.KeepNumberOfRecoverySnapshotsField;
            }
            set {
                if ((this.KeepNumberOfRecoverySnapshotsField.Equals(value) != true)) {
                    this.KeepNumberOfRecoverySnapshotsField = value;
                    this.RaisePropertyChanged("KeepNumberOfRecoverySnapshots");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HyperVVirtualMachineReplicationBackupJob", Namespace="http://alsanix/managementserver")]
    public class HyperVVirtualMachineReplicationBackupJob : ManagementServer.Agent.Service.AgentService.VirtualMachineReplicationBackupJob {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VMwareVirtualMachineReplicationBackupJob", Namespace="http://alsanix/managementserver")]
    public class VMwareVirtualMachineReplicationBackupJob : ManagementServer.Agent.Service.AgentService.VirtualMachineReplicationBackupJob {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineFileLevelBackupJob", Namespace="http://alsanix/managementserver")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.HyperVVirtualMachineFileLevelBackupJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VMwareVirtualMachineFileLevelBackupJob))]
    public class VirtualMachineFileLevelBackupJob : ManagementServer.Agent.Service.AgentService.VirtualMachineBackupJob {
        
        private ManagementServer.Agent.Service.AgentService.RetentionPolicy RetentionPolicyField;
        
        private ManagementServer.Agent.Service.AgentService.VirtualMachineFileLevelBackupType TypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.RetentionPolicy RetentionPolicy {
            get {
                return this.RetentionPolicyField;
            }
            set {
                if ((object.ReferenceEquals(this.RetentionPolicyField, value) != true)) {
                    this.RetentionPolicyField = value;
                    this.RaisePropertyChanged("RetentionPolicy");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.VirtualMachineFileLevelBackupType Type {
            get {
                return this.TypeField;
            }
            set {
                if ((this.TypeField.Equals(value) != true)) {
                    this.TypeField = value;
                    this.RaisePropertyChanged("Type");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HyperVVirtualMachineFileLevelBackupJob", Namespace="http://alsanix/managementserver")]
    public class HyperVVirtualMachineFileLevelBackupJob : ManagementServer.Agent.Service.AgentService.VirtualMachineFileLevelBackupJob {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VMwareVirtualMachineFileLevelBackupJob", Namespace="http://alsanix/managementserver")]
    public class VMwareVirtualMachineFileLevelBackupJob : ManagementServer.Agent.Service.AgentService.VirtualMachineFileLevelBackupJob {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RestoreJob", Namespace="http://alsanix/managementserver")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.FileLevelRestoreJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VirtualMachineFileLevelRestoreJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.HyperVVirtualMachineFileLevelRestoreJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VMwareVirtualMachineFileLevelRestoreJob))]
    public class RestoreJob : ManagementServer.Agent.Service.AgentService.Job {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileLevelRestoreJob", Namespace="http://alsanix/managementserver")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VirtualMachineFileLevelRestoreJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.HyperVVirtualMachineFileLevelRestoreJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VMwareVirtualMachineFileLevelRestoreJob))]
    public class FileLevelRestoreJob : ManagementServer.Agent.Service.AgentService.RestoreJob {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineFileLevelRestoreJob", Namespace="http://alsanix/managementserver")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.HyperVVirtualMachineFileLevelRestoreJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VMwareVirtualMachineFileLevelRestoreJob))]
    public class VirtualMachineFileLevelRestoreJob : ManagementServer.Agent.Service.AgentService.FileLevelRestoreJob {
        
        private ManagementServer.Agent.Service.AgentService.VirtualMachineFileLevelRestoreDestination DestinationField;
        
        private ManagementServer.Agent.Service.AgentService.VirtualMachineFileLevelRestoreSource SourceField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.VirtualMachineFileLevelRestoreDestination Destination {
            get {
                return this.DestinationField;
            }
            set {
                if ((object.ReferenceEquals(this.DestinationField, value) != true)) {
                    this.DestinationField = value;
                    this.RaisePropertyChanged("Destination");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.VirtualMachineFileLevelRestoreSource Source {
            get {
                return this.SourceField;
            }
            set {
                if ((object.ReferenceEquals(this.SourceField, value) != true)) {
                    this.SourceField = value;
                    this.RaisePropertyChanged("Source");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HyperVVirtualMachineFileLevelRestoreJob", Namespace="http://alsanix/managementserver")]
    public class HyperVVirtualMachineFileLevelRestoreJob : ManagementServer.Agent.Service.AgentService.VirtualMachineFileLevelRestoreJob {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VMwareVirtualMachineFileLevelRestoreJob", Namespace="http://alsanix/managementserver")]
    public class VMwareVirtualMachineFileLevelRestoreJob : ManagementServer.Agent.Service.AgentService.VirtualMachineFileLevelRestoreJob {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineFileLevelRestoreSource", Namespace="http://alsanix/managementserver")]
    public class VirtualMachineFileLevelRestoreSource : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Guid BackupJobIdField;
        
        private ManagementServer.Agent.Service.AgentService.FileSystemPath PathField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid BackupJobId {
            get {
                return this.BackupJobIdField;
            }
            set {
                if ((this.BackupJobIdField.Equals(value) != true)) {
                    this.BackupJobIdField = value;
                    this.RaisePropertyChanged("BackupJobId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.FileSystemPath Path {
            get {
                return this.PathField;
            }
            set {
                if ((object.ReferenceEquals(this.PathField, value) != true)) {
                    this.PathField = value;
                    this.RaisePropertyChanged("Path");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineBackupDestination", Namespace="http://alsanix/managementserver")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VirtualMachineReplicationBackupDestination))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VMwareVirtualMachineReplicationBackupDestination))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VirtualMachineFileLevelBackupDestination))]
    public class VirtualMachineBackupDestination : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineReplicationBackupDestination", Namespace="http://alsanix/managementserver")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VMwareVirtualMachineReplicationBackupDestination))]
    public class VirtualMachineReplicationBackupDestination : ManagementServer.Agent.Service.AgentService.VirtualMachineBackupDestination {
        
        private System.Guid HypervisorIdField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid HypervisorId {
            get {
                return this.HypervisorIdField;
            }
            set {
                if ((this.HypervisorIdField.Equals(value) != true)) {
                    this.HypervisorIdField = value;
                    this.RaisePropertyChanged("HypervisorId");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VMwareVirtualMachineReplicationBackupDestination", Namespace="http://alsanix/managementserver")]
    public class VMwareVirtualMachineReplicationBackupDestination : ManagementServer.Agent.Service.AgentService.VirtualMachineReplicationBackupDestination {
        
        private ManagementServer.Agent.Service.AgentService.VirtualObject VirtualDatacenterFolderPathField;
        
        private string VirtualDatastoreNameField;
        
        private string VirtualMachineNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.VirtualObject VirtualDatacenterFolderPath {
            get {
                return this.VirtualDatacenterFolderPathField;
            }
            set {
                if ((object.ReferenceEquals(this.VirtualDatacenterFolderPathField, value) != true)) {
                    this.VirtualDatacenterFolderPathField = value;
                    this.RaisePropertyChanged("VirtualDatacenterFolderPath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VirtualDatastoreName {
            get {
                return this.VirtualDatastoreNameField;
            }
            set {
                if ((object.ReferenceEquals(this.VirtualDatastoreNameField, value) != true)) {
                    this.VirtualDatastoreNameField = value;
                    this.RaisePropertyChanged("VirtualDatastoreName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VirtualMachineName {
            get {
                return this.VirtualMachineNameField;
            }
            set {
                if ((object.ReferenceEquals(this.VirtualMachineNameField, value) != true)) {
                    this.VirtualMachineNameField = value;
                    this.RaisePropertyChanged("VirtualMachineName");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineFileLevelBackupDestination", Namespace="http://alsanix/managementserver")]
    public class VirtualMachineFileLevelBackupDestination : ManagementServer.Agent.Service.AgentService.VirtualMachineBackupDestination {
        
        private ManagementServer.Agent.Service.AgentService.FileSystemPath PathField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.FileSystemPath Path {
            get {
                return this.PathField;
            }
            set {
                if ((object.ReferenceEquals(this.PathField, value) != true)) {
                    this.PathField = value;
                    this.RaisePropertyChanged("Path");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileSystemPath", Namespace="http://alsanix/managementserver")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.NetworkPath))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.LocalPath))]
    public class FileSystemPath : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string PathField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Path {
            get {
                return this.PathField;
            }
            set {
                if ((object.ReferenceEquals(this.PathField, value) != true)) {
                    this.PathField = value;
                    this.RaisePropertyChanged("Path");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LocalPath", Namespace="http://alsanix/managementserver")]
    public class LocalPath : ManagementServer.Agent.Service.AgentService.FileSystemPath {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RunAsUser", Namespace="http://alsanix/managementserver")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.RunAsSpecifiedUser))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.RunAsCurrentUser))]
    public class RunAsUser : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RunAsCurrentUser", Namespace="http://alsanix/managementserver")]
    public class RunAsCurrentUser : ManagementServer.Agent.Service.AgentService.RunAsUser {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Trigger", Namespace="http://alsanix/managementserver")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.NoTrigger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.OneTimeTrigger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.MinutesAndSecondsTrigger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.HourlyTrigger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.DailyTrigger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.WeeklyTrigger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.MonthlyTrigger))]
    public class Trigger : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="NoTrigger", Namespace="http://alsanix/managementserver")]
    public class NoTrigger : ManagementServer.Agent.Service.AgentService.Trigger {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OneTimeTrigger", Namespace="http://alsanix/managementserver")]
    public class OneTimeTrigger : ManagementServer.Agent.Service.AgentService.Trigger {
        
        private System.DateTime StartDateTimeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartDateTime {
            get {
                return this.StartDateTimeField;
            }
            set {
                if ((this.StartDateTimeField.Equals(value) != true)) {
                    this.StartDateTimeField = value;
                    this.RaisePropertyChanged("StartDateTime");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MinutesAndSecondsTrigger", Namespace="http://alsanix/managementserver")]
    public class MinutesAndSecondsTrigger : ManagementServer.Agent.Service.AgentService.Trigger {
        
        private int MinutesField;
        
        private int SecondsField;
        
        private System.DateTime StartDateTimeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Minutes {
            get {
                return this.MinutesField;
            }
            set {
                if ((this.MinutesField.Equals(value) != true)) {
                    this.MinutesField = value;
                    this.RaisePropertyChanged("Minutes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Seconds {
            get {
                return this.SecondsField;
            }
            set {
                if ((this.SecondsField.Equals(value) != true)) {
                    this.SecondsField = value;
                    this.RaisePropertyChanged("Seconds");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartDateTime {
            get {
                return this.StartDateTimeField;
            }
            set {
                if ((this.StartDateTimeField.Equals(value) != true)) {
                    this.StartDateTimeField = value;
                    this.RaisePropertyChanged("StartDateTime");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HourlyTrigger", Namespace="http://alsanix/managementserver")]
    public class HourlyTrigger : ManagementServer.Agent.Service.AgentService.Trigger {
        
        private int HoursField;
        
        private System.DateTime StartDateTimeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Hours {
            get {
                return this.HoursField;
            }
            set {
                if ((this.HoursField.Equals(value) != true)) {
                    this.HoursField = value;
                    this.RaisePropertyChanged("Hours");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartDateTime {
            get {
                return this.StartDateTimeField;
            }
            set {
                if ((this.StartDateTimeField.Equals(value) != true)) {
                    this.StartDateTimeField = value;
                    this.RaisePropertyChanged("StartDateTime");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DailyTrigger", Namespace="http://alsanix/managementserver")]
    public class DailyTrigger : ManagementServer.Agent.Service.AgentService.Trigger {
        
        private int DaysField;
        
        private ManagementServer.Agent.Service.AgentService.DaysOfWeek DaysOfWeekField;
        
        private System.DateTime StartDateTimeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Days {
            get {
                return this.DaysField;
            }
            set {
                if ((this.DaysField.Equals(value) != true)) {
                    this.DaysField = value;
                    this.RaisePropertyChanged("Days");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.DaysOfWeek DaysOfWeek {
            get {
                return this.DaysOfWeekField;
            }
            set {
                if ((this.DaysOfWeekField.Equals(value) != true)) {
                    this.DaysOfWeekField = value;
                    this.RaisePropertyChanged("DaysOfWeek");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartDateTime {
            get {
                return this.StartDateTimeField;
            }
            set {
                if ((this.StartDateTimeField.Equals(value) != true)) {
                    this.StartDateTimeField = value;
                    this.RaisePropertyChanged("StartDateTime");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WeeklyTrigger", Namespace="http://alsanix/managementserver")]
    public class WeeklyTrigger : ManagementServer.Agent.Service.AgentService.Trigger {
        
        private System.DateTime StartDateTimeField;
        
        private int WeeksField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartDateTime {
            get {
                return this.StartDateTimeField;
            }
            set {
                if ((this.StartDateTimeField.Equals(value) != true)) {
                    this.StartDateTimeField = value;
                    this.RaisePropertyChanged("StartDateTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Weeks {
            get {
                return this.WeeksField;
            }
            set {
                if ((this.WeeksField.Equals(value) != true)) {
                    this.WeeksField = value;
                    this.RaisePropertyChanged("Weeks");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MonthlyTrigger", Namespace="http://alsanix/managementserver")]
    public class MonthlyTrigger : ManagementServer.Agent.Service.AgentService.Trigger {
        
        private byte DayOfMonthField;
        
        private int MonthsField;
        
        private System.DateTime StartDateTimeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte DayOfMonth {
            get {
                return this.DayOfMonthField;
            }
            set {
                if ((this.DayOfMonthField.Equals(value) != true)) {
                    this.DayOfMonthField = value;
                    this.RaisePropertyChanged("DayOfMonth");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Months {
            get {
                return this.MonthsField;
            }
            set {
                if ((this.MonthsField.Equals(value) != true)) {
                    this.MonthsField = value;
                    this.RaisePropertyChanged("Months");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartDateTime {
            get {
                return this.StartDateTimeField;
            }
            set {
                if ((this.StartDateTimeField.Equals(value) != true)) {
                    this.StartDateTimeField = value;
                    this.RaisePropertyChanged("StartDateTime");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RetentionPolicy", Namespace="http://alsanix/managementserver")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.KeepAllBackups))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.DeleteOlderBackups))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.KeepTheMostRecentNumberOfBackups))]
    public class RetentionPolicy : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="KeepAllBackups", Namespace="http://alsanix/managementserver")]
    public class KeepAllBackups : ManagementServer.Agent.Service.AgentService.RetentionPolicy {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeleteOlderBackups", Namespace="http://alsanix/managementserver")]
    public class DeleteOlderBackups : ManagementServer.Agent.Service.AgentService.RetentionPolicy {
        
        private System.TimeSpan TimeSpanField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan TimeSpan {
            get {
                return this.TimeSpanField;
            }
            set {
                if ((this.TimeSpanField.Equals(value) != true)) {
                    this.TimeSpanField = value;
                    this.RaisePropertyChanged("TimeSpan");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="KeepTheMostRecentNumberOfBackups", Namespace="http://alsanix/managementserver")]
    public class KeepTheMostRecentNumberOfBackups : ManagementServer.Agent.Service.AgentService.RetentionPolicy {
        
        private int NumberOfBackupsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberOfBackups {
            get {
                return this.NumberOfBackupsField;
            }
            set {
                if ((this.NumberOfBackupsField.Equals(value) != true)) {
                    this.NumberOfBackupsField = value;
                    this.RaisePropertyChanged("NumberOfBackups");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HyperVHypervisor", Namespace="http://alsanix/managementserver")]
    public class HyperVHypervisor : ManagementServer.Agent.Service.AgentService.Hypervisor {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VMwareHypervisor", Namespace="http://alsanix/managementserver")]
    public class VMwareHypervisor : ManagementServer.Agent.Service.AgentService.Hypervisor {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VMwareVirtualMachine", Namespace="http://alsanix/managementserver")]
    public class VMwareVirtualMachine : ManagementServer.Agent.Service.AgentService.VirtualMachine {
        
        private bool EnableChangeBlockTrackingField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EnableChangeBlockTracking {
            get {
                return this.EnableChangeBlockTrackingField;
            }
            set {
                if ((this.EnableChangeBlockTrackingField.Equals(value) != true)) {
                    this.EnableChangeBlockTrackingField = value;
                    this.RaisePropertyChanged("EnableChangeBlockTracking");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HyperVVirtualMachine", Namespace="http://alsanix/managementserver")]
    public class HyperVVirtualMachine : ManagementServer.Agent.Service.AgentService.VirtualMachine {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualFolder", Namespace="http://alsanix/managementserver")]
    public class VirtualFolder : ManagementServer.Agent.Service.AgentService.VirtualObject {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualDatastore", Namespace="http://alsanix/managementserver")]
    public class VirtualDatastore : ManagementServer.Agent.Service.AgentService.VirtualObject {
    }
}
