namespace ManagementServer.Agent.Service.AgentService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="group_policy_schedule", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.DataEntities")]
    [System.SerializableAttribute()]
    public partial class group_policy_schedule : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Nullable<byte> DayOfMonthField;
        
        private System.Nullable<byte> DaysOfWeekField;
        
        private System.DateTime FirstRunDateTimeField;
        
        private long GroupIdField;
        
        private System.Nullable<int> IntervalDaysField;
        
        private System.Nullable<int> IntervalHoursField;
        
        private System.Nullable<int> IntervalMinutesField;
        
        private System.Nullable<int> IntervalMonthsField;
        
        private System.Nullable<int> IntervalSecondsField;
        
        private System.Nullable<int> IntervalWeeksField;
        
        private int MaximumRuntimeMinutesField;
        
        private long PolicyIdField;
        
        private bool RandomizeField;
        
        private System.Nullable<int> RandomizeRangeField;
        
        private byte ScheduleTypeField;
        
        private ManagementServer.Agent.Service.AgentService.group_policies group_policiesField;
        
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
        public System.Nullable<byte> DaysOfWeek {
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
        public long GroupId {
            get {
                return this.GroupIdField;
            }
            set {
                if ((this.GroupIdField.Equals(value) != true)) {
                    this.GroupIdField = value;
                    this.RaisePropertyChanged("GroupId");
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
        public System.Nullable<int> RandomizeRange {
            get {
                return this.RandomizeRangeField;
            }
            set {
                if ((this.RandomizeRangeField.Equals(value) != true)) {
                    this.RandomizeRangeField = value;
                    this.RaisePropertyChanged("RandomizeRange");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte ScheduleType {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.group_policies group_policies {
            get {
                return this.group_policiesField;
            }
            set {
                if ((object.ReferenceEquals(this.group_policiesField, value) != true)) {
                    this.group_policiesField = value;
                    this.RaisePropertyChanged("group_policies");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="group_policy_settings", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.DataEntities")]
    [System.SerializableAttribute()]
    public partial class group_policy_settings : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private bool BackupACLField;
        
        private bool BackupCompressFilesField;
        
        private bool BackupDeviceDLMEnableField;
        
        private bool BackupEjectMediaField;
        
        private bool BackupEmptyFoldersField;
        
        private bool BackupEnableVSSField;
        
        private bool BackupEncryptFilesField;
        
        private bool BackupForceDatabaseFullField;
        
        private byte BackupTypeField;
        
        private bool BackupVerifyField;
        
        private byte BackupWriteModeField;
        
        private int ChunkSizeField;
        
        private string DRBaseImageFilePathField;
        
        private System.Nullable<int> DRImageTypeField;
        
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
        
        private System.Nullable<byte> EncryptionTypeField;
        
        private System.Nullable<byte> ExcludeAttributesField;
        
        private string ExcludeMaskField;
        
        private System.Nullable<long> FileSizeMaxField;
        
        private System.Nullable<long> FileSizeMinField;
        
        private long GroupIdField;
        
        private string IncludeMaskField;
        
        private byte LogNotifyOptionField;
        
        private byte LogWriteOptionField;
        
        private string NetworkCredentialsDomainField;
        
        private string NetworkCredentialsPasswordField;
        
        private string NetworkCredentialsUserField;
        
        private long PolicyIdField;
        
        private bool PrintLogField;
        
        private string RunAfterField;
        
        private string RunAsDomainField;
        
        private bool RunAsLoggedInField;
        
        private string RunAsPasswordField;
        
        private string RunAsUserField;
        
        private string RunBeforeField;
        
        private string SecretKeyField;
        
        private byte VirusActionField;
        
        private bool VirusEnabledField;
        
        private ManagementServer.Agent.Service.AgentService.group_policies group_policiesField;
        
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
        public long GroupId {
            get {
                return this.GroupIdField;
            }
            set {
                if ((this.GroupIdField.Equals(value) != true)) {
                    this.GroupIdField = value;
                    this.RaisePropertyChanged("GroupId");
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
        public ManagementServer.Agent.Service.AgentService.group_policies group_policies {
            get {
                return this.group_policiesField;
            }
            set {
                if ((object.ReferenceEquals(this.group_policiesField, value) != true)) {
                    this.group_policiesField = value;
                    this.RaisePropertyChanged("group_policies");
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
