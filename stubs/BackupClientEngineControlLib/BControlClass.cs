// Stand-in for the backup engine's COM server (BackupClientEngineControlLib.BControlClass): not an
// engine. It keeps, for the whole process (the agent holds three engine objects), what the agent hands
// it (hypervisors, machines, VM jobs, schedules, devices, environment-variable tables, registration
// info) and answers later calls from that. What only an engine knows (disks and DR paths, media,
// sessions and their objects, plug-ins, each hypervisor's machines, datastores and folders, client
// details, users, client-made schedules and their scripts) comes from a seed file: $BACKUP_ENGINE_SEED,
// or LoadSeed(path), or seed.xml beside this assembly. No backup, restore, mount or hypervisor
// connection is made: a started job ends at once (unless a test holds it running, or the seed's
// JobSeconds keeps it running for that long), adds a log-database entry and writes a plain-text log file.
// Failures follow the callers' checks: 0 in the failure out-value with a message, or a COMException
// whose HRESULT low word is the code Support.HandleComException decodes.

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Linq;

namespace BackupClientEngineControlLib
{
    public class BControlClass : BControl
    {
        #region Test hooks (nothing in the agent sets these)

        // While true, a started job stays running until this is false again (or Job_Stop).
        public static bool HoldJobs;

        // While true, Ctl_Ping and cmc_CheckCredentials throw as if the engine service had stopped (a ping
        // then loses the running job).
        public static bool EngineDown;

        // The feature flags of alvono_GetAppInfo and cmc_GetClientDetail: off unless a test turns them on.
        public static bool ReplicationEnabled, FileLevelBackupEnabled, VirtualOsSupported;

        // While true, the client property CMCDeviceControl reads "0": device settings are read-only.
        public static bool DevicesReadOnly;

        #endregion

        #region Process-wide state

        private class Hv { public string Id, Name, Address, User, Password; public ALVONOType Type; }
        private class Vm { public string Id, Name, HvId, Folder; public VMStatus Power, Replica, Cbt; }
        private class Dev { public int Id, Sdd; public string Name, ClassId, FileSys; public NsMediaType Type; public long Total, Free; public byte[] Data; }
        private class Cursor { public List<XElement> Items; public int Pos; }

        // One job in the log database.
        private class Entry
        {
            public int Id, SchId, Errors, Warnings;
            public string Script, Job, DataId, Note;
            public bool Ended;
            public JobType Type;
            public BSettingsClass Settings = new BSettingsClass();
            public Dictionary<string, string> Keys = new Dictionary<string, string>();
        }

        // The log database keys, in the order an enumeration returns them.
        private static readonly string[] KeyNames = { "starttime", "endtime", "errors", "warnings", "starttimehex", "logpath", "jobtype", "jobtypetext", "scriptsource" };

        private static readonly object Sync = new object();
        private static XElement seed;
        private static string logFolder;
        private static int nextId, jobCounter, schCounter;
        private static Dictionary<string, Hv> hvs;
        private static Dictionary<string, Vm> vms;
        private static Dictionary<string, string> jobs;          // VM job id (hex) -> machine id
        private static NS_SCHEDULE[] slots;                       // id 0 = empty slot
        private static List<Dev> devs;                            // Data null = a seed (system) device
        private static Dictionary<string, List<string>> envVars;  // script file -> table
        private static NS_REG_INFO reg;
        private static List<Entry> log;
        private static Entry running;
        private static Dictionary<int, XElement> ids;             // SdsId -> media, session or plug-in
        private static Dictionary<int, Cursor> finds;
        private static Dictionary<string, string> mounts;         // data id -> drive letters

        static BControlClass()
        {
            string named = Environment.GetEnvironmentVariable("BACKUP_ENGINE_SEED");
            string beside = Path.Combine(Path.GetDirectoryName(typeof(BControlClass).Assembly.Location), "seed.xml");
            LoadSeed(!string.IsNullOrEmpty(named) ? named : File.Exists(beside) ? beside : null);
        }

        // Forgets all state and reads the seed file (null: an empty seed). ScriptFolder and LogFolder
        // are taken relative to the seed file.
        public static void LoadSeed(string path)
        {
            lock (Sync)
            {
                seed = path == null ? new XElement("Engine") : XElement.Load(path);
                string dir = path == null ? "" : Path.GetDirectoryName(Path.GetFullPath(path));
                if (A(seed, "ScriptFolder") != "")
                    BSettingsClass.ScriptRoot = Path.Combine(dir, A(seed, "ScriptFolder"));
                logFolder = A(seed, "LogFolder") != "" ? Path.Combine(dir, A(seed, "LogFolder")) : Path.Combine(BSettingsClass.ScriptRoot, "logs");
                nextId = jobCounter = schCounter = 0;
                hvs = new Dictionary<string, Hv>(StringComparer.OrdinalIgnoreCase);
                vms = new Dictionary<string, Vm>(StringComparer.OrdinalIgnoreCase);
                jobs = new Dictionary<string, string>();
                slots = new NS_SCHEDULE[100];
                devs = new List<Dev>();
                envVars = new Dictionary<string, List<string>>();
                reg = new NS_REG_INFO();
                log = new List<Entry>();
                running = null;
                ids = new Dictionary<int, XElement>();
                finds = new Dictionary<int, Cursor>();
                mounts = new Dictionary<string, string>();
                foreach (XElement e in seed.Descendants().Where(x => x.Name == "Media" || x.Name == "Session" || x.Name == "Plugin"))
                {
                    e.SetAttributeValue("_id", ++nextId);
                    ids[nextId] = e;
                }
                foreach (XElement d in seed.Elements("Device"))
                    devs.Add(new Dev
                    {
                        Id = ++nextId, Sdd = 1, Name = A(d, "Name"), ClassId = A(d, "ClassId"), FileSys = A(d, "FileSystem"),
                        Type = (NsMediaType)Enum.Parse(typeof(NsMediaType), A(d, "Type")), Total = L(d, "Total"), Free = L(d, "Free")
                    });
                // Client-made schedules, as the engine's own user interface adds them: one attribute per
                // NS_SCHEDULE field; the text, when there is one, is the script's "key=value" lines.
                foreach (XElement s in seed.Elements("Schedule"))
                {
                    object schedule = new NS_SCHEDULE();
                    string[] days = A(s, "dayOfWeekMask").Split(',');
                    foreach (var field in typeof(NS_SCHEDULE).GetFields().Where(f => f.Name != "id"))
                        field.SetValue(schedule, field.FieldType == typeof(ushort[]) ? Z(A(s, field.Name))
                            : field.FieldType == typeof(int[]) ? Enumerable.Range(0, 7).Select(i => i < days.Length && days[i] != "" ? int.Parse(days[i]) : 0).ToArray()
                            : field.FieldType.IsEnum ? Enum.Parse(field.FieldType, A(s, field.Name, "0"))
                            : Convert.ChangeType(L(s, field.Name), field.FieldType));
                    NS_SCHEDULE added = (NS_SCHEDULE)schedule;
                    int id;
                    new BControlClass().Sch_Add(ref added, out id);
                    if (s.Value.Trim() != "")
                    {
                        var script = new FileInfo(BSettingsClass.ScriptFile(A(s, "scriptPath"), SettingsType.ST_SYNC));
                        script.Directory.Create();
                        File.WriteAllLines(script.FullName, s.Value.Split('\n').Select(l => l.Trim()).Where(l => l != ""));
                    }
                }
            }
        }

        #endregion

        #region Helpers

        private static string A(XElement e, string name, string otherwise = "") => e == null ? otherwise : (string)e.Attribute(name) ?? otherwise;

        private static long L(XElement e, string name)
        {
            long value;
            return long.TryParse(A(e, name), out value) ? value : 0;
        }

        private static bool Same(string a, string b) => string.Equals(a ?? "", b ?? "", StringComparison.OrdinalIgnoreCase);

        private static COMException Com(int code, string message) => new COMException(message, unchecked((int)0x80040000) | code);

        private static void Ok(out int result, out string message)
        {
            result = 1;
            message = "";
        }

        private static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        // A 0-terminated UTF-16 buffer holding s, at least size long.
        private static ushort[] Z(string s, int size = 0)
        {
            s = s ?? "";
            var buffer = new ushort[Math.Max(size, s.Length + 1)];
            for (int i = 0; i < s.Length; i++)
                buffer[i] = s[i];
            return buffer;
        }

        // Writes s into the caller's buffer when it fits, else into a new one.
        private static ushort[] Put(ushort[] buffer, string s)
        {
            if (buffer == null || buffer.Length <= (s ?? "").Length)
                return Z(s);
            Array.Copy(Z(s), buffer, (s ?? "").Length + 1);
            return buffer;
        }

        private static string S(ushort[] buffer) => new string((buffer ?? new ushort[0]).TakeWhile(c => c != 0).Select(c => (char)c).ToArray());

        // The element a '\'-separated path of Name attributes leads to from root, or null. '/' separates
        // too: the agent joins folder paths with Path.Combine, which gives '/' under Mono.
        private static XElement Walk(XElement root, string path, string name)
        {
            foreach (string part in (path ?? "").Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries))
                if ((root = root.Elements(name).FirstOrDefault(e => Same(A(e, "Name"), part))) == null)
                    return null;
            return root;
        }

        private static string Xml(IEnumerable<XElement> elements) => new XElement("Configuration", elements).ToString();

        // The file name without folder and extension, for '\' and '/' paths alike.
        private static string Stem(string path) => Path.GetFileNameWithoutExtension((path ?? "").Replace('\\', '/'));

        private static bool IsUser(string domain, string user, string password) =>
            seed.Elements("User").Any(u => Same(A(u, "Domain"), domain) && Same(A(u, "Name"), user) && A(u, "Password") == (password ?? ""));

        private static Hv GetHv(string id)
        {
            Hv hv;
            if (id == null || !hvs.TryGetValue(id, out hv))
                throw Com(2850, string.Format("Hypervisor {0} not found", id));
            return hv;
        }

        private static Vm GetVm(string id)
        {
            Vm vm;
            if (id == null || !vms.TryGetValue(id, out vm))
                throw Com(2852, string.Format("Machine {0} not found", id));
            return vm;
        }

        private static void NeedJob(string jobId)
        {
            if (jobId == null || !jobs.ContainsKey(jobId))
                throw Com(2855, string.Format("No job {0}", jobId));
        }

        // The seed's host for a hypervisor: same address and type.
        private static XElement Host(ALVONOType type, string address)
        {
            return seed.Elements("HyperVisor").FirstOrDefault(h => Same(A(h, "Address"), address) && Same(A(h, "Type"), type == ALVONOType.VMWARE ? "VMware" : "HyperV"))
                ?? new XElement("HyperVisor");
        }

        // A host answers when the seed has it, and logs on with its seed user and password.
        private static void Ping(ALVONOType type, string address, string user, string password, out int canPing, out int result, out string message)
        {
            XElement host = Host(type, address);
            canPing = host.Parent != null ? 1 : 0;
            result = canPing == 1 && Same(A(host, "User"), user) && A(host, "Password") == (password ?? "") ? 1 : 0;
            message = canPing == 0 ? string.Format("Host {0} does not answer", address) : result == 0 ? "Logon failure: unknown user name or bad password" : "";
        }

        // Registers a machine of the hypervisor's seed host, found by id (or by name when the id is empty).
        private static Vm Register(Hv hv, string id, string name)
        {
            XElement node = Host(hv.Type, hv.Address).Descendants("Machine").FirstOrDefault(m => id != "" ? Same(A(m, "Id"), id) : A(m, "Name") == name);
            if (node == null)
                throw Com(2852, string.Format("Machine {0} not found on {1}", id != "" ? id : name, hv.Address));
            if (vms.ContainsKey(A(node, "Id")))
                throw Com(2853, string.Format("Machine {0} is already registered", A(node, "Id")));
            string folder = string.Join("\\", node.Ancestors("Folder").Reverse().Select(f => A(f, "Name")));
            var power = (VMStatus)Enum.Parse(typeof(VMStatus), "MACHINE_" + A(node, "State", "PoweredOn").ToUpperInvariant());
            return vms[A(node, "Id")] = new Vm { Id = A(node, "Id"), Name = A(node, "Name"), HvId = hv.Id, Folder = folder, Power = power, Replica = VMStatus.REPLICA_STOPPED, Cbt = VMStatus.CBT_DISABLED };
        }

        // The first string in a device data packet: the device name, in either packet layout.
        private static string PacketName(byte[] data)
        {
            int i = Array.FindIndex(data, b => b >= 0x20 && b < 0x7F);
            bool wide = i >= 0 && i + 2 < data.Length && data[i + 1] == 0 && data[i + 2] >= 0x20 && data[i + 2] < 0x7F;
            var name = new StringBuilder();
            for (; i >= 0 && i < data.Length && data[i] != 0; i += wide ? 2 : 1)
                name.Append((char)data[i]);
            return name.ToString();
        }

        // Whether the packet holds the text, as ANSI or as UTF-16.
        private static bool Holds(byte[] data, string text)
        {
            return string.IsNullOrEmpty(text) || new[] { Encoding.Default.GetBytes(text), Encoding.Unicode.GetBytes(text) }
                .Any(needle => Enumerable.Range(0, data.Length - needle.Length + 1).Any(i => data.Skip(i).Take(needle.Length).SequenceEqual(needle)));
        }

        private static byte[] Bytes(NS_DEVICE_DATA data)
        {
            var bytes = new byte[4096];
            for (int i = 0; data.data != null && i < data.data.Length && i < bytes.Length; i++)
                bytes[i] = data.data[i].value;
            return bytes;
        }

        private static Dev GetDev(SdsId deviceId, bool configured)
        {
            Dev dev = devs.FirstOrDefault(d => d.Id == deviceId.id && (!configured || d.Data != null));
            if (dev == null)
                throw Com(2500, string.Format("Device {0} not found", deviceId.id));
            return dev;
        }

        // Starts a listing on the find handle; returns its first element (null when empty).
        private static XElement Open(SdsFind find, IEnumerable<XElement> items)
        {
            finds[find.hFind] = new Cursor { Items = items.ToList() };
            return finds[find.hFind].Items.FirstOrDefault();
        }

        // The next element of the listing; null past the end, or a throw where the callers loop until one.
        private static XElement Next(SdsFind find, bool throwAtEnd = true)
        {
            Cursor cursor;
            if (!finds.TryGetValue(find.hFind, out cursor) || cursor == null)
                throw Com(2500, "The find handle is not open");
            if (++cursor.Pos < cursor.Items.Count)
                return cursor.Items[cursor.Pos];
            if (throwAtEnd)
                throw Com(2500, "No more entries");
            return null;
        }

        private static XElement Item(int id, string kind)
        {
            XElement e;
            if (!ids.TryGetValue(id, out e) || e.Name != kind)
                throw Com(kind == "Session" ? 2508 : 2500, string.Format("{0} {1} not found", kind, id));
            return e;
        }

        private static SdsId IdOf(XElement e) => new SdsId { id = e == null ? 0 : (int)e.Attribute("_id") };

        private static NS_MEDIAINFO MediaInfo(XElement media)
        {
            Dev dev = devs.FirstOrDefault(d => Same(d.Name, A(media, "Device"))) ?? new Dev();
            return new NS_MEDIAINFO
            {
                mediaName = Z(A(media, "Name")), deviceUnit = Z(A(media, "Unit")), deviceClassId = Z(dev.ClassId), deviceName = Z(dev.Name),
                volID = seed.Elements("Media").ToList().IndexOf(media) + 1, bIsDeviceValid = dev.Id != 0 ? 1 : 0,
                deviceId = new SdsId { id = dev.Id }, creationTime = L(media, "Created")
            };
        }

        // Files and bytes are counted from the session's objects.
        private static NS_SESSIONINFO SessionInfo(XElement session)
        {
            return new NS_SESSIONINFO
            {
                BackupSetName = Z(A(session, "Name")), creationTime = L(session, "Created"), bEncrypted = A(session, "Encrypted") == "1" ? 1 : 0,
                iTotalFiles = session == null ? 0 : session.Descendants("File").Count(),
                iTotalBytes = session == null ? 0 : session.Descendants("File").Sum(f => L(f, "Size")),
                volID = session == null ? 0 : MediaInfo(session.Parent).volID,
                setID = session == null ? 0 : session.Parent.Elements("Session").ToList().IndexOf(session) + 1
            };
        }

        // A Folder or File of a session, or a Plugin (a container when it has plug-ins under it).
        private static NS_OBJECTINFO ObjectInfo(XElement e)
        {
            return new NS_OBJECTINFO
            {
                name = Z(A(e, "Name")), isContainer = e != null && (e.Name == "Folder" || e.Elements("Plugin").Any()) ? 1 : 0,
                modifyTime = L(e, "Modified"), size = L(e, "Size")
            };
        }

        #endregion

        #region Jobs and the log database

        private static string TypeText(JobType type)
        {
            switch (type)
            {
                case JobType.JOB_RESTORE: return "Restore";
                case JobType.JOB_DRBACKUP: return "DR Backup";
                case JobType.JOB_VMREPLICATION: return "VMReplication";
                case JobType.JOB_VMBACKUP_SFRB: return "VMBackupSFRB";
                case JobType.JOB_VMRESTORE_SFRB: return "VMRestoreSFRB";
                default: return "Backup";
            }
        }

        // Starts the script's job (log id = start time, in seconds since 1970 UTC); it ends at once
        // unless a test holds jobs. A script that does not load gives a failed backup job.
        private static Entry Start(string script, SettingsType type, int schId)
        {
            if (running != null)
                throw Com(2856, "Another job is running: " + running.Script);
            var e = new Entry { SchId = schId };
            try
            {
                e.Settings.Settings_LoadScript(script, type);
            }
            catch (Exception x)
            {
                e.Note = x.Message;
            }
            e.Script = type == SettingsType.ST_UNQUALIFIFED ? script : BSettingsClass.ScriptFile(script, type) ?? script;
            e.Type = e.Note == null ? e.Settings.Settings_JobType : JobType.JOB_BACKUP;
            // The VM job it belongs to: by id, by an \alvono\<job id>.<machine id>.nbk script, or a restore's source backup.
            string stem = Stem(e.Script).Split('.')[0];
            Entry source = log.FirstOrDefault(x => x.DataId != null && x.DataId == e.Settings.Settings_VMSourceDataId);
            e.Job = type == SettingsType.ST_ALVONO ? script : jobs.ContainsKey(stem) ? stem : source != null ? source.Job : null;
            e.Id = (int)Math.Max(Now, log.Count == 0 ? 0 : log.Max(x => x.Id) + 1);
            e.Keys["starttime"] = e.Id.ToString();
            e.Keys["endtime"] = e.Keys["errors"] = e.Keys["warnings"] = "0";
            e.Keys["starttimehex"] = e.Id.ToString("X8");
            e.Keys["logpath"] = logFolder;
            e.Keys["jobtype"] = ((int)e.Type).ToString();
            e.Keys["jobtypetext"] = TypeText(e.Type);
            e.Keys["scriptsource"] = e.Job != null && e.Settings.Settings_SessionName != "" ? e.Settings.Settings_SessionName : Stem(e.Script);
            log.Add(e);
            running = e;
            if (e.Note != null || Over(e))
                Finish(e, e.Note != null ? 1 : 0, e.Note);
            return e;
        }

        // Whether a started job has run its time: at once, or the seed's JobSeconds; never while held.
        private static bool Over(Entry e) => !HoldJobs && (L(seed, "JobSeconds") == 0 || Now - e.Id >= L(seed, "JobSeconds"));

        // A backup that selects nothing ends with a warning.
        private static void Finish(Entry e, int errors, string note)
        {
            bool backup = e.Type == JobType.JOB_BACKUP || e.Type == JobType.JOB_DRBACKUP;
            e.Warnings = errors == 0 && backup && !e.Settings.Selections.Any(x => x.StartsWith("+")) ? 1 : 0;
            e.Note = note ?? (e.Warnings > 0 ? "Completed: nothing was selected" : "Completed");
            e.Errors = errors;
            e.Ended = true;
            running = null;
            e.Keys["endtime"] = Math.Max(Now, e.Id).ToString();
            e.Keys["errors"] = errors.ToString();
            e.Keys["warnings"] = e.Warnings.ToString();
            if (e.Type == JobType.JOB_VMBACKUP_SFRB && errors == 0)
                e.DataId = Guid.NewGuid().ToString();
            List<string> table;
            envVars.TryGetValue(e.Script, out table);
            var lines = new List<string>
            {
                "Job: " + e.Keys["scriptsource"], "Type: " + e.Keys["jobtypetext"], "Script: " + e.Script,
                "Started: " + DateTimeOffset.FromUnixTimeSeconds(e.Id).LocalDateTime,
                "Ended: " + DateTimeOffset.FromUnixTimeSeconds(long.Parse(e.Keys["endtime"])).LocalDateTime,
                "Device: " + e.Settings.Settings_DeviceUnit
            };
            lines.AddRange(e.Settings.Selections.Select(x => "Selection: " + x));
            lines.AddRange((table ?? new List<string>()).Select((x, i) => string.Format("Variable {0}: {1}", i, x)));
            lines.AddRange(new[] { "Result: " + e.Note, "Errors: " + errors, "Warnings: " + e.Warnings });
            // A restorable VM backup names its data id, the restore point a file restore asks for.
            if (e.DataId != null)
                lines.Add("Data id: " + e.DataId);
            Directory.CreateDirectory(logFolder);
            // Under the very name the agent opens (logpath + "\\" + starttimehex + ".txt"), on Linux too.
            File.WriteAllLines(e.Keys["logpath"] + "\\" + e.Keys["starttimehex"] + ".txt", lines.ToArray());
        }

        // Ends a job no longer held, then starts the run-once schedules that are due, one at a time;
        // a run-once schedule goes once it has run.
        private static void Tick()
        {
            if (running != null && Over(running))
                Finish(running, 0, null);
            for (int i = 0; i < slots.Length && running == null; i++)
            {
                if (slots[i].id != 0 && slots[i].schMode == SchedMode.SM_RUN_ONCE && slots[i].startTime <= Now)
                {
                    NS_SCHEDULE due = slots[i];
                    slots[i] = new NS_SCHEDULE();
                    Start(S(due.scriptPath), SettingsType.ST_SYNC, due.id);
                }
            }
        }

        // Job.StatusSummaryEnum: 0 none, 1 running, 2 failed, 3 complete, 4 complete with warnings.
        private static int Status(Entry e) => e == null ? 0 : !e.Ended ? 1 : e.Errors > 0 ? 2 : e.Warnings > 0 ? 4 : 3;

        // The VM job's node of alvono_GetJobs (full) or alvono_RefreshJobStatus, from its script.
        private static XElement JobNode(string id, bool full)
        {
            var s = new BSettingsClass();
            s.Settings_LoadScript(id, SettingsType.ST_ALVONO);
            bool replication = s.Settings_JobType == JobType.JOB_VMREPLICATION;
            Entry last = log.LastOrDefault(x => x.Job == id);
            NS_SCHEDULE schedule = slots.FirstOrDefault(x => x.id != 0 && Stem(S(x.scriptPath)).Split('.')[0] == id);
            var node = new XElement("Job", new XAttribute("JobId", id), new XAttribute("StatusSummary", Status(last)),
                new XAttribute("Name", s.Settings_SessionName), new XAttribute("DestinationSummary", replication ? s.Settings_TargetHost : s.Settings_DeviceUnit));
            if (schedule.id != 0)
                node.Add(new XAttribute("NextRun", schedule.startTime));
            if (last != null)
                node.Add(new XAttribute("LastRun", last.Id));
            if (full)
                node.Add(new XAttribute("MachineId", jobs[id]), new XAttribute("Type", replication ? "replication" : "sfrb"), new XAttribute("TargetHostId", s.Settings_TargetHostId),
                    new XAttribute("BackupType", s.Settings_BackupType == BackupType.BCKTYPE_INCREMENTAL ? "incremental" : s.Settings_BackupType == BackupType.BCKTYPE_DIFFERENTIAL ? "differential" : "full"));
            return node;
        }

        private static string History(Entry e)
        {
            bool restore = e.Type == JobType.JOB_VMRESTORE_SFRB;
            return new XElement("Configuration", new XElement("JobHistory",
                new XAttribute("JobType", (int)e.Type), new XAttribute("LogId", e.Id.ToString("x")), new XAttribute("DataId", e.DataId ?? ""),
                new XAttribute("Status", Status(e)), new XAttribute("IsRestoreable", e.DataId != null ? "true" : "false"),
                new XAttribute("StartTime", e.Id), new XAttribute("EndTime", e.Keys["endtime"]), new XAttribute("EndTimeEx", e.Keys["endtime"]),
                new XAttribute("NumInfo", 0), new XAttribute("NumWarnings", e.Warnings), new XAttribute("NumErrors", e.Errors),
                new XAttribute("Rst_bkpid", restore ? e.Settings.Settings_VMSourceDataId : ""), new XAttribute("Rst_vmname", restore ? e.Settings.Settings_TargetVMName : ""),
                new XAttribute("Rst_dstpath", restore ? e.Settings.Settings_TargetDataStore : ""))).ToString();
        }

        #endregion

        #region alvono_*

        public void alvono_AddHyperVisor(ref NS_HYPERVISOR hypervisor, out string hypervisorId, int pingRequired, out int pingOk, out int result, out string message)
        {
            lock (Sync)
            {
                hypervisorId = "";
                string address = S(hypervisor.address);
                ALVONOType type = hypervisor.ALVONOType;
                if (hvs.Values.Any(h => h.Type == type && Same(h.Address, address)))
                    throw Com(2851, string.Format("A hypervisor at {0} already exists", address));
                pingOk = 1;
                Ok(out result, out message);
                if (pingRequired != 0)
                    Ping(type, address, S(hypervisor.user), S(hypervisor.password), out pingOk, out result, out message);
                if (pingOk == 0 || result == 0)
                    return;
                var hv = new Hv { Id = Guid.NewGuid().ToString(), Type = type, Address = address, Name = S(hypervisor.name), User = S(hypervisor.user), Password = S(hypervisor.password) };
                hvs[hypervisorId = hv.Id] = hv;
            }
        }

        public void alvono_AddMachine(ref NS_MACHINE machine, out int result, out string message)
        {
            lock (Sync)
            {
                Register(GetHv(S(machine.parentid)), S(machine.id), S(machine.name));
                Ok(out result, out message);
            }
        }

        public void alvono_CleanJobHistory(string jobId, string logId)
        {
            lock (Sync)
            {
                foreach (Entry e in log.Where(x => x.Job == jobId && x.Ended && (logId == "" || x.Id.ToString("x") == logId)))
                    e.Job = null;
            }
        }

        // A hypervisor whose machines are still registered stays.
        public void alvono_DeleteHyperVisor(string hypervisorId, out int result, out string message)
        {
            lock (Sync)
            {
                GetHv(hypervisorId);
                Ok(out result, out message);
                if (vms.Values.Any(v => Same(v.HvId, hypervisorId)))
                {
                    result = 0;
                    message = "The hypervisor still has registered machines";
                }
                else
                    hvs.Remove(hypervisorId);
            }
        }

        public void alvono_DeleteJob(string jobId, out int result, out string message)
        {
            lock (Sync)
            {
                NeedJob(jobId);
                if (running != null && running.Job == jobId)
                    throw Com(2861, string.Format("Job {0} is running", jobId));
                string machineId = jobs[jobId];
                jobs.Remove(jobId);
                // A machine registered for its jobs (alvono_InitScript) goes with its last job.
                if (!jobs.ContainsValue(machineId))
                    vms.Remove(machineId);
                string file = BSettingsClass.ScriptFile(jobId, SettingsType.ST_ALVONO);
                if (file != null)
                    File.Delete(file);
                foreach (Entry e in log.Where(x => x.Job == jobId))
                    e.Job = null;
                Ok(out result, out message);
            }
        }

        // A machine that still has jobs stays.
        public void alvono_DeleteMachine(string machineId, out int result, out string message)
        {
            lock (Sync)
            {
                GetVm(machineId);
                Ok(out result, out message);
                if (jobs.Values.Any(m => Same(m, machineId)))
                {
                    result = 0;
                    message = "The machine still has jobs";
                }
                else
                    vms.Remove(machineId);
            }
        }

        public void alvono_GetAppInfo(out string logExePath, out string logDataPath, out int replicationEnabled, out int sfrbEnabled, out int osSupportsVirtual)
        {
            logExePath = A(seed, "LogViewer");
            logDataPath = logFolder;
            replicationEnabled = ReplicationEnabled ? 1 : 0;
            sfrbEnabled = FileLevelBackupEnabled ? 1 : 0;
            osSupportsVirtual = VirtualOsSupported ? 1 : 0;
        }

        public void alvono_GetDataStores(string hypervisorId, out string xml, out int result, out string message)
        {
            lock (Sync)
            {
                Hv hv = GetHv(hypervisorId);
                xml = Xml(Host(hv.Type, hv.Address).Elements("DataStore").Select(d => new XElement("DataStore",
                    new XAttribute("Name", A(d, "Name")), new XAttribute("DataCenterName", A(d, "DataCenter")), new XAttribute("IsAccessible", A(d, "Accessible", "true")))));
                Ok(out result, out message);
            }
        }

        public void alvono_GetHyperVisor(ref NS_HYPERVISOR hypervisor, string hypervisorId, out int result, out string message)
        {
            lock (Sync)
            {
                Hv hv = GetHv(hypervisorId);
                hypervisor.ALVONOType = hv.Type;
                hypervisor.id = Put(hypervisor.id, hv.Id);
                hypervisor.address = Put(hypervisor.address, hv.Address);
                hypervisor.name = Put(hypervisor.name, hv.Name);
                hypervisor.user = Put(hypervisor.user, hv.User);
                hypervisor.password = Put(hypervisor.password, hv.Password);
                Ok(out result, out message);
            }
        }

        // Local: a hypervisor on this machine.
        public void alvono_GetHyperVisors(out string xml, out int result, out string message)
        {
            lock (Sync)
            {
                xml = Xml(hvs.Values.Select(h => new XElement("HyperVisor", new XAttribute("ID", h.Id), new XAttribute("Type", h.Type == ALVONOType.VMWARE ? "VMware" : "HyperV"),
                    new XAttribute("Name", h.Name), new XAttribute("Address", h.Address), new XAttribute("User", h.User),
                    new XAttribute("Local", Same(h.Address, "localhost") || Same(h.Address, Environment.MachineName) ? "true" : "false"), new XAttribute("Password", h.Password))));
                Ok(out result, out message);
            }
        }

        // The VM backups kept in the folder: per machine a Machine document, then one Job document per backup.
        public void alvono_GetImportableBackups(string folder, out object backups)
        {
            lock (Sync)
            {
                var docs = new List<string>();
                foreach (var machine in log.Where(e => e.DataId != null && Same(e.Settings.Settings_DeviceUnit.TrimEnd('\\', '/'), (folder ?? "").TrimEnd('\\', '/')))
                    .GroupBy(e => e.Settings.Settings_MachineId, StringComparer.OrdinalIgnoreCase))
                {
                    Vm vm;
                    vms.TryGetValue(machine.Key, out vm);
                    Hv hv = vm == null ? new Hv { Id = "", Name = "" } : hvs[vm.HvId];
                    docs.Add(new XElement("Machine", new XAttribute("Path", hv.Name + "\\" + (vm == null ? machine.Key : vm.Name)), new XAttribute("VisorId", hv.Id),
                        new XAttribute("VisorType", hv.Type == ALVONOType.VMWARE ? "VMware" : "HyperV"), new XAttribute("Id", machine.Key), new XAttribute("Name", vm == null ? machine.Key : vm.Name)).ToString());
                    docs.AddRange(machine.Select(e => new XElement("Job", new XAttribute("BackupTime", e.Id), new XAttribute("BackupId", e.DataId)).ToString()));
                }
                backups = docs.Count == 0 ? null : docs.ToArray();
            }
        }

        public void alvono_GetJobHistory(string jobId, out object logs)
        {
            lock (Sync)
            {
                NeedJob(jobId);
                logs = log.Where(e => e.Job == jobId).Select(History).ToArray();
            }
        }

        public void alvono_GetJobs(string machineId, out string xml, out int result, out string message)
        {
            lock (Sync)
            {
                xml = Xml(jobs.Where(j => (machineId == "" || Same(j.Value, machineId)) && BSettingsClass.ScriptFile(j.Key, SettingsType.ST_ALVONO) != null).Select(j => JobNode(j.Key, true)));
                Ok(out result, out message);
            }
        }

        // The folders and machines in a folder of the hypervisor's seed host.
        public void alvono_GetMachineNodes(string hypervisorId, string path, out string xml, out int result, out string message)
        {
            lock (Sync)
            {
                Hv hv = GetHv(hypervisorId);
                XElement folder = Walk(Host(hv.Type, hv.Address), path, "Folder");
                Ok(out result, out message);
                xml = folder == null ? "" : Xml(folder.Elements("Folder").Select(f => new XElement("Folder", new XAttribute("Name", A(f, "Name"))))
                    .Concat(folder.Elements("Machine").Select(m => new XElement("Machine", new XAttribute("ID", A(m, "Id")), new XAttribute("Name", A(m, "Name"))))));
                if (folder == null)
                {
                    result = 0;
                    message = string.Format("Folder {0} not found on {1}", path, hv.Address);
                }
            }
        }

        public void alvono_GetMachinePath(string machineId, out string path, int withName)
        {
            lock (Sync)
            {
                Vm vm = GetVm(machineId);
                path = withName == 0 ? vm.Folder : vm.Folder == "" ? vm.Name : vm.Folder + "\\" + vm.Name;
            }
        }

        public void alvono_GetMachineStatus(string machineId, ref VMStatus status, out int result, out string message)
        {
            lock (Sync)
            {
                Vm vm = GetVm(machineId);
                status = status == VMStatus.REQUEST_REPLICA ? vm.Replica : status == VMStatus.REQUEST_CBT ? vm.Cbt : vm.Power;
                Ok(out result, out message);
            }
        }

        public void alvono_GetMachines(string hypervisorId, out string xml, out int result, out string message)
        {
            lock (Sync)
            {
                Hv hv = GetHv(hypervisorId);
                xml = Xml(vms.Values.Where(v => v.HvId == hv.Id).Select(v => new XElement("Machine", new XAttribute("ID", v.Id), new XAttribute("Name", v.Name))));
                Ok(out result, out message);
            }
        }

        public void alvono_GetMountStatus(string dataId, out int status, out string mountList)
        {
            lock (Sync)
            {
                string letters;
                mounts.TryGetValue(dataId ?? "", out letters);
                status = 1;
                mountList = string.Concat((letters ?? "").Select(l => l + ":\\"));
            }
        }

        public void alvono_GetProgress(out int startTime, out int totalKB, out int currentKB, out int percentComplete, out int asPercent, int percentInterval)
        {
            lock (Sync)
                startTime = running == null ? 0 : running.Id;
            totalKB = currentKB = percentComplete = 0;
            asPercent = 1;
        }

        // Where a VM backup job keeps the machine: its destination, then the machine name.
        public void alvono_GetStoredMachinePath(string jobId, out string path, int withName)
        {
            lock (Sync)
            {
                NeedJob(jobId);
                var s = new BSettingsClass();
                s.Settings_LoadScript(jobId, SettingsType.ST_ALVONO);
                path = s.Settings_DeviceUnit.TrimEnd('\\') + "\\" + GetVm(jobs[jobId]).Name;
            }
        }

        // A new VM job; it registers its machine, since the agent adds jobs without alvono_AddMachine.
        public void alvono_InitScript(ref NS_MACHINE machine, out string jobId, out int result, out string message)
        {
            lock (Sync)
            {
                Hv hv = GetHv(S(machine.parentid));
                Vm vm;
                if (!vms.TryGetValue(S(machine.id), out vm))
                    vm = Register(hv, S(machine.id), S(machine.name));
                jobId = (++jobCounter).ToString("x");
                jobs[jobId] = vm.Id;
                Ok(out result, out message);
            }
        }

        // Mounts a restorable VM backup on the next free drive letter from Z down.
        public void alvono_MountBackup(string hypervisorId, string dataId, string path, string domainAndUser, string password, out string driveLetters)
        {
            lock (Sync)
            {
                GetHv(hypervisorId);
                if (!log.Any(e => e.DataId != null && e.DataId == dataId))
                    throw Com(2508, string.Format("No backup files for {0}", dataId));
                string used = string.Concat(mounts.Values), letters;
                char letter = "ZYXWVUTSRQPONMLKJIHGFED".FirstOrDefault(c => used.IndexOf(c) < 0);
                if (letter == default(char))
                    throw Com(2509, "No free drive letter");
                mounts.TryGetValue(dataId, out letters);
                mounts[dataId] = letters + letter;
                driveLetters = letter + ":";
            }
        }

        public void alvono_PingHyperVisor(ref NS_HYPERVISOR hypervisor, out int canPing, out int result, out string message)
        {
            lock (Sync)
                Ping(hypervisor.ALVONOType, S(hypervisor.address), S(hypervisor.user), S(hypervisor.password), out canPing, out result, out message);
        }

        public void alvono_RefreshJobStatus(string jobId, out string xml, out int result, out string message)
        {
            lock (Sync)
            {
                if (jobId != "")
                    NeedJob(jobId);
                xml = Xml(jobs.Keys.Where(j => (jobId == "" || j == jobId) && BSettingsClass.ScriptFile(j, SettingsType.ST_ALVONO) != null).Select(j => JobNode(j, false)));
                Ok(out result, out message);
            }
        }

        // Suspend and resume need a running (suspended) machine or replication; the rest always apply.
        public void alvono_RunMachineCommand(string machineId, VMCommand command, out int result, out string message)
        {
            lock (Sync)
            {
                Vm vm = GetVm(machineId);
                Ok(out result, out message);
                switch (command)
                {
                    case VMCommand.MACHINE_POWERON: vm.Power = VMStatus.MACHINE_POWEREDON; break;
                    case VMCommand.MACHINE_POWEROFF: vm.Power = VMStatus.MACHINE_POWEREDOFF; break;
                    case VMCommand.MACHINE_SUSPEND:
                    case VMCommand.MACHINE_RESUME:
                        bool suspend = command == VMCommand.MACHINE_SUSPEND;
                        if (vm.Power == (suspend ? VMStatus.MACHINE_POWEREDON : VMStatus.MACHINE_SUSPENDED))
                            vm.Power = suspend ? VMStatus.MACHINE_SUSPENDED : VMStatus.MACHINE_POWEREDON;
                        else
                        {
                            result = 0;
                            message = string.Format("Machine {0} is not {1}", vm.Name, suspend ? "running" : "suspended");
                        }
                        break;
                    case VMCommand.REPLICA_START: vm.Replica = VMStatus.REPLICA_STARTED; break;
                    case VMCommand.REPLICA_STOP: vm.Replica = VMStatus.REPLICA_STOPPED; break;
                    case VMCommand.REPLICA_SUSPEND:
                    case VMCommand.REPLICA_RESUME:
                        suspend = command == VMCommand.REPLICA_SUSPEND;
                        if (vm.Replica != (suspend ? VMStatus.REPLICA_STARTED : VMStatus.REPLICA_SUSPENDED))
                            throw Com(2505, string.Format("The replication of {0} is not {1}", vm.Name, suspend ? "started" : "suspended"));
                        vm.Replica = suspend ? VMStatus.REPLICA_SUSPENDED : VMStatus.REPLICA_STARTED;
                        break;
                    case VMCommand.VMCMD_ENABLE_CBT: vm.Cbt = VMStatus.CBT_ENABLED; break;
                    case VMCommand.VMCMD_DISABLE_CBT: vm.Cbt = VMStatus.CBT_DISABLED; break;
                }
            }
        }

        public void alvono_UnmountBackup(string hypervisorId, string dataId, string path, out string driveLetters)
        {
            lock (Sync)
            {
                GetHv(hypervisorId);
                string letters;
                mounts.TryGetValue(dataId ?? "", out letters);
                mounts.Remove(dataId ?? "");
                driveLetters = string.Concat((letters ?? "").Select(l => l + ":"));
            }
        }

        public void alvono_UpdateHyperVisor(ref NS_HYPERVISOR hypervisor, out int result, out string message)
        {
            lock (Sync)
            {
                Hv hv = GetHv(S(hypervisor.id));
                hv.Type = hypervisor.ALVONOType;
                hv.Address = S(hypervisor.address);
                hv.Name = S(hypervisor.name);
                hv.User = S(hypervisor.user);
                hv.Password = S(hypervisor.password);
                Ok(out result, out message);
            }
        }

        #endregion

        #region ext_*

        // The schedule whose script is \alvono\<job id>.<machine id>.nbk; 0 when there is none.
        public void ext_LookupScheduleId(string jobId, SettingsType settingsType, out int scheduleId, out int result, out string message)
        {
            lock (Sync)
            {
                NeedJob(jobId);
                scheduleId = slots.FirstOrDefault(x => x.id != 0 && Stem(S(x.scriptPath)).Split('.')[0] == jobId).id;
                Ok(out result, out message);
            }
        }

        public void ext_StartJob(string jobIdOrScriptPath, SettingsType settingsType, out int result, out string message)
        {
            lock (Sync)
            {
                Tick();
                if (settingsType == SettingsType.ST_ALVONO && BSettingsClass.ScriptFile(jobIdOrScriptPath, settingsType) == null)
                    throw Com(2855, string.Format("No script for job {0}", jobIdOrScriptPath));
                Start(jobIdOrScriptPath, settingsType, 0);
                Ok(out result, out message);
            }
        }

        #endregion

        #region cmc_*

        // Valid when they are a seed user's.
        public void cmc_CheckCredentials(string domain, string user, string password, ref int result)
        {
            if (EngineDown)
                throw new COMException("The engine service is not running", unchecked((int)0x800706BA));
            result = IsUser(domain, user, password) ? 1 : 0;
        }

        // changeFlags 1 with a new id creates the device; 0 updates the device of that id.
        public void cmc_ConfigDevice(Instance sdd, ref SdsId deviceId, int cmcDeviceClass, ref NS_DEVICE_DATA data, ref int changeFlags, out string message)
        {
            lock (Sync)
            {
                byte[] bytes = Bytes(data);
                string name = PacketName(bytes);
                bool xsp = cmcDeviceClass == (int)CMCDeviceClass.XSP, create = changeFlags != 0 && deviceId.id == 0;
                int id = deviceId.id;
                Dev dev = create ? new Dev { Id = ++nextId, Sdd = sdd.hHandle, FileSys = xsp ? "XSP" : "NTFS" } : devs.FirstOrDefault(d => d.Id == id && d.Data != null);
                message = name == "" ? "The device has no name"
                    : create && devs.Any(d => d.Data != null && d.Name == name) ? string.Format("A device named {0} already exists", name)
                    : dev == null ? string.Format("Device {0} not found", id) : "";
                changeFlags = message == "" ? 1 : 0;
                if (changeFlags == 0)
                    return;
                if (create)
                    devs.Add(dev);
                dev.Name = name;
                dev.ClassId = (xsp ? "nnwb://" : "ntwk://") + name;
                dev.Type = xsp ? NsMediaType.NS_NNWEB : NsMediaType.NS_NETWORK_DISK;
                dev.Data = bytes;
                deviceId.id = dev.Id;
            }
        }

        // A script that is not there is no error.
        public void cmc_DeleteScript(string scriptPath, JobType jobType)
        {
            lock (Sync)
            {
                string file = BSettingsClass.EnginePath(scriptPath);
                if (File.Exists(file))
                    File.Delete(file);
                envVars.Remove(file);
            }
        }

        // No licence key is ever given.
        public void cmc_GetClientDetail(out int oemId, out string productFullName, out string clientVersion, out string licenseType, out string licenseKey, out int vmReplicationEnabled, out int vmFileLevelBackupEnabled, out int virtualDashboardSupportedOs)
        {
            oemId = (int)L(seed, "OemId");
            productFullName = A(seed, "ProductName");
            clientVersion = A(seed, "Version");
            licenseType = A(seed, "LicenseType");
            licenseKey = "";
            vmReplicationEnabled = ReplicationEnabled ? 1 : 0;
            vmFileLevelBackupEnabled = FileLevelBackupEnabled ? 1 : 0;
            virtualDashboardSupportedOs = VirtualOsSupported ? 1 : 0;
        }

        public void cmc_GetClientProperty(int group, string name, out string value, out int result, out string message)
        {
            XElement property = seed.Elements("Property").FirstOrDefault(p => A(p, "Group") == group.ToString() && A(p, "Name") == name);
            value = DevicesReadOnly && name == "CMCDeviceControl" ? "0" : A(property, "Value");
            result = property == null ? 0 : 1;
            message = property == null ? string.Format("No client property {0} in group {1}", name, group) : "";
        }

        public void cmc_GetDRImageType(string baseFile, out DrEncodingType encodingType, out DrImageType imageType, out int result, out string message)
        {
            XElement image = seed.Elements("DrImage").FirstOrDefault(i => Same(A(i, "File"), baseFile));
            encodingType = (DrEncodingType)Enum.Parse(typeof(DrEncodingType), A(image, "Encoding", "ENCTYPE_NONE"));
            imageType = (DrImageType)Enum.Parse(typeof(DrImageType), A(image, "Type", "FULL"));
            result = image == null ? 0 : 1;
            message = image == null ? string.Format("{0} is not a DR image", baseFile) : "";
        }

        // key 1: the disks (diskId = disk number); key 0: the partitions of disk machineId. An empty path ends the list.
        public void cmc_GetDRPaths(int key, int machineId, int diskId, out string path, out int result, out string drPathOrMessage)
        {
            List<XElement> disks = seed.Elements("Disk").ToList();
            List<XElement> items = key == 1 ? disks : machineId >= 0 && machineId < disks.Count ? disks[machineId].Elements("Partition").ToList() : null;
            path = drPathOrMessage = items != null && diskId >= 0 && diskId < items.Count ? A(items[diskId], "Name") : "";
            result = items == null ? 0 : 1;
            if (items == null)
                drPathOrMessage = string.Format("Disk {0} not found", machineId);
        }

        // Enumeration (key ""): found is the index of the next key and advances, unchanged at the end.
        // Lookup (a key name): that key's value, "" when missing. Job id 0 is the latest job.
        public void cmc_GetLogDbxEntry(ref int id, ref int found, string keyOrLocator, out string key, out string value)
        {
            lock (Sync)
            {
                Tick();
                int wanted = id;
                Entry e = wanted == 0 ? log.LastOrDefault() : log.FirstOrDefault(x => x.Id == wanted);
                key = value = "";
                if (e != null && !string.IsNullOrEmpty(keyOrLocator) && e.Keys.ContainsKey(keyOrLocator))
                    value = e.Keys[key = keyOrLocator];
                else if (e != null && string.IsNullOrEmpty(keyOrLocator) && found >= 0 && found < KeyNames.Length)
                    value = e.Keys[key = KeyNames[found++]];
            }
        }

        // The backup scripts (of the job type; any type for JOB_UNSPECIFIED) under the script folder.
        // Index 0 gives the first name and sets index to the count; 1..count-1 give the others.
        public void cmc_GetScriptList(out string fileName, JobType jobType, ref int index)
        {
            var names = new List<string>();
            if (Directory.Exists(BSettingsClass.ScriptRoot))
            {
                foreach (string file in Directory.GetFiles(BSettingsClass.ScriptRoot, "*.nbk", SearchOption.AllDirectories).OrderBy(f => f))
                {
                    var s = new BSettingsClass();
                    try
                    {
                        s.Settings_LoadScript(file, SettingsType.ST_UNQUALIFIFED);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    if (jobType == JobType.JOB_UNSPECIFIED || s.Settings_JobType == jobType)
                        names.Add(Path.GetFileName(file));
                }
            }
            fileName = index >= 0 && index < names.Count ? names[index] : "";
            if (index == 0)
                index = names.Count;
        }

        // Index 0 sets index to the count; 1..count give the selections ("+path" or "-path").
        public void cmc_GetSelectedPaths(string scriptPath, JobType jobType, ref int index, out string path)
        {
            var s = new BSettingsClass();
            s.Settings_LoadScript(scriptPath, SettingsType.ST_SYNC);
            path = index > 0 && index <= s.Selections.Count ? s.Selections[index - 1] : "";
            if (index == 0)
                index = s.Selections.Count;
        }

        // The first call gives the entry count with an empty entry; then each entry by its index.
        public void cmc_PutEnvVarTable(string scriptName, JobType jobType, ref int index, string entry)
        {
            lock (Sync)
            {
                string file = BSettingsClass.EnginePath(scriptName);
                if (string.IsNullOrEmpty(entry) || !envVars.ContainsKey(file))
                    envVars[file] = Enumerable.Repeat("", Math.Max(index, 0)).ToList();
                if (!string.IsNullOrEmpty(entry) && index >= 0 && index < envVars[file].Count)
                    envVars[file][index] = entry;
            }
        }

        public void cmc_TestDRSecretKey(string baseFile, string secretKey, out int success, out int result, out string message)
        {
            XElement image = seed.Elements("DrImage").FirstOrDefault(i => Same(A(i, "File"), baseFile));
            success = image != null && A(image, "SecretKey") == (secretKey ?? "") ? 1 : 0;
            result = image == null ? 0 : 1;
            message = image == null ? string.Format("{0} is not a DR image", baseFile) : success == 0 ? "The secret key does not match" : "";
        }

        // An online-backup (xSP) device connects when its packet holds the seed XspServer's address,
        // user and password; a network device when it has a name.
        public void cmc_TestDevice(Instance sdd, ref SdsId deviceId, int cmcDeviceClass, ref NS_DEVICE_DATA data, ref int changeFlags, out string message)
        {
            byte[] bytes = Bytes(data);
            XElement server = seed.Element("XspServer");
            bool ok = cmcDeviceClass == (int)CMCDeviceClass.XSP
                ? server != null && Holds(bytes, A(server, "Address")) && Holds(bytes, A(server, "User")) && Holds(bytes, A(server, "Password"))
                : PacketName(bytes) != "";
            changeFlags = ok ? 1 : 0;
            message = ok ? "" : "Unable to connect to the device with these settings";
        }

        // Sent when the seed Smtp's host and port match, there is a recipient, and with authentication
        // the Smtp user and password match.
        public void cmc_TestEmail(string senderName, string senderAddress, string sendTo, string sendCc, string smtpHost, int auth, int port, string user, string password, int retries, int timeout, int useSsl, ref int result)
        {
            XElement smtp = seed.Element("Smtp");
            result = smtp != null && Same(A(smtp, "Host"), smtpHost) && A(smtp, "Port", "25") == port.ToString() && !string.IsNullOrEmpty(sendTo)
                && (auth == 0 || A(smtp, "User") == (user ?? "") && A(smtp, "Password") == (password ?? "")) ? 1 : 0;
        }

        // Reachable when the folder exists; with a user name the credentials must be a seed user's.
        public void cmc_TestNetworkConnection(string uncPath, string domain, string user, string password, ref int status, out string message)
        {
            bool exists = !string.IsNullOrEmpty(uncPath) && (Directory.Exists(uncPath) || Directory.Exists(uncPath.Replace('\\', '/')));
            bool valid = string.IsNullOrEmpty(user) || IsUser(domain, user, password);
            status = exists && valid ? 1 : 0;
            message = !exists ? string.Format("The network path {0} was not found", uncPath) : !valid ? "Logon failure: unknown user name or bad password" : "";
        }

        // Always refused: the stand-in accepts no licence key.
        public void cmc_UpdateClientLicense(string licenseKey, out int success, out string message)
        {
            success = 0;
            message = "The licence key was not accepted.";
        }

        #endregion

        #region Ctl_*

        // The seed's devices, then the ones configured through cmc_ConfigDevice.
        public void Ctl_GetDevices(int deviceType, out NS_DEVICES devices)
        {
            lock (Sync)
            {
                devices = new NS_DEVICES
                {
                    numDevices = devs.Count,
                    device = devs.Select(d => new NS_DEVICE
                    {
                        name = Z(d.Name), classId = Z(d.ClassId), filesys = Z(d.FileSys), devtype = d.Type,
                        hSDD = new Instance { hHandle = d.Sdd }, deviceId = new SdsId { id = d.Id }, totspace = d.Total, freespace = d.Free
                    }).ToArray()
                };
            }
        }

        // A Windows LCID, 1033 unless the seed names one.
        public void Ctl_GetLanguage(out LangType language) => language = (LangType)(int)(L(seed, "Language") != 0 ? L(seed, "Language") : 1033);

        public void Ctl_GetLicenseInfo(out NS_LIC_INFO info) => info = new NS_LIC_INFO { localBackup = (byte)L(seed, "LocalBackup") };

        // The OEM mail settings come from the seed's OemMail element, one attribute per field.
        public void Ctl_GetOEMInfo(out NS_OEM_INFO info)
        {
            XElement oem = seed.Element("OemMail");
            object mail = new NS_OEM_MAIL_SETTINGS();
            foreach (var field in typeof(NS_OEM_MAIL_SETTINGS).GetFields())
                field.SetValue(mail, field.FieldType == typeof(int) ? (object)(int)L(oem, field.Name) : Z(A(oem, field.Name)));
            info = new NS_OEM_INFO
            {
                oemMailSettings = (NS_OEM_MAIL_SETTINGS)mail, reportEmailHeaderLogoUrl = Z(A(oem, "reportEmailHeaderLogoUrl")),
                reportEmailFooterLogoUrl = Z(A(oem, "reportEmailFooterLogoUrl")), reportEmailFooterCompanyAddress = Z(A(oem, "reportEmailFooterCompanyAddress"))
            };
        }

        public void Ctl_GetRegistrationInfo(out NS_REG_INFO info)
        {
            lock (Sync)
                info = reg;
        }

        // A stopped engine service takes its running job with it: that job never gets an end.
        public void Ctl_Ping()
        {
            if (EngineDown)
            {
                lock (Sync)
                    running = null;
                throw new COMException("The engine service is not running", unchecked((int)0x800706BA));
            }
            lock (Sync)
                Tick();
        }

        // A trial counts as started once a start time has been put.
        public void Ctl_PutRegistrationInfo(ref NS_REG_INFO info)
        {
            lock (Sync)
            {
                reg = info;
                reg.regHasStartedTrial = reg.regStartTrialTime != 0 ? 1 : reg.regHasStartedTrial;
            }
        }

        #endregion

        #region Job_* / Log_*

        // jobId 0: no job runs.
        public void Job_GetInfo(ref NS_JOBINFO info)
        {
            lock (Sync)
            {
                Tick();
                info.jobId = running == null ? 0 : running.Id;
                info.schId = running == null ? 0 : running.SchId;
                info.scriptPath = Put(info.scriptPath, running == null ? "" : running.Script);
            }
        }

        public void Job_GetStatus(ref NS_JOBSTATUS status)
        {
            lock (Sync)
            {
                Tick();
                status.state = running == null ? eJobState.JOBSTATE_NONE : (eJobState)1;
                status.device = Put(status.device, running == null ? "" : running.Settings.Settings_DeviceUnit);
                status.filename = Put(status.filename, running == null ? "" : running.Script);
                status.status = Put(status.status, running == null ? "" : "Running " + running.Keys["jobtypetext"]);
            }
        }

        public void Job_Start(ref NS_JOBINFO info)
        {
            lock (Sync)
            {
                Tick();
                info.jobId = Start(S(info.scriptPath), SettingsType.ST_SYNC, info.schId).Id;
            }
        }

        // The running job ends as failed.
        public void Job_Stop(JobStopCode code)
        {
            lock (Sync)
            {
                if (running == null)
                    throw Com(2858, "No job is running");
                Finish(running, 1, "Stopped by the user");
            }
        }

        // found is the index of the next finished job and advances, unchanged at the end.
        public void Log_GetNext(ref int found, out NS_LOG_INFO info)
        {
            lock (Sync)
            {
                Tick();
                List<Entry> ended = log.Where(e => e.Ended).ToList();
                info = new NS_LOG_INFO { logId = found >= 0 && found < ended.Count ? ended[found++].Id : 0 };
            }
        }

        #endregion

        #region Sch_* (100 slots)

        private static NS_SCHEDULE Copy(NS_SCHEDULE s)
        {
            s.schName = Z(S(s.schName), 100);
            s.runAs = Z(S(s.runAs), 100);
            s.scriptPath = Z(S(s.scriptPath), 4096);
            s.dayOfWeekMask = (int[])(s.dayOfWeekMask ?? new int[7]).Clone();
            return s;
        }

        private static int Slot(int scheduleId)
        {
            int slot = Array.FindIndex(slots, x => x.id != 0 && x.id == scheduleId);
            if (slot < 0)
                throw Com(2500, string.Format("Schedule {0} not found", scheduleId));
            return slot;
        }

        public void Sch_Add(ref NS_SCHEDULE schedule, out int scheduleId)
        {
            lock (Sync)
            {
                int slot = Array.FindIndex(slots, x => x.id == 0);
                if (slot < 0)
                    throw Com(2500, "All schedule slots are in use");
                schedule.id = scheduleId = ++schCounter;
                slots[slot] = Copy(schedule);
            }
        }

        public void Sch_Delete(int scheduleId)
        {
            lock (Sync)
                slots[Slot(scheduleId)] = new NS_SCHEDULE();
        }

        public void Sch_Get(int scheduleId, out NS_SCHEDULE schedule)
        {
            lock (Sync)
                schedule = Copy(slots[Slot(scheduleId)]);
        }

        // id 0: an empty slot.
        public void Sch_GetByIndex(int index, out NS_SCHEDULE schedule)
        {
            lock (Sync)
            {
                if (index < 0 || index >= slots.Length)
                    throw Com(2500, string.Format("No schedule slot {0}", index));
                schedule = Copy(slots[index]);
            }
        }

        public void Sch_Modify(ref NS_SCHEDULE schedule)
        {
            lock (Sync)
                slots[Slot(schedule.id)] = Copy(schedule);
        }

        #endregion

        #region Sds_*

        public void Sds_AllocateFind(out SdsFind find)
        {
            lock (Sync)
            {
                find = new SdsFind { hFind = ++nextId };
                finds[find.hFind] = null;
            }
        }

        public void Sds_ReleaseFind(SdsFind find)
        {
            lock (Sync)
                finds.Remove(find.hFind);
        }

        public void Sds_DeleteDevice(Instance sdd, ref SdsId deviceId)
        {
            lock (Sync)
                devs.Remove(GetDev(deviceId, true));
        }

        // The device kinds that can be added: online backup (xSP) and network shares.
        public void Sds_GetAddDeviceTypes(int deviceType, out NS_ADDDEVICES types)
        {
            types = new NS_ADDDEVICES
            {
                numTypes = 2,
                type = new[]
                {
                    new NS_ADDDEVICE_TYPE { mediaType = NsMediaType.NS_NNWEB, hSDD = new Instance { hHandle = 8 } },
                    new NS_ADDDEVICE_TYPE { mediaType = NsMediaType.NS_NETWORK_DISK, hSDD = new Instance { hHandle = 16 } }
                }
            };
        }

        // The packet given to cmc_ConfigDevice; all zero for a seed device.
        public void Sds_GetDeviceData(Instance sdd, ref SdsId deviceId, out NS_DEVICE_DATA data)
        {
            lock (Sync)
                data = new NS_DEVICE_DATA { version = 1, data = (GetDev(deviceId, false).Data ?? new byte[4096]).Select(b => new Byte { value = b }).ToArray() };
        }

        // The seed's media; the listing ends by throwing.
        public void Sds_FindMediaFirst(SdsFind find, int deviceTypeMask, out Instance sdd, out SdsId mediaId, out NS_MEDIAINFO mediaInfo)
        {
            lock (Sync)
            {
                XElement media = Open(find, seed.Elements("Media"));
                if (media == null)
                    throw Com(2500, "No media");
                sdd = new Instance { hHandle = 1 };
                mediaId = IdOf(media);
                mediaInfo = MediaInfo(media);
            }
        }

        public void Sds_FindMediaNext(SdsFind find, out Instance sdd, out SdsId mediaId, out NS_MEDIAINFO mediaInfo)
        {
            lock (Sync)
            {
                XElement media = Next(find);
                sdd = new Instance { hHandle = 1 };
                mediaId = IdOf(media);
                mediaInfo = MediaInfo(media);
            }
        }

        public void Sds_FindMediaClose(SdsFind find)
        {
            lock (Sync)
                finds[find.hFind] = null;
        }

        // The media's sessions: none gives an empty name; the listing past the last one throws.
        public void Sds_FindSessionFirst(SdsFind find, Instance sdd, ref SdsId mediaId, out SdsId sessionId, out NS_SESSIONINFO sessionInfo, int flags)
        {
            lock (Sync)
            {
                XElement session = Open(find, Item(mediaId.id, "Media").Elements("Session"));
                sessionId = IdOf(session);
                sessionInfo = SessionInfo(session);
            }
        }

        public void Sds_FindSessionNext(SdsFind find, out SdsId sessionId, out NS_SESSIONINFO sessionInfo, int flags)
        {
            lock (Sync)
            {
                XElement session = Next(find);
                sessionId = IdOf(session);
                sessionInfo = SessionInfo(session);
            }
        }

        public void Sds_FindSessionClose(SdsFind find) => Sds_FindMediaClose(find);

        public void Sds_OpenStore(Instance sdd, ref SdsId sessionId, StoreOpenMode mode, int flags, int reserved, out SdsStore store)
        {
            lock (Sync)
                store = new SdsStore { hStore = IdOf(Item(sessionId.id, "Session")).id };
        }

        // The folders and files under path in the store's session; an empty name ends the listing.
        public void Sds_FindObjectFirst(SdsFind find, SdsStore store, ref SdsId context, string path, out SdsId parentId, out NS_OBJECTINFO objectInfo)
        {
            lock (Sync)
            {
                XElement folder = Walk(Item(store.hStore, "Session"), path, "Folder");
                if (folder == null)
                    throw Com(2500, string.Format("{0} is not in the session", path));
                parentId = IdOf(folder.AncestorsAndSelf("Session").First());
                objectInfo = ObjectInfo(Open(find, folder.Elements().Where(e => e.Name == "Folder" || e.Name == "File")));
            }
        }

        public void Sds_FindObjectNext(SdsFind find, out SdsId parentId, out NS_OBJECTINFO objectInfo)
        {
            lock (Sync)
            {
                parentId = new SdsId();
                objectInfo = ObjectInfo(Next(find, false));
            }
        }

        public void Sds_FindObjectClose(SdsFind find) => Sds_FindMediaClose(find);

        // "" is the top of the plug-in tree (id 0); any other text a '\'-separated plug-in path.
        public void Sds_StringToId(string text, out SdsId id)
        {
            lock (Sync)
            {
                XElement plugin = Walk(seed, text, "Plugin");
                if (plugin == null)
                    throw Com(2500, string.Format("No plug-in {0}", text));
                id = IdOf(plugin == seed ? null : plugin);
            }
        }

        public void Sds_IdToString(ref SdsId id, out string text)
        {
            lock (Sync)
            {
                XElement plugin;
                ids.TryGetValue(id.id, out plugin);
                text = plugin == null ? "" : string.Join("\\", plugin.AncestorsAndSelf("Plugin").Reverse().Select(p => A(p, "Name")));
            }
        }

        // The plug-ins under searchPath; the listing ends by throwing.
        public void Sds_FindPluginFirst(SdsFind find, ref SdsId topLevel, string searchPath, out SdsId id, out NS_OBJECTINFO objectInfo)
        {
            lock (Sync)
            {
                XElement parent = Walk(seed, searchPath, "Plugin");
                XElement plugin = parent == null ? null : Open(find, parent.Elements("Plugin"));
                if (plugin == null)
                    throw Com(2500, string.Format("No plug-ins under {0}", searchPath));
                id = IdOf(plugin);
                objectInfo = ObjectInfo(plugin);
            }
        }

        public void Sds_FindPluginNext(SdsFind find, out SdsId id, out NS_OBJECTINFO objectInfo)
        {
            lock (Sync)
            {
                XElement plugin = Next(find);
                id = IdOf(plugin);
                objectInfo = ObjectInfo(plugin);
            }
        }

        public void Sds_FindPluginClose(SdsFind find) => Sds_FindMediaClose(find);

        // The plug-in tree is the seed's; there is nothing to refresh.
        public void Sds_RefreshPlugins(Dword restartPeriod)
        {
        }

        #endregion
    }
}
