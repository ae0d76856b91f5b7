// Stand-in for the backup engine's COM interop library (BackupClientEngineControlLib): the job
// settings object. Its properties are a plain property bag; Settings_SaveScript writes all of them,
// the selections and the filter to a script file of "key=value" lines, and Settings_LoadScript reads
// one back.
//
// Where scripts live (the engine side reads them too):
//   ST_UNQUALIFIFED  the path as given;
//   ST_CMC           <ScriptRoot>\cmc\<name>;
//   ST_ALVONO        <ScriptRoot>\alvono\<job id>.<machine id>.nbk (the path the job's schedule names);
//   ST_SYNC          a path such as "\cmc\<name>.nbk" (leading '\') under <ScriptRoot>, else the path as given.

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace BackupClientEngineControlLib
{
    public interface ISettings
    {
        void Settings_Select(string path);
        void Settings_Deselect(string path);
        void Settings_LoadScript(string idOrPath, SettingsType settingsType);
        void Settings_SaveScript(string idOrPath, SettingsType settingsType);
        void Settings_WriteFilter(ref NS_FILTER filter);
        void Settings_ReadFilter(out NS_FILTER filter);

        SecurityMode Settings_BackupACL { get; set; }
        CompressionMode Settings_BackupCompressFiles { get; set; }
        DriveLetterManager Settings_BackupDeviceDLMEnable { get; set; }
        EjectMode Settings_BackupEjectMedia { get; set; }
        EmptyFolderMode Settings_BackupEmptyFolder { get; set; }
        OpenFileMode Settings_BackupEnableVSS { get; set; }
        EncryptionMode Settings_BackupEncryptFiles { get; set; }
        string Settings_BackupRunAfter { get; set; }
        string Settings_BackupRunBefore { get; set; }
        BackupType Settings_BackupType { get; set; }
        VerifyMode Settings_BackupVerify { get; set; }
        BackupWriteMode Settings_BackupWriteMode { get; set; }
        string Settings_BaseImageFile { get; set; }
        int Settings_ChunkSize { get; set; }
        DrBackupType Settings_DRBackupType { get; set; }
        int Settings_DRCompress { get; set; }
        DrEncodingType Settings_DREncryption { get; set; }
        DrImageType Settings_DRImageType { get; set; }
        string Settings_DRSecretKey { get; set; }
        int Settings_DRVerify { get; set; }
        string Settings_DeviceClassId { get; set; }
        string Settings_DeviceDomain { get; set; }
        SdsId Settings_DeviceId { get; set; }
        string Settings_DeviceName { get; set; }
        string Settings_DevicePassword { get; set; }
        string Settings_DeviceUnit { get; set; }
        string Settings_DeviceUsername { get; set; }
        int Settings_EmailLog { get; set; }
        int Settings_EmailLogAttachment { get; set; }
        JobType Settings_JobType { get; set; }
        LogNotification Settings_LogNotifyOpt { get; set; }
        string Settings_MachineId { get; set; }
        SdsId Settings_MediaId { get; set; }
        int Settings_MediaLogicalId { get; set; }
        string Settings_MediaName { get; set; }
        int Settings_OverwriteDR { get; set; }
        int Settings_PrintLog { get; set; }
        SecurityMode Settings_RestoreACL { get; set; }
        EmptyFolderMode Settings_RestoreEmptyFolder { get; set; }
        OverwriteMode Settings_RestoreFileExist { get; set; }
        RestoreFinalizeDatabase Settings_RestoreFinalize { get; set; }
        RestoreLocation Settings_RestoreLocation { get; set; }
        string Settings_RestoreRedirect { get; set; }
        string Settings_RestoreRunAfter { get; set; }
        string Settings_RestoreRunBefore { get; set; }
        string Settings_RunAsDomain { get; set; }
        int Settings_RunAsLoggedIn { get; set; }
        string Settings_RunAsPassword { get; set; }
        string Settings_RunAsUser { get; set; }
        string Settings_SMTP_host { get; set; }
        string Settings_SecretKey { get; set; }
        SdsId Settings_SessionId { get; set; }
        int Settings_SessionLogicalId { get; set; }
        string Settings_SessionName { get; set; }
        string Settings_TargetDataCenter { get; set; }
        string Settings_TargetDataStore { get; set; }
        string Settings_TargetHost { get; set; }
        string Settings_TargetHostId { get; set; }
        string Settings_TargetParent { get; set; }
        int Settings_TargetSnapKeep { get; set; }
        string Settings_TargetVMName { get; set; }
        int Settings_UseDefaultSmtp { get; set; }
        int Settings_VMRetentionCount { get; set; }
        VMRetentionType Settings_VMRetentionType { get; set; }
        string Settings_VMSourceDataId { get; set; }
        string Settings_VMSourceFolder { get; set; }
        string Settings_VMSourceJobId { get; set; }
        VirusAction Settings_VirusAction { get; set; }
        VirusMode Settings_VirusEnabled { get; set; }
        int Settings_iAuth { get; set; }
        int Settings_iPort { get; set; }
        int Settings_iRetry { get; set; }
        int Settings_iTimeInt { get; set; }
        int Settings_iUseSSL { get; set; }
        string Settings_passwd { get; set; }
        string Settings_send_cc { get; set; }
        string Settings_send_from { get; set; }
        string Settings_send_name { get; set; }
        string Settings_send_subject { get; set; }
        string Settings_send_to { get; set; }
        string Settings_username { get; set; }
    }

    // The coclass interface of BSettingsClass.
    public interface BSettings : ISettings
    {
    }

    public class BSettingsClass : BSettings
    {
        // HRESULT low word the agent decodes as "job file from id not found".
        private const int JobfileFromIdNotFound = unchecked((int)0x80040000) | 2855;
        private const int MaskLength = 3072;

        // The engine's script folder; the engine side may set it.
        internal static string ScriptRoot = Path.Combine(Path.GetTempPath(), "BackupClientEngine");

        // Selected ("+path") and deselected ("-path") paths, in the order given.
        internal List<string> Selections = new List<string>();

        private NS_FILTER filter;

        public BSettingsClass()
        {
            Reset();
        }

        public SecurityMode Settings_BackupACL { get; set; }
        public CompressionMode Settings_BackupCompressFiles { get; set; }
        public DriveLetterManager Settings_BackupDeviceDLMEnable { get; set; }
        public EjectMode Settings_BackupEjectMedia { get; set; }
        public EmptyFolderMode Settings_BackupEmptyFolder { get; set; }
        public OpenFileMode Settings_BackupEnableVSS { get; set; }
        public EncryptionMode Settings_BackupEncryptFiles { get; set; }
        public string Settings_BackupRunAfter { get; set; }
        public string Settings_BackupRunBefore { get; set; }
        public BackupType Settings_BackupType { get; set; }
        public VerifyMode Settings_BackupVerify { get; set; }
        public BackupWriteMode Settings_BackupWriteMode { get; set; }
        public string Settings_BaseImageFile { get; set; }
        public int Settings_ChunkSize { get; set; }
        public DrBackupType Settings_DRBackupType { get; set; }
        public int Settings_DRCompress { get; set; }
        public DrEncodingType Settings_DREncryption { get; set; }
        public DrImageType Settings_DRImageType { get; set; }
        public string Settings_DRSecretKey { get; set; }
        public int Settings_DRVerify { get; set; }
        public string Settings_DeviceClassId { get; set; }
        public string Settings_DeviceDomain { get; set; }
        public SdsId Settings_DeviceId { get; set; }
        public string Settings_DeviceName { get; set; }
        public string Settings_DevicePassword { get; set; }
        public string Settings_DeviceUnit { get; set; }
        public string Settings_DeviceUsername { get; set; }
        public int Settings_EmailLog { get; set; }
        public int Settings_EmailLogAttachment { get; set; }
        public JobType Settings_JobType { get; set; }
        public LogNotification Settings_LogNotifyOpt { get; set; }
        public string Settings_MachineId { get; set; }
        public SdsId Settings_MediaId { get; set; }
        public int Settings_MediaLogicalId { get; set; }
        public string Settings_MediaName { get; set; }
        public int Settings_OverwriteDR { get; set; }
        public int Settings_PrintLog { get; set; }
        public SecurityMode Settings_RestoreACL { get; set; }
        public EmptyFolderMode Settings_RestoreEmptyFolder { get; set; }
        public OverwriteMode Settings_RestoreFileExist { get; set; }
        public RestoreFinalizeDatabase Settings_RestoreFinalize { get; set; }
        public RestoreLocation Settings_RestoreLocation { get; set; }
        public string Settings_RestoreRedirect { get; set; }
        public string Settings_RestoreRunAfter { get; set; }
        public string Settings_RestoreRunBefore { get; set; }
        public string Settings_RunAsDomain { get; set; }
        public int Settings_RunAsLoggedIn { get; set; }
        public string Settings_RunAsPassword { get; set; }
        public string Settings_RunAsUser { get; set; }
        public string Settings_SMTP_host { get; set; }
        public string Settings_SecretKey { get; set; }
        public SdsId Settings_SessionId { get; set; }
        public int Settings_SessionLogicalId { get; set; }
        public string Settings_SessionName { get; set; }
        public string Settings_TargetDataCenter { get; set; }
        public string Settings_TargetDataStore { get; set; }
        public string Settings_TargetHost { get; set; }
        public string Settings_TargetHostId { get; set; }
        public string Settings_TargetParent { get; set; }
        public int Settings_TargetSnapKeep { get; set; }
        public string Settings_TargetVMName { get; set; }
        public int Settings_UseDefaultSmtp { get; set; }
        public int Settings_VMRetentionCount { get; set; }
        public VMRetentionType Settings_VMRetentionType { get; set; }
        public string Settings_VMSourceDataId { get; set; }
        public string Settings_VMSourceFolder { get; set; }
        public string Settings_VMSourceJobId { get; set; }
        public VirusAction Settings_VirusAction { get; set; }
        public VirusMode Settings_VirusEnabled { get; set; }
        public int Settings_iAuth { get; set; }
        public int Settings_iPort { get; set; }
        public int Settings_iRetry { get; set; }
        public int Settings_iTimeInt { get; set; }
        public int Settings_iUseSSL { get; set; }
        public string Settings_passwd { get; set; }
        public string Settings_send_cc { get; set; }
        public string Settings_send_from { get; set; }
        public string Settings_send_name { get; set; }
        public string Settings_send_subject { get; set; }
        public string Settings_send_to { get; set; }
        public string Settings_username { get; set; }

        public void Settings_Select(string path)
        {
            Selections.Add("+" + path);
        }

        public void Settings_Deselect(string path)
        {
            Selections.Add("-" + path);
        }

        public void Settings_WriteFilter(ref NS_FILTER filter)
        {
            this.filter = filter;
            this.filter.ExcludeMask = CopyMask(filter.ExcludeMask);
            this.filter.IncludeMask = CopyMask(filter.IncludeMask);
        }

        public void Settings_ReadFilter(out NS_FILTER filter)
        {
            filter = this.filter;
            filter.ExcludeMask = CopyMask(this.filter.ExcludeMask);
            filter.IncludeMask = CopyMask(this.filter.IncludeMask);
        }

        public void Settings_SaveScript(string idOrPath, SettingsType settingsType)
        {
            string file = settingsType == SettingsType.ST_ALVONO
                ? Path.Combine(Path.Combine(ScriptRoot, "alvono"),
                    string.IsNullOrEmpty(Settings_MachineId) ? idOrPath + ".nbk" : idOrPath + "." + Settings_MachineId + ".nbk")
                : ScriptFile(idOrPath, settingsType);
            if (settingsType == SettingsType.ST_ALVONO)
            {
                // One script per job: a script saved before under another machine ID goes.
                string old = ScriptFile(idOrPath, settingsType);
                if (old != null && old != file)
                    File.Delete(old);
            }
            string folder = Path.GetDirectoryName(file);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);

            var lines = new List<string>();
            foreach (PropertyInfo property in typeof(ISettings).GetProperties())
            {
                object value = property.GetValue(this, null);
                if (value is SdsId)
                    value = ((SdsId)value).id;
                else if (value is Enum)
                    value = ((Enum)value).ToString("D");
                lines.Add(property.Name + "=" + Escape(value == null ? string.Empty : value.ToString()));
            }
            foreach (string selection in Selections)
                lines.Add("Selection=" + Escape(selection));
            foreach (FieldInfo field in typeof(NS_FILTER).GetFields())
            {
                object value = field.GetValue(filter);
                if (value is ushort[])
                    value = MaskToString((ushort[])value);
                lines.Add("Filter." + field.Name + "=" + Escape(value.ToString()));
            }
            File.WriteAllLines(file, lines.ToArray(), new UTF8Encoding(false));
        }

        public void Settings_LoadScript(string idOrPath, SettingsType settingsType)
        {
            string file = ScriptFile(idOrPath, settingsType);
            if (file == null || !File.Exists(file))
            {
                if (settingsType == SettingsType.ST_ALVONO)
                    throw new COMException(string.Format("No script for job {0}", idOrPath), JobfileFromIdNotFound);
                throw new COMException(string.Format("Unable to open script {0}", idOrPath));
            }

            Reset();
            object boxedFilter = filter;
            foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
            {
                int equals = line.IndexOf('=');
                if (equals < 0)
                    continue;
                string key = line.Substring(0, equals);
                string text = Unescape(line.Substring(equals + 1));
                if (key == "Selection")
                {
                    Selections.Add(text);
                }
                else if (key.StartsWith("Filter."))
                {
                    FieldInfo field = typeof(NS_FILTER).GetField(key.Substring(7));
                    if (field != null)
                        field.SetValue(boxedFilter, field.FieldType == typeof(ushort[]) ? StringToMask(text) : FromText(field.FieldType, text));
                }
                else
                {
                    PropertyInfo property = typeof(ISettings).GetProperty(key);
                    if (property != null)
                        property.SetValue(this, FromText(property.PropertyType, text), null);
                }
            }
            filter = (NS_FILTER)boxedFilter;
        }

        // The file a script of this name and type is read from; for ST_ALVONO the existing
        // "<job id>.*.nbk" (or "<job id>.nbk"), null when there is none.
        internal static string ScriptFile(string idOrPath, SettingsType settingsType)
        {
            switch (settingsType)
            {
                case SettingsType.ST_ALVONO:
                    string folder = Path.Combine(ScriptRoot, "alvono");
                    if (!Directory.Exists(folder))
                        return null;
                    string exact = Path.Combine(folder, idOrPath + ".nbk");
                    if (File.Exists(exact))
                        return exact;
                    string[] found = Directory.GetFiles(folder, idOrPath + ".*.nbk");
                    return found.Length > 0 ? found[0] : null;
                case SettingsType.ST_CMC:
                    return Path.Combine(Path.Combine(ScriptRoot, "cmc"), LocalPath(idOrPath));
                case SettingsType.ST_UNQUALIFIFED:
                    return LocalPath(idOrPath);
                default:
                    return EnginePath(idOrPath);
            }
        }

        // An engine-relative path ("\cmc\x.nbk") is under ScriptRoot; any other path is as given.
        internal static string EnginePath(string path)
        {
            if (path.StartsWith("\\\\") || !path.StartsWith("\\"))
                return LocalPath(path);
            return Path.Combine(ScriptRoot, LocalPath(path.TrimStart('\\')));
        }

        private static string LocalPath(string path)
        {
            return Path.DirectorySeparatorChar == '\\' ? path : path.Replace('\\', Path.DirectorySeparatorChar);
        }

        private void Reset()
        {
            foreach (PropertyInfo property in typeof(ISettings).GetProperties())
                property.SetValue(this, property.PropertyType == typeof(string) ? string.Empty : Activator.CreateInstance(property.PropertyType), null);
            Selections = new List<string>();
            filter = new NS_FILTER { ExcludeMask = new ushort[MaskLength], IncludeMask = new ushort[MaskLength] };
        }

        private static object FromText(Type type, string text)
        {
            if (type == typeof(string))
                return text;
            if (type == typeof(SdsId))
                return new SdsId { id = int.Parse(text) };
            if (type.IsEnum)
                return Enum.Parse(type, text);
            return Convert.ChangeType(text, type);
        }

        private static ushort[] CopyMask(ushort[] mask)
        {
            var copy = new ushort[MaskLength];
            if (mask != null)
                Array.Copy(mask, copy, Math.Min(mask.Length, MaskLength - 1));
            return copy;
        }

        private static string MaskToString(ushort[] mask)
        {
            var text = new StringBuilder();
            for (int i = 0; mask != null && i < mask.Length && mask[i] != 0; i++)
                text.Append((char)mask[i]);
            return text.ToString();
        }

        private static ushort[] StringToMask(string text)
        {
            var mask = new ushort[MaskLength];
            for (int i = 0; i < text.Length && i < MaskLength - 1; i++)
                mask[i] = text[i];
            return mask;
        }

        // One value a line: '%', CR and LF are written as %25, %0D and %0A.
        private static string Escape(string text)
        {
            return text.Replace("%", "%25").Replace("\r", "%0D").Replace("\n", "%0A");
        }

        private static string Unescape(string text)
        {
            return text.Replace("%0A", "\n").Replace("%0D", "\r").Replace("%25", "%");
        }
    }
}
