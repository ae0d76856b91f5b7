namespace ManagementServer.Agent.Service.AgentService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BackupPolicyDevice", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    public class BackupPolicyDevice : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string DevicePathField;
        
        private string MediaNameField;
        
        private long PolicyIdField;
        
        private string SessionNameField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DevicePath {
            get {
                return this.DevicePathField;
            }
            set {
                if ((object.ReferenceEquals(this.DevicePathField, value) != true)) {
                    this.DevicePathField = value;
                    this.RaisePropertyChanged("DevicePath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MediaName {
            get {
                return this.MediaNameField;
            }
            set {
                if ((object.ReferenceEquals(this.MediaNameField, value) != true)) {
                    this.MediaNameField = value;
                    this.RaisePropertyChanged("MediaName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long PolicyId {
            get {
                return this.PolicyIdField;
            }
            set {
                if ((this.PolicyIdField.Equals(value) != true)) {
                    this.PolicyIdField = value;
                    this.RaisePropertyChanged("PolicyId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SessionName {
            get {
                return this.SessionNameField;
            }
            set {
                if ((object.ReferenceEquals(this.SessionNameField, value) != true)) {
                    this.SessionNameField = value;
                    this.RaisePropertyChanged("SessionName");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BackupPolicySchedule", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    public class BackupPolicySchedule : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Nullable<byte> DayOfMonthField;
        
        private System.Nullable<ManagementServer.Agent.Service.AgentService.DaysOfWeek> DaysOfWeekField;
        
        private System.DateTime FirstRunDateTimeField;
        
        private System.Nullable<int> IntervalDaysField;
        
        private System.Nullable<int> IntervalHoursField;
        
        private System.Nullable<int> IntervalMinutesField;
        
        private System.Nullable<int> IntervalMonthsField;
        
        private System.Nullable<int> IntervalSecondsField;
        
        private System.Nullable<int> IntervalWeeksField;
        
        private int MaximumRuntimeMinutesField;
        
        private long PolicyIdField;
        
        private bool RandomizeField;
        
        private System.Nullable<int> RandomizeRangeMinutesField;
        
        private ManagementServer.Agent.Service.AgentService.ScheduleType ScheduleTypeField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<byte> DayOfMonth {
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
        public System.Nullable<ManagementServer.Agent.Service.AgentService.DaysOfWeek> DaysOfWeek {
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
        public System.DateTime FirstRunDateTime {
            get {
                return this.FirstRunDateTimeField;
            }
            set {
                if ((this.FirstRunDateTimeField.Equals(value) != true)) {
                    this.FirstRunDateTimeField = value;
                    this.RaisePropertyChanged("FirstRunDateTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> IntervalDays {
            get {
                return this.IntervalDaysField;
            }
            set {
                if ((this.IntervalDaysField.Equals(value) != true)) {
                    this.IntervalDaysField = value;
                    this.RaisePropertyChanged("IntervalDays");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> IntervalHours {
            get {
                return this.IntervalHoursField;
            }
            set {
                if ((this.IntervalHoursField.Equals(value) != true)) {
                    this.IntervalHoursField = value;
                    this.RaisePropertyChanged("IntervalHours");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> IntervalMinutes {
            get {
                return this.IntervalMinutesField;
            }
            set {
                if ((this.IntervalMinutesField.Equals(value) != true)) {
                    this.IntervalMinutesField = value;
                    this.RaisePropertyChanged("IntervalMinutes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> IntervalMonths {
            get {
                return this.IntervalMonthsField;
            }
            set {
                if ((this.IntervalMonthsField.Equals(value) != true)) {
                    this.IntervalMonthsField = value;
                    this.RaisePropertyChanged("IntervalMonths");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> IntervalSeconds {
            get {
                return this.IntervalSecondsField;
            }
            set {
                if ((this.IntervalSecondsField.Equals(value) != true)) {
                    this.IntervalSecondsField = value;
                    this.RaisePropertyChanged("IntervalSeconds");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> IntervalWeeks {
            get {
                return this.IntervalWeeksField;
            }
            set {
                if ((this.IntervalWeeksField.Equals(value) != true)) {
                    this.IntervalWeeksField = value;
                    this.RaisePropertyChanged("IntervalWeeks");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MaximumRuntimeMinutes {
            get {
                return this.MaximumRuntimeMinutesField;
            }
            set {
                if ((this.MaximumRuntimeMinutesField.Equals(value) != true)) {
                    this.MaximumRuntimeMinutesField = value;
                    this.RaisePropertyChanged("MaximumRuntimeMinutes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long PolicyId {
            get {
                return this.PolicyIdField;
            }
            set {
                if ((this.PolicyIdField.Equals(value) != true)) {
                    this.PolicyIdField = value;
                    this.RaisePropertyChanged("PolicyId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Randomize {
            get {
                return this.RandomizeField;
            }
            set {
                if ((this.RandomizeField.Equals(value) != true)) {
                    this.RandomizeField = value;
                    this.RaisePropertyChanged("Randomize");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> RandomizeRangeMinutes {
            get {
                return this.RandomizeRangeMinutesField;
            }
            set {
                if ((this.RandomizeRangeMinutesField.Equals(value) != true)) {
                    this.RandomizeRangeMinutesField = value;
                    this.RaisePropertyChanged("RandomizeRangeMinutes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.ScheduleType ScheduleType {
            get {
                return this.ScheduleTypeField;
            }
            set {
                if ((this.ScheduleTypeField.Equals(value) != true)) {
                    this.ScheduleTypeField = value;
                    this.RaisePropertyChanged("ScheduleType");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BackupPolicySetting", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    public class BackupPolicySetting : ManagementServer.Agent.Service.AgentService.BasePolicySettings {
        
        private bool BackupACLField;
        
        private bool BackupCompressFilesField;
        
        private bool BackupDeviceDLMEnableField;
        
        private bool BackupEjectMediaField;
        
        private bool BackupEmptyFoldersField;
        
        private bool BackupEnableVSSField;
        
        private bool BackupEncryptFilesField;
        
        private bool BackupForceDatabaseFullField;
        
        private ManagementServer.Agent.Service.AgentService.BackupType BackupTypeField;
        
        private bool BackupVerifyField;
        
        private ManagementServer.Agent.Service.AgentService.BackupWriteMode BackupWriteModeField;
        
        private int ChunkSizeField;
        
        private string DRBaseImageFilePathField;
        
        private System.Nullable<int> DRImageTypeField;
        
        private ManagementServer.Agent.Service.AgentService.EncryptionType EncryptionTypeField;
        
        private bool IsDrSetField;
        
        private long PolicyIdField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool BackupACL {
            get {
                return this.BackupACLField;
            }
            set {
                if ((this.BackupACLField.Equals(value) != true)) {
                    this.BackupACLField = value;
                    this.RaisePropertyChanged("BackupACL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool BackupCompressFiles {
            get {
                return this.BackupCompressFilesField;
            }
            set {
                if ((this.BackupCompressFilesField.Equals(value) != true)) {
                    this.BackupCompressFilesField = value;
                    this.RaisePropertyChanged("BackupCompressFiles");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool BackupDeviceDLMEnable {
            get {
                return this.BackupDeviceDLMEnableField;
            }
            set {
                if ((this.BackupDeviceDLMEnableField.Equals(value) != true)) {
                    this.BackupDeviceDLMEnableField = value;
                    this.RaisePropertyChanged("BackupDeviceDLMEnable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool BackupEjectMedia {
            get {
                return this.BackupEjectMediaField;
            }
            set {
                if ((this.BackupEjectMediaField.Equals(value) != true)) {
                    this.BackupEjectMediaField = value;
                    this.RaisePropertyChanged("BackupEjectMedia");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool BackupEmptyFolders {
            get {
                return this.BackupEmptyFoldersField;
            }
            set {
                if ((this.BackupEmptyFoldersField.Equals(value) != true)) {
                    this.BackupEmptyFoldersField = value;
                    this.RaisePropertyChanged("BackupEmptyFolders");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool BackupEnableVSS {
            get {
                return this.BackupEnableVSSField;
            }
            set {
                if ((this.BackupEnableVSSField.Equals(value) != true)) {
                    this.BackupEnableVSSField = value;
                    this.RaisePropertyChanged("BackupEnableVSS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool BackupEncryptFiles {
            get {
                return this.BackupEncryptFilesField;
            }
            set {
                if ((this.BackupEncryptFilesField.Equals(value) != true)) {
                    this.BackupEncryptFilesField = value;
                    this.RaisePropertyChanged("BackupEncryptFiles");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool BackupForceDatabaseFull {
            get {
                return this.BackupForceDatabaseFullField;
            }
            set {
                if ((this.BackupForceDatabaseFullField.Equals(value) != true)) {
                    this.BackupForceDatabaseFullField = value;
                    this.RaisePropertyChanged("BackupForceDatabaseFull");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.BackupType BackupType {
            get {
                return this.BackupTypeField;
            }
            set {
                if ((this.BackupTypeField.Equals(value) != true)) {
                    this.BackupTypeField = value;
                    this.RaisePropertyChanged("BackupType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool BackupVerify {
            get {
                return this.BackupVerifyField;
            }
            set {
                if ((this.BackupVerifyField.Equals(value) != true)) {
                    this.BackupVerifyField = value;
                    this.RaisePropertyChanged("BackupVerify");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.BackupWriteMode BackupWriteMode {
            get {
                return this.BackupWriteModeField;
            }
            set {
                if ((this.BackupWriteModeField.Equals(value) != true)) {
                    this.BackupWriteModeField = value;
                    this.RaisePropertyChanged("BackupWriteMode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ChunkSize {
            get {
                return this.ChunkSizeField;
            }
            set {
                if ((this.ChunkSizeField.Equals(value) != true)) {
                    this.ChunkSizeField = value;
                    this.RaisePropertyChanged("ChunkSize");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DRBaseImageFilePath {
            get {
                return this.DRBaseImageFilePathField;
            }
            set {
                if ((object.ReferenceEquals(this.DRBaseImageFilePathField, value) != true)) {
                    this.DRBaseImageFilePathField = value;
                    this.RaisePropertyChanged("DRBaseImageFilePath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> DRImageType {
            get {
                return this.DRImageTypeField;
            }
            set {
                if ((this.DRImageTypeField.Equals(value) != true)) {
                    this.DRImageTypeField = value;
                    this.RaisePropertyChanged("DRImageType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.EncryptionType EncryptionType {
            get {
                return this.EncryptionTypeField;
            }
            set {
                if ((this.EncryptionTypeField.Equals(value) != true)) {
                    this.EncryptionTypeField = value;
                    this.RaisePropertyChanged("EncryptionType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDrSet {
            get {
                return this.IsDrSetField;
            }
            set {
                if ((this.IsDrSetField.Equals(value) != true)) {
                    this.IsDrSetField = value;
                    this.RaisePropertyChanged("IsDrSet");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long PolicyId {
            get {
                return this.PolicyIdField;
            }
            set {
                if ((this.PolicyIdField.Equals(value) != true)) {
                    this.PolicyIdField = value;
                    this.RaisePropertyChanged("PolicyId");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RunAsSpecifiedUser", Namespace="http://alsanix/managementserver")]
    public class RunAsSpecifiedUser : ManagementServer.Agent.Service.AgentService.RunAsUser {
        
        private string DomainField;
        
        private string PasswordField;
        
        private string UserNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Domain {
            get {
                return this.DomainField;
            }
            set {
                if ((object.ReferenceEquals(this.DomainField, value) != true)) {
                    this.DomainField = value;
                    this.RaisePropertyChanged("Domain");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Password {
            get {
                return this.PasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.PasswordField, value) != true)) {
                    this.PasswordField = value;
                    this.RaisePropertyChanged("Password");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserName {
            get {
                return this.UserNameField;
            }
            set {
                if ((object.ReferenceEquals(this.UserNameField, value) != true)) {
                    this.UserNameField = value;
                    this.RaisePropertyChanged("UserName");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineFileLevelRestoreDestination", Namespace="http://alsanix/managementserver")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VMwareVirtualMachineFileLevelRestoreDestination))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.HyperVVirtualMachineFileLevelRestoreDestination))]
    public class VirtualMachineFileLevelRestoreDestination : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string VirtualMachineNameField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VMwareVirtualMachineFileLevelRestoreDestination", Namespace="http://alsanix/managementserver")]
    public class VMwareVirtualMachineFileLevelRestoreDestination : ManagementServer.Agent.Service.AgentService.VirtualMachineFileLevelRestoreDestination {
        
        private ManagementServer.Agent.Service.AgentService.VMwareHypervisor HypervisorField;
        
        private ManagementServer.Agent.Service.AgentService.VirtualObject VirtualDatacenterFolderPathField;
        
        private string VirtualDatastoreNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.VMwareHypervisor Hypervisor {
            get {
                return this.HypervisorField;
            }
            set {
                if ((object.ReferenceEquals(this.HypervisorField, value) != true)) {
                    this.HypervisorField = value;
                    this.RaisePropertyChanged("Hypervisor");
                }
            }
        }
        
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="HyperVVirtualMachineFileLevelRestoreDestination", Namespace="http://alsanix/managementserver")]
    public class HyperVVirtualMachineFileLevelRestoreDestination : ManagementServer.Agent.Service.AgentService.VirtualMachineFileLevelRestoreDestination {
        
        private ManagementServer.Agent.Service.AgentService.HyperVHypervisor HypervisorField;
        
        private string VhdFolderPathField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.HyperVHypervisor Hypervisor {
            get {
                return this.HypervisorField;
            }
            set {
                if ((object.ReferenceEquals(this.HypervisorField, value) != true)) {
                    this.HypervisorField = value;
                    this.RaisePropertyChanged("Hypervisor");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VhdFolderPath {
            get {
                return this.VhdFolderPathField;
            }
            set {
                if ((object.ReferenceEquals(this.VhdFolderPathField, value) != true)) {
                    this.VhdFolderPathField = value;
                    this.RaisePropertyChanged("VhdFolderPath");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualObject", Namespace="http://alsanix/managementserver")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VirtualMachine))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VMwareVirtualMachine))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.HyperVVirtualMachine))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VirtualFolder))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VirtualDatastore))]
    public class VirtualObject : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string NameField;
        
        private ManagementServer.Agent.Service.AgentService.VirtualObject ParentField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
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
        public ManagementServer.Agent.Service.AgentService.VirtualObject Parent {
            get {
                return this.ParentField;
            }
            set {
                if ((object.ReferenceEquals(this.ParentField, value) != true)) {
                    this.ParentField = value;
                    this.RaisePropertyChanged("Parent");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Hypervisor", Namespace="http://alsanix/managementserver")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.HyperVHypervisor))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VMwareHypervisor))]
    public class Hypervisor : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string AddressField;
        
        private System.Guid HypervisorIdField;
        
        private string NameField;
        
        private string PasswordField;
        
        private string UserNameField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Address {
            get {
                return this.AddressField;
            }
            set {
                if ((object.ReferenceEquals(this.AddressField, value) != true)) {
                    this.AddressField = value;
                    this.RaisePropertyChanged("Address");
                }
            }
        }
        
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
        public string Password {
            get {
                return this.PasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.PasswordField, value) != true)) {
                    this.PasswordField = value;
                    this.RaisePropertyChanged("Password");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserName {
            get {
                return this.UserNameField;
            }
            set {
                if ((object.ReferenceEquals(this.UserNameField, value) != true)) {
                    this.UserNameField = value;
                    this.RaisePropertyChanged("UserName");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachine", Namespace="http://alsanix/managementserver")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.VMwareVirtualMachine))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.HyperVVirtualMachine))]
    public class VirtualMachine : ManagementServer.Agent.Service.AgentService.VirtualObject {
        
        private System.Guid HypervisorIdField;
        
        private System.Guid VirtualMachineIdField;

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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid VirtualMachineId {
            get {
                return this.VirtualMachineIdField;
            }
            set {
                if ((this.VirtualMachineIdField.Equals(value) != true)) {
                    this.VirtualMachineIdField = value;
                    this.RaisePropertyChanged("VirtualMachineId");
                }
            }
        }
    }
}
