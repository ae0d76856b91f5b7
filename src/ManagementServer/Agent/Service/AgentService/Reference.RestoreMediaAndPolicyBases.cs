namespace ManagementServer.Agent.Service.AgentService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="NetworkPath", Namespace="http://alsanix/managementserver")]
    public class NetworkPath : ManagementServer.Agent.Service.AgentService.FileSystemPath {
        
        private string PasswordField;
        
        private string UserNameField;
        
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

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RestoreMedia", Namespace="http://alsanix/managementserver")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualMachineRestoreMedia))]
    public class RestoreMedia : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Nullable<System.DateTime> CreatedOnField;
        
        private string DeviceLocationField;
        
        private bool IsProtectedField;
        
        private string MediaField;
        
        private System.Nullable<long> TotalBytesField;
        
        private System.Nullable<long> TotalFilesField;
        
        private ManagementServer.Agent.Service.AgentService.RestoreMediaType TypeField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> CreatedOn {
            get {
                return this.CreatedOnField;
            }
            set {
                if ((this.CreatedOnField.Equals(value) != true)) {
                    this.CreatedOnField = value;
                    this.RaisePropertyChanged("CreatedOn");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeviceLocation {
            get {
                return this.DeviceLocationField;
            }
            set {
                if ((object.ReferenceEquals(this.DeviceLocationField, value) != true)) {
                    this.DeviceLocationField = value;
                    this.RaisePropertyChanged("DeviceLocation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsProtected {
            get {
                return this.IsProtectedField;
            }
            set {
                if ((this.IsProtectedField.Equals(value) != true)) {
                    this.IsProtectedField = value;
                    this.RaisePropertyChanged("IsProtected");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Media {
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
        public System.Nullable<long> TotalBytes {
            get {
                return this.TotalBytesField;
            }
            set {
                if ((this.TotalBytesField.Equals(value) != true)) {
                    this.TotalBytesField = value;
                    this.RaisePropertyChanged("TotalBytes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<long> TotalFiles {
            get {
                return this.TotalFilesField;
            }
            set {
                if ((this.TotalFilesField.Equals(value) != true)) {
                    this.TotalFilesField = value;
                    this.RaisePropertyChanged("TotalFiles");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.RestoreMediaType Type {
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
    [System.Runtime.Serialization.DataContractAttribute(Name="RestorePolicySettings", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    public class RestorePolicySettings : BasePolicySettings {
        
        private bool RestoreACLField;
        
        private bool RestoreEmptyFoldersField;
        
        private ManagementServer.Agent.Service.AgentService.OverWriteMode RestoreFileExistField;
        
        private ManagementServer.Agent.Service.AgentService.RestoreFinalizeDatabase RestoreFinalizeField;
        
        private ManagementServer.Agent.Service.AgentService.RestoreLocation RestoreLocationField;
        
        private string RestoreRedirectField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RestoreACL {
            get {
                return this.RestoreACLField;
            }
            set {
                if ((this.RestoreACLField.Equals(value) != true)) {
                    this.RestoreACLField = value;
                    this.RaisePropertyChanged("RestoreACL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RestoreEmptyFolders {
            get {
                return this.RestoreEmptyFoldersField;
            }
            set {
                if ((this.RestoreEmptyFoldersField.Equals(value) != true)) {
                    this.RestoreEmptyFoldersField = value;
                    this.RaisePropertyChanged("RestoreEmptyFolders");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.OverWriteMode RestoreFileExist {
            get {
                return this.RestoreFileExistField;
            }
            set {
                if ((this.RestoreFileExistField.Equals(value) != true)) {
                    this.RestoreFileExistField = value;
                    this.RaisePropertyChanged("RestoreFileExist");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.RestoreFinalizeDatabase RestoreFinalize {
            get {
                return this.RestoreFinalizeField;
            }
            set {
                if ((this.RestoreFinalizeField.Equals(value) != true)) {
                    this.RestoreFinalizeField = value;
                    this.RaisePropertyChanged("RestoreFinalize");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.RestoreLocation RestoreLocation {
            get {
                return this.RestoreLocationField;
            }
            set {
                if ((this.RestoreLocationField.Equals(value) != true)) {
                    this.RestoreLocationField = value;
                    this.RaisePropertyChanged("RestoreLocation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RestoreRedirect {
            get {
                return this.RestoreRedirectField;
            }
            set {
                if ((object.ReferenceEquals(this.RestoreRedirectField, value) != true)) {
                    this.RestoreRedirectField = value;
                    this.RaisePropertyChanged("RestoreRedirect");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BasePolicySelection", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BackupPolicySelection))]
    public class BasePolicySelection : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        public const string Include = "+";
        
        public const string Exclude = "-";
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string PathField;
        
        private string SelectionTypeField;
        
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
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineRestoreMedia", Namespace="http://alsanix/managementserver")]
    public class VirtualMachineRestoreMedia : RestoreMedia {
        
        private System.Guid BackupJobIdField;
        
        private string BackupJobNameField;
        
        private VirtualMachine BackupSourceField;
        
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
        public string BackupJobName {
            get {
                return this.BackupJobNameField;
            }
            set {
                if ((object.ReferenceEquals(this.BackupJobNameField, value) != true)) {
                    this.BackupJobNameField = value;
                    this.RaisePropertyChanged("BackupJobName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public VirtualMachine BackupSource {
            get {
                return this.BackupSourceField;
            }
            set {
                if ((object.ReferenceEquals(this.BackupSourceField, value) != true)) {
                    this.BackupSourceField = value;
                    this.RaisePropertyChanged("BackupSource");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BasePolicySettings", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.Service.BLL")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BackupPolicySetting))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RestorePolicySettings))]
    public class BasePolicySettings : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Nullable<System.DateTime> DateAccessedEndField;
        
        private System.Nullable<System.DateTime> DateAccessedStartField;
        
        private System.Nullable<System.DateTime> DateCreatedEndField;
        
        private System.Nullable<System.DateTime> DateCreatedStartField;
        
        private System.Nullable<System.DateTime> DateModifiedEndField;
        
        private System.Nullable<System.DateTime> DateModifiedStartField;
        
        private bool EmailLogField;
        
        private bool EmailLogAttachmentField;
        
        private System.Nullable<int> EmailRetriesField;
        
        private System.Nullable<bool> EmailSMTPAuthenticateField;
        
        private string EmailSMTPHostField;
        
        private string EmailSMTPPasswordField;
        
        private System.Nullable<int> EmailSMTPPortField;
        
        private string EmailSMTPUserNameField;
        
        private string EmailSendCcField;
        
        private string EmailSendFromField;
        
        private string EmailSendNameField;
        
        private string EmailSendToField;
        
        private System.Nullable<int> EmailTimeoutField;
        
        private System.Nullable<bool> EmailUseSslField;
        
        private System.Nullable<ManagementServer.Agent.Service.AgentService.ExcludeAttributes> ExcludeAttributesField;
        
        private string ExcludeMaskField;
        
        private System.Nullable<long> FileSizeMaxField;
        
        private System.Nullable<long> FileSizeMinField;
        
        private string IncludeMaskField;
        
        private ManagementServer.Agent.Service.AgentService.LogNotifyOption LogNotifyOptionField;
        
        private ManagementServer.Agent.Service.AgentService.LogMode LogWriteOptionField;
        
        private string NetworkCredentialsDomainField;
        
        private string NetworkCredentialsPasswordField;
        
        private string NetworkCredentialsUserField;
        
        private bool PrintLogField;
        
        private string RunAfterField;
        
        private string RunAsDomainField;
        
        private bool RunAsLoggedInField;
        
        private string RunAsPasswordField;
        
        private string RunAsUserField;
        
        private string RunBeforeField;
        
        private string SecretKeyField;
        
        private ManagementServer.Agent.Service.AgentService.VirusInfectedFileAction VirusActionField;
        
        private bool VirusEnabledField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DateAccessedEnd {
            get {
                return this.DateAccessedEndField;
            }
            set {
                if ((this.DateAccessedEndField.Equals(value) != true)) {
                    this.DateAccessedEndField = value;
                    this.RaisePropertyChanged("DateAccessedEnd");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DateAccessedStart {
            get {
                return this.DateAccessedStartField;
            }
            set {
                if ((this.DateAccessedStartField.Equals(value) != true)) {
                    this.DateAccessedStartField = value;
                    this.RaisePropertyChanged("DateAccessedStart");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DateCreatedEnd {
            get {
                return this.DateCreatedEndField;
            }
            set {
                if ((this.DateCreatedEndField.Equals(value) != true)) {
                    this.DateCreatedEndField = value;
                    this.RaisePropertyChanged("DateCreatedEnd");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DateCreatedStart {
            get {
                return this.DateCreatedStartField;
            }
            set {
                if ((this.DateCreatedStartField.Equals(value) != true)) {
                    this.DateCreatedStartField = value;
                    this.RaisePropertyChanged("DateCreatedStart");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DateModifiedEnd {
            get {
                return this.DateModifiedEndField;
            }
            set {
                if ((this.DateModifiedEndField.Equals(value) != true)) {
                    this.DateModifiedEndField = value;
                    this.RaisePropertyChanged("DateModifiedEnd");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DateModifiedStart {
            get {
                return this.DateModifiedStartField;
            }
            set {
                if ((this.DateModifiedStartField.Equals(value) != true)) {
                    this.DateModifiedStartField = value;
                    this.RaisePropertyChanged("DateModifiedStart");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EmailLog {
            get {
                return this.EmailLogField;
            }
            set {
                if ((this.EmailLogField.Equals(value) != true)) {
                    this.EmailLogField = value;
                    this.RaisePropertyChanged("EmailLog");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EmailLogAttachment {
            get {
                return this.EmailLogAttachmentField;
            }
            set {
                if ((this.EmailLogAttachmentField.Equals(value) != true)) {
                    this.EmailLogAttachmentField = value;
                    this.RaisePropertyChanged("EmailLogAttachment");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> EmailRetries {
            get {
                return this.EmailRetriesField;
            }
            set {
                if ((this.EmailRetriesField.Equals(value) != true)) {
                    this.EmailRetriesField = value;
                    this.RaisePropertyChanged("EmailRetries");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> EmailSMTPAuthenticate {
            get {
                return this.EmailSMTPAuthenticateField;
            }
            set {
                if ((this.EmailSMTPAuthenticateField.Equals(value) != true)) {
                    this.EmailSMTPAuthenticateField = value;
                    this.RaisePropertyChanged("EmailSMTPAuthenticate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EmailSMTPHost {
            get {
                return this.EmailSMTPHostField;
            }
            set {
                if ((object.ReferenceEquals(this.EmailSMTPHostField, value) != true)) {
                    this.EmailSMTPHostField = value;
                    this.RaisePropertyChanged("EmailSMTPHost");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EmailSMTPPassword {
            get {
                return this.EmailSMTPPasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.EmailSMTPPasswordField, value) != true)) {
                    this.EmailSMTPPasswordField = value;
                    this.RaisePropertyChanged("EmailSMTPPassword");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> EmailSMTPPort {
            get {
                return this.EmailSMTPPortField;
            }
            set {
                if ((this.EmailSMTPPortField.Equals(value) != true)) {
                    this.EmailSMTPPortField = value;
                    this.RaisePropertyChanged("EmailSMTPPort");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EmailSMTPUserName {
            get {
                return this.EmailSMTPUserNameField;
            }
            set {
                if ((object.ReferenceEquals(this.EmailSMTPUserNameField, value) != true)) {
                    this.EmailSMTPUserNameField = value;
                    this.RaisePropertyChanged("EmailSMTPUserName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EmailSendCc {
            get {
                return this.EmailSendCcField;
            }
            set {
                if ((object.ReferenceEquals(this.EmailSendCcField, value) != true)) {
                    this.EmailSendCcField = value;
                    this.RaisePropertyChanged("EmailSendCc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EmailSendFrom {
            get {
                return this.EmailSendFromField;
            }
            set {
                if ((object.ReferenceEquals(this.EmailSendFromField, value) != true)) {
                    this.EmailSendFromField = value;
                    this.RaisePropertyChanged("EmailSendFrom");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EmailSendName {
            get {
                return this.EmailSendNameField;
            }
            set {
                if ((object.ReferenceEquals(this.EmailSendNameField, value) != true)) {
                    this.EmailSendNameField = value;
                    this.RaisePropertyChanged("EmailSendName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EmailSendTo {
            get {
                return this.EmailSendToField;
            }
            set {
                if ((object.ReferenceEquals(this.EmailSendToField, value) != true)) {
                    this.EmailSendToField = value;
                    this.RaisePropertyChanged("EmailSendTo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> EmailTimeout {
            get {
                return this.EmailTimeoutField;
            }
            set {
                if ((this.EmailTimeoutField.Equals(value) != true)) {
                    this.EmailTimeoutField = value;
                    this.RaisePropertyChanged("EmailTimeout");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> EmailUseSsl {
            get {
                return this.EmailUseSslField;
            }
            set {
                if ((this.EmailUseSslField.Equals(value) != true)) {
                    this.EmailUseSslField = value;
                    this.RaisePropertyChanged("EmailUseSsl");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<ManagementServer.Agent.Service.AgentService.ExcludeAttributes> ExcludeAttributes {
            get {
                return this.ExcludeAttributesField;
            }
            set {
                if ((this.ExcludeAttributesField.Equals(value) != true)) {
                    this.ExcludeAttributesField = value;
                    this.RaisePropertyChanged("ExcludeAttributes");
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
        public System.Nullable<long> FileSizeMax {
            get {
                return this.FileSizeMaxField;
            }
            set {
                if ((this.FileSizeMaxField.Equals(value) != true)) {
                    this.FileSizeMaxField = value;
                    this.RaisePropertyChanged("FileSizeMax");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<long> FileSizeMin {
            get {
                return this.FileSizeMinField;
            }
            set {
                if ((this.FileSizeMinField.Equals(value) != true)) {
                    this.FileSizeMinField = value;
                    this.RaisePropertyChanged("FileSizeMin");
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.LogNotifyOption LogNotifyOption {
            get {
                return this.LogNotifyOptionField;
            }
            set {
                if ((this.LogNotifyOptionField.Equals(value) != true)) {
                    this.LogNotifyOptionField = value;
                    this.RaisePropertyChanged("LogNotifyOption");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.LogMode LogWriteOption {
            get {
                return this.LogWriteOptionField;
            }
            set {
                if ((this.LogWriteOptionField.Equals(value) != true)) {
                    this.LogWriteOptionField = value;
                    this.RaisePropertyChanged("LogWriteOption");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NetworkCredentialsDomain {
            get {
                return this.NetworkCredentialsDomainField;
            }
            set {
                if ((object.ReferenceEquals(this.NetworkCredentialsDomainField, value) != true)) {
                    this.NetworkCredentialsDomainField = value;
                    this.RaisePropertyChanged("NetworkCredentialsDomain");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NetworkCredentialsPassword {
            get {
                return this.NetworkCredentialsPasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.NetworkCredentialsPasswordField, value) != true)) {
                    this.NetworkCredentialsPasswordField = value;
                    this.RaisePropertyChanged("NetworkCredentialsPassword");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NetworkCredentialsUser {
            get {
                return this.NetworkCredentialsUserField;
            }
            set {
                if ((object.ReferenceEquals(this.NetworkCredentialsUserField, value) != true)) {
                    this.NetworkCredentialsUserField = value;
                    this.RaisePropertyChanged("NetworkCredentialsUser");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool PrintLog {
            get {
                return this.PrintLogField;
            }
            set {
                if ((this.PrintLogField.Equals(value) != true)) {
                    this.PrintLogField = value;
                    this.RaisePropertyChanged("PrintLog");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RunAfter {
            get {
                return this.RunAfterField;
            }
            set {
                if ((object.ReferenceEquals(this.RunAfterField, value) != true)) {
                    this.RunAfterField = value;
                    this.RaisePropertyChanged("RunAfter");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RunAsDomain {
            get {
                return this.RunAsDomainField;
            }
            set {
                if ((object.ReferenceEquals(this.RunAsDomainField, value) != true)) {
                    this.RunAsDomainField = value;
                    this.RaisePropertyChanged("RunAsDomain");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RunAsLoggedIn {
            get {
                return this.RunAsLoggedInField;
            }
            set {
                if ((this.RunAsLoggedInField.Equals(value) != true)) {
                    this.RunAsLoggedInField = value;
                    this.RaisePropertyChanged("RunAsLoggedIn");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RunAsPassword {
            get {
                return this.RunAsPasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.RunAsPasswordField, value) != true)) {
                    this.RunAsPasswordField = value;
                    this.RaisePropertyChanged("RunAsPassword");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RunAsUser {
            get {
                return this.RunAsUserField;
            }
            set {
                if ((object.ReferenceEquals(this.RunAsUserField, value) != true)) {
                    this.RunAsUserField = value;
                    this.RaisePropertyChanged("RunAsUser");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RunBefore {
            get {
                return this.RunBeforeField;
            }
            set {
                if ((object.ReferenceEquals(this.RunBeforeField, value) != true)) {
                    this.RunBeforeField = value;
                    this.RaisePropertyChanged("RunBefore");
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
        public ManagementServer.Agent.Service.AgentService.VirusInfectedFileAction VirusAction {
            get {
                return this.VirusActionField;
            }
            set {
                if ((this.VirusActionField.Equals(value) != true)) {
                    this.VirusActionField = value;
                    this.RaisePropertyChanged("VirusAction");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool VirusEnabled {
            get {
                return this.VirusEnabledField;
            }
            set {
                if ((this.VirusEnabledField.Equals(value) != true)) {
                    this.VirusEnabledField = value;
                    this.RaisePropertyChanged("VirusEnabled");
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
}
