/*
 * Defines three serializable classes that carry a policy's schedule, its settings and its selected
 * paths. Each class keeps private backing fields and exposes them through properties marked as
 * data members. A setter stores a value and raises PropertyChanged only when the new value differs
 * from the stored one. Value-typed and nullable members are compared with Equals, while strings
 * and the policy link are compared by reference. Every class also keeps an ExtensionData bag, so
 * that members the serializer does not recognise survive a read-then-write round trip. The classes
 * share no state, and each ties back to a policy through both a PolicyId number and a policy
 * object, which nothing here keeps in step.
 */
namespace ManagementServer.Agent.Service.AgentService {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="policy_schedule", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.DataEntities")]
    public partial class policy_schedule : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Holds members from incoming data that match no property of this class, which the
        /// DataContractSerializer places here through IExtensibleDataObject. It stays null until
        /// such data arrives, and it is written back out on the next serialization, so unknown
        /// members are not silently dropped.
        /// </summary>
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// Nullable, so null stands for "not set", as distinct from 0. As a byte it can hold only 0
        /// to 255, and no day range is checked here, so a value such as 40 is stored as given.
        /// </summary>
        private System.Nullable<byte> DayOfMonthField;
        
        /// <summary>
        /// Kept as a single raw byte. This class gives the value no meaning; it only stores it and
        /// reports changes to it.
        /// </summary>
        private System.Nullable<byte> DaysOfWeekField;
        
        /// <summary>
        /// Not nullable. If the member is missing from incoming data, the field keeps
        /// default(DateTime), which is DateTime.MinValue, instead of becoming null.
        /// </summary>
        private System.DateTime FirstRunDateTimeField;
        
        /// <summary>
        /// This is the first of six nullable interval fields (days, hours, minutes, months,
        /// seconds, weeks). Nothing here requires that only one of them is set, or that any value
        /// is positive, so every combination, including negative numbers, is stored as given.
        /// </summary>
        private System.Nullable<int> IntervalDaysField;
        
        private System.Nullable<int> IntervalHoursField;
        
        private System.Nullable<int> IntervalMinutesField;
        
        private System.Nullable<int> IntervalMonthsField;
        
        private System.Nullable<int> IntervalSecondsField;
        
        private System.Nullable<int> IntervalWeeksField;
        
        /// <summary>
        /// A plain int, unlike the nullable intervals, so a member that was absent and one that was
        /// sent as 0 both read back as 0.
        /// </summary>
        private int MaximumRuntimeMinutesField;
        
        /// <summary>
        /// A plain copy of the owning policy's id. It is not derived from policyField and is not
        /// updated when that reference changes.
        /// </summary>
        private long PolicyIdField;
        
        /// <summary>
        /// Randomize and RandomizeRange are independent. Randomize can be true while the range is
        /// null, and a range can be present while Randomize is false; this class accepts both.
        /// </summary>
        private bool RandomizeField;
        
        private System.Nullable<int> RandomizeRangeField;
        
        /// <summary>
        /// A raw byte. No set of allowed values is enforced here.
        /// </summary>
        private byte ScheduleTypeField;
        
        /// <summary>
        /// A reference to the owning policy object, held beside PolicyId. During serialization it
        /// is written out as a nested member, not as an id.
        /// </summary>
        private ManagementServer.Agent.Service.AgentService.policy policyField;
        
        /// <summary>
        /// Unlike the data-member setters, this setter has no change check and raises no
        /// PropertyChanged, so replacing the extension bag is invisible to subscribers.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// With no arguments, the member is serialized under the property's own name and is
        /// optional when read. It is also written even when it holds its default value. Members
        /// without an Order are laid out alphabetically by name, so renaming a property changes
        /// both the wire name and its position.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<byte> DayOfMonth {
            get {
                return this.DayOfMonthField;
            }
            set {
                // Nullable<byte>.Equals compares the boxed value. For example, null over null
                // counts as equal and raises nothing, 5 over null differs and raises, and 5 over 5
                // is skipped.
                if ((this.DayOfMonthField.Equals(value) != true)) {
                    this.DayOfMonthField = value;
                    // The field is assigned before the event fires, so a handler that reads
                    // DayOfMonth sees the new value.
                    this.RaisePropertyChanged("DayOfMonth");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        /// <summary>
        /// When the DataContractSerializer reads an instance, it assigns values through these
        /// setters. No handler can be attached to a fresh object at that point, so deserialization
        /// itself raises no events.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime FirstRunDateTime {
            get {
                return this.FirstRunDateTimeField;
            }
            set {
                // DateTime.Equals compares ticks only and ignores Kind. For example, assigning a
                // Utc value with the same ticks as a stored Local value counts as "no change", so
                // the stored value keeps its old Kind and no event is raised.
                if ((this.FirstRunDateTimeField.Equals(value) != true)) {
                    this.FirstRunDateTimeField = value;
                    this.RaisePropertyChanged("FirstRunDateTime");
                }
            }
        }
        
        /// <summary>
        /// Each interval setter follows the same pattern. For example, setting IntervalDays to 7 on
        /// a new instance moves the field from null to 7 and raises "IntervalDays", while setting 7
        /// again does nothing.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> IntervalDays {
            get {
                return this.IntervalDaysField;
            }
            set {
                // A value of null, as from a cleared input, is a real change from any number and
                // raises the event. Setting null over null does not.
                if ((this.IntervalDaysField.Equals(value) != true)) {
                    this.IntervalDaysField = value;
                    this.RaisePropertyChanged("IntervalDays");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        /// <summary>
        /// On a new instance the field already holds 0, so assigning 0 raises nothing, and only a
        /// non-zero value first reports a change.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        /// <summary>
        /// The same id can appear here and in the sibling classes. Each class keeps its own copy,
        /// and nothing links them.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool Randomize {
            get {
                return this.RandomizeField;
            }
            set {
                // The field starts as false, so assigning false to a new instance raises no event,
                // and the first notification comes from setting true.
                if ((this.RandomizeField.Equals(value) != true)) {
                    this.RandomizeField = value;
                    this.RaisePropertyChanged("Randomize");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> RandomizeRange {
            get {
                return this.RandomizeRangeField;
            }
            set {
                // Comparison is by value through Nullable<int>.Equals. For example, going from
                // null to 0 raises the event even though 0 is the int default.
                if ((this.RandomizeRangeField.Equals(value) != true)) {
                    this.RandomizeRangeField = value;
                    this.RaisePropertyChanged("RandomizeRange");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte ScheduleType {
            get {
                return this.ScheduleTypeField;
            }
            set {
                // Any byte from 0 to 255 passes. The only check is whether the value differs from
                // the stored one.
                if ((this.ScheduleTypeField.Equals(value) != true)) {
                    this.ScheduleTypeField = value;
                    this.RaisePropertyChanged("ScheduleType");
                }
            }
        }
        
        /// <summary>
        /// Marked like the other members, so the whole referenced policy object is serialized
        /// inline as part of the schedule.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.policy policy {
            get {
                return this.policyField;
            }
            set {
                // The comparison is by reference, not by content. A different policy instance with
                // identical data still replaces the field and raises "policy", while reassigning
                // the same instance, or null over null, is skipped.
                if ((object.ReferenceEquals(this.policyField, value) != true)) {
                    this.policyField = value;
                    this.RaisePropertyChanged("policy");
                }
            }
        }
        
        /// <summary>
        /// Not a data member, so subscribers are never serialized. A deserialized instance starts
        /// with no handlers.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// This is the only place the event is raised, and every data-member setter calls it with
        /// the property's own name. A name typo in a setter would notify subscribers about the
        /// wrong property.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            // The delegate is copied into a local first. If another thread removes the last
            // handler between the null check and the call, the local copy is still invoked instead
            // of throwing NullReferenceException.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                // Handlers run synchronously on the setter's thread. An exception from a handler
                // leaves the setter after the field has already been updated.
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="policy_settings", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.DataEntities")]
    public partial class policy_settings : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Serves the same role as in the schedule class: unrecognised incoming members are parked
        /// here and written back out when the object is serialized again.
        /// </summary>
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// The first of several plain bool flags. Each defaults to false when absent from incoming
        /// data, and none of them is checked against another.
        /// </summary>
        private bool BackupACLField;
        
        private bool BackupCompressFilesField;
        
        private bool BackupDeviceDLMEnableField;
        
        private bool BackupEjectMediaField;
        
        private bool BackupEmptyFoldersField;
        
        private bool BackupEnableVSSField;
        
        private bool BackupEncryptFilesField;
        
        private bool BackupForceDatabaseFullField;
        
        /// <summary>
        /// A raw byte with no allowed-value check in this class. BackupWriteMode, LogNotifyOption,
        /// LogWriteOption and VirusAction are handled the same way.
        /// </summary>
        private byte BackupTypeField;
        
        private bool BackupVerifyField;
        
        private byte BackupWriteModeField;
        
        /// <summary>
        /// A plain int with no range check, so 0 or a negative number is stored as given, and an
        /// absent member reads back as 0.
        /// </summary>
        private int ChunkSizeField;
        
        /// <summary>
        /// The first of many string members. Strings default to null when absent, and an empty
        /// string and null are different stored values.
        /// </summary>
        private string DRBaseImageFilePathField;
        
        /// <summary>
        /// Nullable, so null is kept apart from 0. The value is stored without interpretation.
        /// </summary>
        private System.Nullable<int> DRImageTypeField;
        
        /// <summary>
        /// The six date fields form three Start/End pairs. Each bound can be null on its own, and
        /// nothing here checks that a Start is not later than its End.
        /// </summary>
        private System.Nullable<System.DateTime> DateAccessedEndField;
        
        private System.Nullable<System.DateTime> DateAccessedStartField;
        
        private System.Nullable<System.DateTime> DateCreatedEndField;
        
        private System.Nullable<System.DateTime> DateCreatedStartField;
        
        private System.Nullable<System.DateTime> DateModifiedEndField;
        
        private System.Nullable<System.DateTime> DateModifiedStartField;
        
        /// <summary>
        /// EmailLog and EmailLogAttachment are separate flags, so the attachment flag can be true
        /// while EmailLog is false, and this class accepts that.
        /// </summary>
        private bool EmailLogField;
        
        private bool EmailLogAttachmentField;
        
        /// <summary>
        /// Nullable, so an absent retry count (null) stays distinct from an explicit 0.
        /// </summary>
        private System.Nullable<int> EmailRetriesField;
        
        /// <summary>
        /// Has three states: null, true and false. Moving from null to false raises a change, even
        /// though false is the bool default.
        /// </summary>
        private System.Nullable<bool> EmailSMTPAuthenticateField;
        
        private string EmailSMTPHostField;
        
        private string EmailSMTPPasswordField;
        
        private System.Nullable<int> EmailSMTPPortField;
        
        private string EmailSMTPUserNameField;
        
        private string EmailSendCcField;
        
        private string EmailSendFromField;
        
        private string EmailSendNameField;
        
        private string EmailSendToField;
        
        /// <summary>
        /// A nullable int with no unit or range enforced here.
        /// </summary>
        private System.Nullable<int> EmailTimeoutField;
        
        private System.Nullable<bool> EmailUseSslField;
        
        /// <summary>
        /// A nullable byte. Null is kept apart from 0, and the value is stored without
        /// interpretation.
        /// </summary>
        private System.Nullable<byte> EncryptionTypeField;
        
        /// <summary>
        /// A nullable byte stored as given. Any bit meaning is left to the code that reads it.
        /// </summary>
        private System.Nullable<byte> ExcludeAttributesField;
        
        /// <summary>
        /// A free-form string. ExcludeMask and IncludeMask are not parsed or validated here.
        /// </summary>
        private string ExcludeMaskField;
        
        /// <summary>
        /// FileSizeMax and FileSizeMin are nullable longs. Either can be null alone, and nothing
        /// here checks that the minimum does not exceed the maximum.
        /// </summary>
        private System.Nullable<long> FileSizeMaxField;
        
        private System.Nullable<long> FileSizeMinField;
        
        private string IncludeMaskField;
        
        private byte LogNotifyOptionField;
        
        private byte LogWriteOptionField;
        
        /// <summary>
        /// The three NetworkCredentials strings are stored independently. Setting one does not
        /// clear or check the others.
        /// </summary>
        private string NetworkCredentialsDomainField;
        
        private string NetworkCredentialsPasswordField;
        
        private string NetworkCredentialsUserField;
        
        /// <summary>
        /// A separate copy of the policy id, not kept in step with policyField.
        /// </summary>
        private long PolicyIdField;
        
        private bool PrintLogField;
        
        /// <summary>
        /// RunAfter and RunBefore are plain strings, stored and reported exactly as assigned.
        /// </summary>
        private string RunAfterField;
        
        private string RunAsDomainField;
        
        /// <summary>
        /// An independent flag. Setting it does not touch RunAsUser, RunAsDomain or RunAsPassword,
        /// and they do not affect it.
        /// </summary>
        private bool RunAsLoggedInField;
        
        private string RunAsPasswordField;
        
        private string RunAsUserField;
        
        private string RunBeforeField;
        
        private string SecretKeyField;
        
        private byte VirusActionField;
        
        /// <summary>
        /// Stored independently of VirusAction, so an action value can be present while this flag
        /// is false.
        /// </summary>
        private bool VirusEnabledField;
        
        /// <summary>
        /// A link to the owning policy, compared by reference in its setter and serialized inline.
        /// </summary>
        private ManagementServer.Agent.Service.AgentService.policy policyField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                // Assigns directly, with no change check and no notification.
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool BackupACL {
            get {
                return this.BackupACLField;
            }
            set {
                // Uses bool.Equals, so only a real flip between true and false raises "BackupACL".
                if ((this.BackupACLField.Equals(value) != true)) {
                    this.BackupACLField = value;
                    this.RaisePropertyChanged("BackupACL");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte BackupType {
            get {
                return this.BackupTypeField;
            }
            set {
                // Compared through byte.Equals. For example, 2 over 2 is skipped, and 2 over 0
                // raises "BackupType".
                if ((this.BackupTypeField.Equals(value) != true)) {
                    this.BackupTypeField = value;
                    this.RaisePropertyChanged("BackupType");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ChunkSize {
            get {
                return this.ChunkSizeField;
            }
            set {
                // On a new instance the field is 0, so assigning 0 is treated as no change and
                // raises nothing.
                if ((this.ChunkSizeField.Equals(value) != true)) {
                    this.ChunkSizeField = value;
                    this.RaisePropertyChanged("ChunkSize");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DRBaseImageFilePath {
            get {
                return this.DRBaseImageFilePathField;
            }
            set {
                // Strings are compared by reference, not by text. Two separately built strings
                // with the same characters count as a change and raise the event, while assigning
                // the very same instance does not.
                if ((object.ReferenceEquals(this.DRBaseImageFilePathField, value) != true)) {
                    this.DRBaseImageFilePathField = value;
                    this.RaisePropertyChanged("DRBaseImageFilePath");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> DRImageType {
            get {
                return this.DRImageTypeField;
            }
            set {
                // Nullable<int>.Equals means null to 0 is a change, and 0 to 0 is not.
                if ((this.DRImageTypeField.Equals(value) != true)) {
                    this.DRImageTypeField = value;
                    this.RaisePropertyChanged("DRImageType");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DateAccessedEnd {
            get {
                return this.DateAccessedEndField;
            }
            set {
                // Nullable<DateTime>.Equals ends in DateTime.Equals, which compares ticks and
                // ignores Kind. A new value with the same ticks but a different Kind is treated as
                // unchanged and is not stored.
                if ((this.DateAccessedEndField.Equals(value) != true)) {
                    this.DateAccessedEndField = value;
                    this.RaisePropertyChanged("DateAccessedEnd");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DateCreatedStart {
            get {
                return this.DateCreatedStartField;
            }
            set {
                // Setting a Start bound does not check or adjust the matching End bound, so the
                // pair can be left in any order.
                if ((this.DateCreatedStartField.Equals(value) != true)) {
                    this.DateCreatedStartField = value;
                    this.RaisePropertyChanged("DateCreatedStart");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> EmailSMTPAuthenticate {
            get {
                return this.EmailSMTPAuthenticateField;
            }
            set {
                // Nullable<bool>.Equals treats null and false as different, so clearing a true
                // value to null raises the event just as setting false would.
                if ((this.EmailSMTPAuthenticateField.Equals(value) != true)) {
                    this.EmailSMTPAuthenticateField = value;
                    this.RaisePropertyChanged("EmailSMTPAuthenticate");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string EmailSMTPHost {
            get {
                return this.EmailSMTPHostField;
            }
            set {
                // A reference check. Reassigning an equal host name built at runtime still
                // replaces the field and notifies.
                if ((object.ReferenceEquals(this.EmailSMTPHostField, value) != true)) {
                    this.EmailSMTPHostField = value;
                    this.RaisePropertyChanged("EmailSMTPHost");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> EmailSMTPPort {
            get {
                return this.EmailSMTPPortField;
            }
            set {
                // Any int, including 0 or a negative number, is stored. Only a change from the
                // current value raises "EmailSMTPPort".
                if ((this.EmailSMTPPortField.Equals(value) != true)) {
                    this.EmailSMTPPortField = value;
                    this.RaisePropertyChanged("EmailSMTPPort");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<byte> EncryptionType {
            get {
                return this.EncryptionTypeField;
            }
            set {
                // Null and 0 are distinct here. Moving between them raises "EncryptionType".
                if ((this.EncryptionTypeField.Equals(value) != true)) {
                    this.EncryptionTypeField = value;
                    this.RaisePropertyChanged("EncryptionType");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<long> FileSizeMax {
            get {
                return this.FileSizeMaxField;
            }
            set {
                // Nullable<long>.Equals compares values. For example, 1024 over 1024 is skipped,
                // and null over 1024 raises.
                if ((this.FileSizeMaxField.Equals(value) != true)) {
                    this.FileSizeMaxField = value;
                    this.RaisePropertyChanged("FileSizeMax");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long PolicyId {
            get {
                return this.PolicyIdField;
            }
            set {
                // A plain long compared by value. On a new instance the field is 0, so assigning 0
                // raises nothing.
                if ((this.PolicyIdField.Equals(value) != true)) {
                    this.PolicyIdField = value;
                    this.RaisePropertyChanged("PolicyId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool RunAsLoggedIn {
            get {
                return this.RunAsLoggedInField;
            }
            set {
                // bool comparison, so only a real flip notifies.
                if ((this.RunAsLoggedInField.Equals(value) != true)) {
                    this.RunAsLoggedInField = value;
                    this.RaisePropertyChanged("RunAsLoggedIn");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string SecretKey {
            get {
                return this.SecretKeyField;
            }
            set {
                // Compared by reference like the other strings, so an equal string from a
                // different source still counts as a change.
                if ((object.ReferenceEquals(this.SecretKeyField, value) != true)) {
                    this.SecretKeyField = value;
                    this.RaisePropertyChanged("SecretKey");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte VirusAction {
            get {
                return this.VirusActionField;
            }
            set {
                // Any byte passes. The check only detects a difference from the stored byte.
                if ((this.VirusActionField.Equals(value) != true)) {
                    this.VirusActionField = value;
                    this.RaisePropertyChanged("VirusAction");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.policy policy {
            get {
                return this.policyField;
            }
            set {
                // A reference check on the policy object. The same instance is skipped, and an
                // equal but distinct instance is replaced.
                if ((object.ReferenceEquals(this.policyField, value) != true)) {
                    this.policyField = value;
                    this.RaisePropertyChanged("policy");
                }
            }
        }
        
        /// <summary>
        /// Not serialized, so each deserialized settings object starts with no subscribers.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            // The copy into a local keeps the call valid if another thread removes the last
            // handler after the null check.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                // Invoked synchronously. A throwing handler surfaces from the property setter
                // after the new value is already stored.
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="policy_selections", Namespace="http://schemas.datacontract.org/2004/07/ManagementServer.DataEntities")]
    public partial class policy_selections : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Holds unknown incoming members so they are written back on the next serialization. It
        /// stays null until such data arrives.
        /// </summary>
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// A path string stored as given, with no normalisation or existence check here.
        /// </summary>
        private string PathField;
        
        private long PolicyIdField;
        
        /// <summary>
        /// A plain long that defaults to 0 when absent, so an absent id and an explicit 0 cannot be
        /// told apart.
        /// </summary>
        private long PolicySelectionIdField;
        
        /// <summary>
        /// Kept as a string, not as a numeric code, so any text, including null or empty, is
        /// accepted.
        /// </summary>
        private string SelectionTypeField;
        
        /// <summary>
        /// The owning policy, held alongside PolicyId with nothing here keeping the two consistent.
        /// </summary>
        private ManagementServer.Agent.Service.AgentService.policy policyField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                // Assigns directly, with no change check and no event.
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Path {
            get {
                return this.PathField;
            }
            set {
                // A reference comparison. A path string equal in text but built separately counts
                // as a change and raises "Path".
                if ((object.ReferenceEquals(this.PathField, value) != true)) {
                    this.PathField = value;
                    this.RaisePropertyChanged("Path");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long PolicyId {
            get {
                return this.PolicyIdField;
            }
            set {
                // long.Equals, so only a different numeric id notifies.
                if ((this.PolicyIdField.Equals(value) != true)) {
                    this.PolicyIdField = value;
                    this.RaisePropertyChanged("PolicyId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long PolicySelectionId {
            get {
                return this.PolicySelectionIdField;
            }
            set {
                // Assigning the same id again is skipped. For example, 0 on a new instance raises
                // nothing.
                if ((this.PolicySelectionIdField.Equals(value) != true)) {
                    this.PolicySelectionIdField = value;
                    this.RaisePropertyChanged("PolicySelectionId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string SelectionType {
            get {
                return this.SelectionTypeField;
            }
            set {
                // Compared by reference like Path, so reassigning equal text from another instance
                // raises the event again.
                if ((object.ReferenceEquals(this.SelectionTypeField, value) != true)) {
                    this.SelectionTypeField = value;
                    this.RaisePropertyChanged("SelectionType");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ManagementServer.Agent.Service.AgentService.policy policy {
            get {
                return this.policyField;
            }
            set {
                // Reference equality. Null over null and the same instance are both skipped.
                if ((object.ReferenceEquals(this.policyField, value) != true)) {
                    this.policyField = value;
                    this.RaisePropertyChanged("policy");
                }
            }
        }
        
        /// <summary>
        /// Not marked as a data member, so handlers are never serialized and a deserialized
        /// selection starts with none.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// This is the only place the event is raised. Each setter passes its own property name,
        /// which handlers use to tell which value changed.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            // The delegate is read once into a local, so a concurrent unsubscribe between the
            // check and the call cannot cause a NullReferenceException.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
