namespace ManagementServer.Agent.Service.AgentService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="agent_policy_settings", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.DataEntities")]
    [System.SerializableAttribute()]
    public partial class agent_policy_settings : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long AgentIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool BackupACLField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool BackupCompressFilesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool BackupDeviceDLMEnableField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool BackupEjectMediaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool BackupEmptyFoldersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool BackupEnableVSSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool BackupEncryptFilesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool BackupForceDatabaseFullField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte BackupTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool BackupVerifyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte BackupWriteModeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ChunkSizeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DRBaseImageFilePathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> DRImageTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DateAccessedEndField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DateAccessedStartField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DateCreatedEndField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DateCreatedStartField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DateModifiedEndField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DateModifiedStartField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EmailLogField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EmailLogAttachmentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> EmailRetriesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> EmailSMTPAuthenticateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EmailSMTPHostField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EmailSMTPPasswordField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> EmailSMTPPortField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EmailSMTPUserNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EmailSendCcField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EmailSendFromField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EmailSendNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EmailSendToField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> EmailTimeoutField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> EmailUseSslField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<byte> EncryptionTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<byte> ExcludeAttributesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExcludeMaskField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<long> FileSizeMaxField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<long> FileSizeMinField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IncludeMaskField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte LogNotifyOptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte LogWriteOptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NetworkCredentialsDomainField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NetworkCredentialsPasswordField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NetworkCredentialsUserField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PolicyIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool PrintLogField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RunAfterField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RunAsDomainField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool RunAsLoggedInField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RunAsPasswordField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RunAsUserField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RunBeforeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SecretKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte VirusActionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool VirusEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ManagementServer.Agent.Service.AgentService.agent_policies agent_policiesField;
        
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
        public long AgentId {
            get {
                return this.AgentIdField;
            }
            set {
                if ((this.AgentIdField.Equals(value) != true)) {
                    this.AgentIdField = value;
                    this.RaisePropertyChanged("AgentId");
                }
            }
        }
        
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
        public byte BackupType {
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
        public byte BackupWriteMode {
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
        public System.Nullable<byte> EncryptionType {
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
        public System.Nullable<byte> ExcludeAttributes {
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
        public byte LogNotifyOption {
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
        public byte LogWriteOption {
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
        public byte VirusAction {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.agent_policies agent_policies {
            get {
                return this.agent_policiesField;
            }
            set {
                if ((object.ReferenceEquals(this.agent_policiesField, value) != true)) {
                    this.agent_policiesField = value;
                    this.RaisePropertyChanged("agent_policies");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="agent_policy_selections", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.DataEntities")]
    [System.SerializableAttribute()]
    public partial class agent_policy_selections : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long AgentIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long AgentPolicySelectionIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PolicyIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SelectionTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ManagementServer.Agent.Service.AgentService.agent_policies agent_policiesField;
        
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
        public long AgentId {
            get {
                return this.AgentIdField;
            }
            set {
                if ((this.AgentIdField.Equals(value) != true)) {
                    this.AgentIdField = value;
                    this.RaisePropertyChanged("AgentId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long AgentPolicySelectionId {
            get {
                return this.AgentPolicySelectionIdField;
            }
            set {
                if ((this.AgentPolicySelectionIdField.Equals(value) != true)) {
                    this.AgentPolicySelectionIdField = value;
                    this.RaisePropertyChanged("AgentPolicySelectionId");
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.agent_policies agent_policies {
            get {
                return this.agent_policiesField;
            }
            set {
                if ((object.ReferenceEquals(this.agent_policiesField, value) != true)) {
                    this.agent_policiesField = value;
                    this.RaisePropertyChanged("agent_policies");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="policy_device", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.DataEntities")]
    [System.SerializableAttribute()]
    public partial class policy_device : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DevicePathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MediaNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PolicyIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SessionNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ManagementServer.Agent.Service.AgentService.policy policyField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.policy policy {
            get {
                return this.policyField;
            }
            set {
                if ((object.ReferenceEquals(this.policyField, value) != true)) {
                    this.policyField = value;
                    this.RaisePropertyChanged("policy");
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
