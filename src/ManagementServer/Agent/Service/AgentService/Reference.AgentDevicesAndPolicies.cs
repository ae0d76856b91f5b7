namespace ManagementServer.Agent.Service.AgentService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AgentDevice", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.AgentXspDevice))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.AgentNetworkDevice))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.AgentFtpDevice))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.AgentAmazonS3Device))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagementServer.Agent.Service.AgentService.AgentSystemDevice))]
    public class AgentDevice : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private long AgentDeviceIdField;
        
        private string DeviceStatusTypeField;
        
        private string FileSystemField;
        
        private System.Nullable<long> FreeSpaceField;
        
        private bool IsDeletedField;
        
        private string NameField;
        
        private System.Nullable<long> SizeField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long AgentDeviceId {
            get {
                return this.AgentDeviceIdField;
            }
            set {
                if ((this.AgentDeviceIdField.Equals(value) != true)) {
                    this.AgentDeviceIdField = value;
                    this.RaisePropertyChanged("AgentDeviceId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeviceStatusType {
            get {
                return this.DeviceStatusTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.DeviceStatusTypeField, value) != true)) {
                    this.DeviceStatusTypeField = value;
                    this.RaisePropertyChanged("DeviceStatusType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileSystem {
            get {
                return this.FileSystemField;
            }
            set {
                if ((object.ReferenceEquals(this.FileSystemField, value) != true)) {
                    this.FileSystemField = value;
                    this.RaisePropertyChanged("FileSystem");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<long> FreeSpace {
            get {
                return this.FreeSpaceField;
            }
            set {
                if ((this.FreeSpaceField.Equals(value) != true)) {
                    this.FreeSpaceField = value;
                    this.RaisePropertyChanged("FreeSpace");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDeleted {
            get {
                return this.IsDeletedField;
            }
            set {
                if ((this.IsDeletedField.Equals(value) != true)) {
                    this.IsDeletedField = value;
                    this.RaisePropertyChanged("IsDeleted");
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
        public System.Nullable<long> Size {
            get {
                return this.SizeField;
            }
            set {
                if ((this.SizeField.Equals(value) != true)) {
                    this.SizeField = value;
                    this.RaisePropertyChanged("Size");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="AgentXspDevice", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    public class AgentXspDevice : ManagementServer.Agent.Service.AgentService.AgentDevice {
        
        private string BackupDirField;
        
        private bool BandwidthLimitedField;
        
        private long BandwidthValueField;
        
        private long EncryptionTypeField;
        
        private bool ForceDESEncryptionField;
        
        private bool ForceSetSecretKeyField;
        
        private bool ForceUsePasswordForKeyField;
        
        private string IPAddressField;
        
        private string PasswordField;
        
        private string RootPathField;
        
        private bool SecretBlockBackupField;
        
        private string SecretKeyField;
        
        private string SecretKeyHintField;
        
        private bool SendDeletedFilesField;
        
        private long ServerPortField;
        
        private bool SpecifyCredentialsField;
        
        private bool SpecifySecretKeyField;
        
        private long ThrottleValueField;
        
        private string UserNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BackupDir {
            get {
                return this.BackupDirField;
            }
            set {
                if ((object.ReferenceEquals(this.BackupDirField, value) != true)) {
                    this.BackupDirField = value;
                    this.RaisePropertyChanged("BackupDir");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool BandwidthLimited {
            get {
                return this.BandwidthLimitedField;
            }
            set {
                if ((this.BandwidthLimitedField.Equals(value) != true)) {
                    this.BandwidthLimitedField = value;
                    this.RaisePropertyChanged("BandwidthLimited");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long BandwidthValue {
            get {
                return this.BandwidthValueField;
            }
            set {
                if ((this.BandwidthValueField.Equals(value) != true)) {
                    this.BandwidthValueField = value;
                    this.RaisePropertyChanged("BandwidthValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long EncryptionType {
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
        public bool ForceDESEncryption {
            get {
                return this.ForceDESEncryptionField;
            }
            set {
                if ((this.ForceDESEncryptionField.Equals(value) != true)) {
                    this.ForceDESEncryptionField = value;
                    this.RaisePropertyChanged("ForceDESEncryption");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ForceSetSecretKey {
            get {
                return this.ForceSetSecretKeyField;
            }
            set {
                if ((this.ForceSetSecretKeyField.Equals(value) != true)) {
                    this.ForceSetSecretKeyField = value;
                    this.RaisePropertyChanged("ForceSetSecretKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ForceUsePasswordForKey {
            get {
                return this.ForceUsePasswordForKeyField;
            }
            set {
                if ((this.ForceUsePasswordForKeyField.Equals(value) != true)) {
                    this.ForceUsePasswordForKeyField = value;
                    this.RaisePropertyChanged("ForceUsePasswordForKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IPAddress {
            get {
                return this.IPAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.IPAddressField, value) != true)) {
                    this.IPAddressField = value;
                    this.RaisePropertyChanged("IPAddress");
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
        public string RootPath {
            get {
                return this.RootPathField;
            }
            set {
                if ((object.ReferenceEquals(this.RootPathField, value) != true)) {
                    this.RootPathField = value;
                    this.RaisePropertyChanged("RootPath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SecretBlockBackup {
            get {
                return this.SecretBlockBackupField;
            }
            set {
                if ((this.SecretBlockBackupField.Equals(value) != true)) {
                    this.SecretBlockBackupField = value;
                    this.RaisePropertyChanged("SecretBlockBackup");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SecretKey {
            get {
                return this.SecretKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.SecretKeyField, value) != true)) {
                    this.SecretKeyField = value;
                    this.RaisePropertyChanged("SecretKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SecretKeyHint {
            get {
                return this.SecretKeyHintField;
            }
            set {
                if ((object.ReferenceEquals(this.SecretKeyHintField, value) != true)) {
                    this.SecretKeyHintField = value;
                    this.RaisePropertyChanged("SecretKeyHint");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SendDeletedFiles {
            get {
                return this.SendDeletedFilesField;
            }
            set {
                if ((this.SendDeletedFilesField.Equals(value) != true)) {
                    this.SendDeletedFilesField = value;
                    this.RaisePropertyChanged("SendDeletedFiles");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long ServerPort {
            get {
                return this.ServerPortField;
            }
            set {
                if ((this.ServerPortField.Equals(value) != true)) {
                    this.ServerPortField = value;
                    this.RaisePropertyChanged("ServerPort");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SpecifyCredentials {
            get {
                return this.SpecifyCredentialsField;
            }
            set {
                if ((this.SpecifyCredentialsField.Equals(value) != true)) {
                    this.SpecifyCredentialsField = value;
                    this.RaisePropertyChanged("SpecifyCredentials");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SpecifySecretKey {
            get {
                return this.SpecifySecretKeyField;
            }
            set {
                if ((this.SpecifySecretKeyField.Equals(value) != true)) {
                    this.SpecifySecretKeyField = value;
                    this.RaisePropertyChanged("SpecifySecretKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long ThrottleValue {
            get {
                return this.ThrottleValueField;
            }
            set {
                if ((this.ThrottleValueField.Equals(value) != true)) {
                    this.ThrottleValueField = value;
                    this.RaisePropertyChanged("ThrottleValue");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AgentNetworkDevice", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    public class AgentNetworkDevice : ManagementServer.Agent.Service.AgentService.AgentDevice {
        
        private string DomainField;
        
        private string PasswordField;
        
        private string PathField;
        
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AgentFtpDevice", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    public class AgentFtpDevice : ManagementServer.Agent.Service.AgentService.AgentDevice {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AgentAmazonS3Device", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    public class AgentAmazonS3Device : ManagementServer.Agent.Service.AgentService.AgentDevice {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AgentSystemDevice", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    public class AgentSystemDevice : ManagementServer.Agent.Service.AgentService.AgentDevice {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AgentSettings", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    public class AgentSettings : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private global::ALVONO.ApplicationInformation ApplicationInformationField;
        
        private ManagementServer.Agent.Service.AgentService.AgentDevice[] DevicesField;
        
        private ManagementServer.Agent.Service.AgentService.OperatingSystemInformation OperatingSystemInformationField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public global::ALVONO.ApplicationInformation ApplicationInformation {
            get {
                return this.ApplicationInformationField;
            }
            set {
                if ((object.ReferenceEquals(this.ApplicationInformationField, value) != true)) {
                    this.ApplicationInformationField = value;
                    this.RaisePropertyChanged("ApplicationInformation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.AgentDevice[] Devices {
            get {
                return this.DevicesField;
            }
            set {
                if ((object.ReferenceEquals(this.DevicesField, value) != true)) {
                    this.DevicesField = value;
                    this.RaisePropertyChanged("Devices");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.OperatingSystemInformation OperatingSystemInformation {
            get {
                return this.OperatingSystemInformationField;
            }
            set {
                if ((object.ReferenceEquals(this.OperatingSystemInformationField, value) != true)) {
                    this.OperatingSystemInformationField = value;
                    this.RaisePropertyChanged("OperatingSystemInformation");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="OperatingSystemInformation", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    public class OperatingSystemInformation : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int ArchitectureField;
        
        private string EditionField;
        
        private string NameField;
        
        private int PlatformIdField;
        
        private string ServicePackField;
        
        private string VersionField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Architecture {
            get {
                return this.ArchitectureField;
            }
            set {
                if ((this.ArchitectureField.Equals(value) != true)) {
                    this.ArchitectureField = value;
                    this.RaisePropertyChanged("Architecture");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Edition {
            get {
                return this.EditionField;
            }
            set {
                if ((object.ReferenceEquals(this.EditionField, value) != true)) {
                    this.EditionField = value;
                    this.RaisePropertyChanged("Edition");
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
        public int PlatformId {
            get {
                return this.PlatformIdField;
            }
            set {
                if ((this.PlatformIdField.Equals(value) != true)) {
                    this.PlatformIdField = value;
                    this.RaisePropertyChanged("PlatformId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ServicePack {
            get {
                return this.ServicePackField;
            }
            set {
                if ((object.ReferenceEquals(this.ServicePackField, value) != true)) {
                    this.ServicePackField = value;
                    this.RaisePropertyChanged("ServicePack");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Version {
            get {
                return this.VersionField;
            }
            set {
                if ((object.ReferenceEquals(this.VersionField, value) != true)) {
                    this.VersionField = value;
                    this.RaisePropertyChanged("Version");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="DeviceActionResult", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    public class DeviceActionResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string DeviceStatusField;
        
        private string DeviceStatusTypeField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeviceStatus {
            get {
                return this.DeviceStatusField;
            }
            set {
                if ((object.ReferenceEquals(this.DeviceStatusField, value) != true)) {
                    this.DeviceStatusField = value;
                    this.RaisePropertyChanged("DeviceStatus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeviceStatusType {
            get {
                return this.DeviceStatusTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.DeviceStatusTypeField, value) != true)) {
                    this.DeviceStatusTypeField = value;
                    this.RaisePropertyChanged("DeviceStatusType");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="CheckCredentialResult", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    public class CheckCredentialResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private bool IsValidField;
        
        private string MessageField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsValid {
            get {
                return this.IsValidField;
            }
            set {
                if ((this.IsValidField.Equals(value) != true)) {
                    this.IsValidField = value;
                    this.RaisePropertyChanged("IsValid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                if ((object.ReferenceEquals(this.MessageField, value) != true)) {
                    this.MessageField = value;
                    this.RaisePropertyChanged("Message");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="CallbackActionResult", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    public class CallbackActionResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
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
    [System.Runtime.Serialization.DataContractAttribute(Name="BackupDestinationObject", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    public class BackupDestinationObject : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private bool HasChildrenField;
        
        private string NameField;
        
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
        public bool HasChildren {
            get {
                return this.HasChildrenField;
            }
            set {
                if ((this.HasChildrenField.Equals(value) != true)) {
                    this.HasChildrenField = value;
                    this.RaisePropertyChanged("HasChildren");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="BackupSourceObject", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    public class BackupSourceObject : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.DateTime ModifiedField;
        
        private string NameField;
        
        private string PathField;
        
        private long SizeInBytesField;
        
        private ManagementServer.Agent.Service.AgentService.BackupSourceObjectType TypeField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime Modified {
            get {
                return this.ModifiedField;
            }
            set {
                if ((this.ModifiedField.Equals(value) != true)) {
                    this.ModifiedField = value;
                    this.RaisePropertyChanged("Modified");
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long SizeInBytes {
            get {
                return this.SizeInBytesField;
            }
            set {
                if ((this.SizeInBytesField.Equals(value) != true)) {
                    this.SizeInBytesField = value;
                    this.RaisePropertyChanged("SizeInBytes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.BackupSourceObjectType Type {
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
    [System.Runtime.Serialization.DataContractAttribute(Name="BackupPolicy", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    public class BackupPolicy : ManagementServer.Agent.Service.AgentService.BackupJob {
        
        private ManagementServer.Agent.Service.AgentService.BackupPolicyBasicData BasicDataField;
        
        private ManagementServer.Agent.Service.AgentService.CustomSelection CustomSelectionField;
        
        private ManagementServer.Agent.Service.AgentService.BackupPolicyDevice DeviceField;
        
        private ManagementServer.Agent.Service.AgentService.BackupPolicySchedule ScheduleField;
        
        private ManagementServer.Agent.Service.AgentService.BackupPolicySelection[] SelectionsField;
        
        private ManagementServer.Agent.Service.AgentService.BackupPolicySetting SettingsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.BackupPolicyBasicData BasicData {
            get {
                return this.BasicDataField;
            }
            set {
                if ((object.ReferenceEquals(this.BasicDataField, value) != true)) {
                    this.BasicDataField = value;
                    this.RaisePropertyChanged("BasicData");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.CustomSelection CustomSelection {
            get {
                return this.CustomSelectionField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomSelectionField, value) != true)) {
                    this.CustomSelectionField = value;
                    this.RaisePropertyChanged("CustomSelection");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.BackupPolicyDevice Device {
            get {
                return this.DeviceField;
            }
            set {
                if ((object.ReferenceEquals(this.DeviceField, value) != true)) {
                    this.DeviceField = value;
                    this.RaisePropertyChanged("Device");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.BackupPolicySchedule Schedule {
            get {
                return this.ScheduleField;
            }
            set {
                if ((object.ReferenceEquals(this.ScheduleField, value) != true)) {
                    this.ScheduleField = value;
                    this.RaisePropertyChanged("Schedule");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.BackupPolicySelection[] Selections {
            get {
                return this.SelectionsField;
            }
            set {
                if ((object.ReferenceEquals(this.SelectionsField, value) != true)) {
                    this.SelectionsField = value;
                    this.RaisePropertyChanged("Selections");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.BackupPolicySetting Settings {
            get {
                return this.SettingsField;
            }
            set {
                if ((object.ReferenceEquals(this.SettingsField, value) != true)) {
                    this.SettingsField = value;
                    this.RaisePropertyChanged("Settings");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BackupPolicyBasicData", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    public class BackupPolicyBasicData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.DateTime CreationDateField;
        
        private System.DateTime LastModifiedField;
        
        private string OwnerNameField;
        
        private string PolicyDescriptionField;
        
        private long PolicyIdField;
        
        private string PolicyNameField;
        
        private int PolicySelectionTypeField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CreationDate {
            get {
                return this.CreationDateField;
            }
            set {
                if ((this.CreationDateField.Equals(value) != true)) {
                    this.CreationDateField = value;
                    this.RaisePropertyChanged("CreationDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastModified {
            get {
                return this.LastModifiedField;
            }
            set {
                if ((this.LastModifiedField.Equals(value) != true)) {
                    this.LastModifiedField = value;
                    this.RaisePropertyChanged("LastModified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OwnerName {
            get {
                return this.OwnerNameField;
            }
            set {
                if ((object.ReferenceEquals(this.OwnerNameField, value) != true)) {
                    this.OwnerNameField = value;
                    this.RaisePropertyChanged("OwnerName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PolicyDescription {
            get {
                return this.PolicyDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.PolicyDescriptionField, value) != true)) {
                    this.PolicyDescriptionField = value;
                    this.RaisePropertyChanged("PolicyDescription");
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
        public string PolicyName {
            get {
                return this.PolicyNameField;
            }
            set {
                if ((object.ReferenceEquals(this.PolicyNameField, value) != true)) {
                    this.PolicyNameField = value;
                    this.RaisePropertyChanged("PolicyName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PolicySelectionType {
            get {
                return this.PolicySelectionTypeField;
            }
            set {
                if ((this.PolicySelectionTypeField.Equals(value) != true)) {
                    this.PolicySelectionTypeField = value;
                    this.RaisePropertyChanged("PolicySelectionType");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="BackupPolicySelection", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    public class BackupPolicySelection : ManagementServer.Agent.Service.AgentService.BasePolicySelection {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomSelection", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    public class CustomSelection : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private long CustomSelectionIdField;
        
        private string ExcludeMaskField;
        
        private string IncludeMaskField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long CustomSelectionId {
            get {
                return this.CustomSelectionIdField;
            }
            set {
                if ((this.CustomSelectionIdField.Equals(value) != true)) {
                    this.CustomSelectionIdField = value;
                    this.RaisePropertyChanged("CustomSelectionId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExcludeMask {
            get {
                return this.ExcludeMaskField;
            }
            set {
                if ((object.ReferenceEquals(this.ExcludeMaskField, value) != true)) {
                    this.ExcludeMaskField = value;
                    this.RaisePropertyChanged("ExcludeMask");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IncludeMask {
            get {
                return this.IncludeMaskField;
            }
            set {
                if ((object.ReferenceEquals(this.IncludeMaskField, value) != true)) {
                    this.IncludeMaskField = value;
                    this.RaisePropertyChanged("IncludeMask");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="RestorePolicy", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    public class RestorePolicy : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private ManagementServer.Agent.Service.AgentService.RestoreMedia MediaField;
        
        private ManagementServer.Agent.Service.AgentService.BasePolicySelection[] SelectionsField;
        
        private string SessionNameField;
        
        private ManagementServer.Agent.Service.AgentService.RestorePolicySettings SettingsField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.RestoreMedia Media {
            get {
                return this.MediaField;
            }
            set {
                if ((object.ReferenceEquals(this.MediaField, value) != true)) {
                    this.MediaField = value;
                    this.RaisePropertyChanged("Media");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.BasePolicySelection[] Selections {
            get {
                return this.SelectionsField;
            }
            set {
                if ((object.ReferenceEquals(this.SelectionsField, value) != true)) {
                    this.SelectionsField = value;
                    this.RaisePropertyChanged("Selections");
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.RestorePolicySettings Settings {
            get {
                return this.SettingsField;
            }
            set {
                if ((object.ReferenceEquals(this.SettingsField, value) != true)) {
                    this.SettingsField = value;
                    this.RaisePropertyChanged("Settings");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="custom_selection_paths", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.DataEntities")]
    [System.SerializableAttribute()]
    public partial class custom_selection_paths : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string SelectionPathField;
        
        private string SelectionTypeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SelectionPath {
            get {
                return this.SelectionPathField;
            }
            set {
                if ((object.ReferenceEquals(this.SelectionPathField, value) != true)) {
                    this.SelectionPathField = value;
                    this.RaisePropertyChanged("SelectionPath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SelectionType {
            get {
                return this.SelectionTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.SelectionTypeField, value) != true)) {
                    this.SelectionTypeField = value;
                    this.RaisePropertyChanged("SelectionType");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="job_history", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.DataEntities")]
    [System.SerializableAttribute()]
    public partial class job_history : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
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
    [System.Runtime.Serialization.DataContractAttribute(Name="agent_policies", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.DataEntities")]
    [System.SerializableAttribute()]
    public partial class agent_policies : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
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
    [System.Runtime.Serialization.DataContractAttribute(Name="group_policies", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.DataEntities")]
    [System.SerializableAttribute()]
    public partial class group_policies : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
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
    [System.Runtime.Serialization.DataContractAttribute(Name="policy", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.DataEntities")]
    [System.SerializableAttribute()]
    public partial class policy : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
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
}
