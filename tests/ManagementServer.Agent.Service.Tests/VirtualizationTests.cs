/*
 * Checks the hypervisor, virtual object, VM backup job and VM file restore callbacks. Most are
 * sent through Call, which serializes arguments to JSON against the parameter types of
 * IAgentServiceCallback, and their replies are read back with Result. Tests add a VMware
 * hypervisor with AddVCenter and a Hyper-V one as needed, build jobs with Job, and delete what
 * they added in finally, since the "agent" collection shares the engine and the server. The static
 * BControlClass flags ReplicationEnabled, FileLevelBackupEnabled and HoldJobs are reset in finally
 * for the same reason.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml.Linq;
using BackupClientEngineControlLib;
using ManagementServer.Agent.Service.AgentService;
using ManagementServer.Agent.Service.Client;
using ManagementServer.Encryption;
using ManagementServer.Stub;
using Xunit;
using JobType = ManagementServer.Agent.Service.AgentService.JobType;
using static ManagementServer.Agent.Service.Tests.AgentFixture;

namespace ManagementServer.Agent.Service.Tests
{
    /// <summary>Hypervisors, virtual objects, VM backup jobs and VM file restore, driven as the server drives them.</summary>
    [Collection("agent")]
    public class VirtualizationTests
    {
        /// <summary>
        /// Machine ids the inventory is expected to hold: App01 under the VMware hypervisor and
        /// Web01 under the Hyper-V one.
        /// </summary>
        private static readonly Guid App01 = new Guid("826e3872-ada9-4a9c-af2b-940181f11e60");
        private static readonly Guid Web01 = new Guid("9EB24139-BB20-4B01-ACC1-DDD6401285A8");
        /// <summary>
        /// Every trigger here starts at this local time, which must come back unchanged after a
        /// round trip.
        /// </summary>
        private static readonly DateTime Start = new DateTime(2030, 1, 2, 3, 4, 0, DateTimeKind.Local);

        private readonly AgentFixture agent;

        public VirtualizationTests(AgentFixture agent)
        {
            this.agent = agent;
        }

        [Fact]
        public void HypervisorsAreAddedListedUpdatedAndDeleted()
        {
            // GetHypervisors needs both flags on; they are static, so both are cleared in finally.
            BControlClass.ReplicationEnabled = BControlClass.FileLevelBackupEnabled = true;
            try
            {
                Guid vc = this.AddVCenter();
                // The false argument is AddHypervisor's testConnection, so no connection is tried
                // for this one.
                Guid hv = Result<Guid>(this.Call("AddHypervisor", new HyperVHypervisor { Name = "hv", Address = "hv.test.local", UserName = @"CORP\hvadmin", Password = EncryptionUtility.Encrypt("hv-secret") }, false));
                // The update keeps the HypervisorId and replaces the name, address, user and
                // password.
                Assert.Equal("UpdateHypervisor returned", this.Call("UpdateHypervisor", new VMwareHypervisor { HypervisorId = vc, Name = "vc renamed", Address = "vc.test.local", UserName = "administrator", Password = EncryptionUtility.Encrypt("vc-secret") }));

                Hypervisor[] listed = Result<Hypervisor[]>(this.Call("GetHypervisors"));
                // Listed hypervisors keep their concrete type and come back with the password
                // decrypted, for example vc-secret rather than its ciphertext. Each is picked by
                // id, so any other hypervisors in the list are ignored.
                Assert.Equal(new[] { "VMwareHypervisor vc renamed vc.test.local administrator vc-secret", @"HyperVHypervisor hv hv.test.local CORP\hvadmin hv-secret" },
                    new[] { vc, hv }.Select(id => listed.Single(h => h.HypervisorId == id)).Select(h => string.Join(" ", h.GetType().Name, h.Name, h.Address, h.UserName, h.Password)));

                Assert.Equal("DeleteHypervisor returned", this.Call("DeleteHypervisor", vc));
                Assert.Equal("DeleteHypervisor returned", this.Call("DeleteHypervisor", hv));
                // Deleting an id that is already gone gives HypervisorNotFoundFault.
                Assert.StartsWith("DeleteHypervisor fault HypervisorNotFoundFault: ", this.Call("DeleteHypervisor", hv));
            }
            finally
            {
                BControlClass.ReplicationEnabled = BControlClass.FileLevelBackupEnabled = false;
            }
        }

        /// <summary>
        /// With only one of the two flags on, listing is refused with
        /// VirtualizationNotPermittedException inside an AgentFault.
        /// </summary>
        [Theory]
        [InlineData(true, false)]
        [InlineData(false, true)]
        public void HypervisorsAreListedOnlyWithReplicationAndFileLevelBackupOn(bool replication, bool fileLevel)
        {
            BControlClass.ReplicationEnabled = replication;
            BControlClass.FileLevelBackupEnabled = fileLevel;
            try
            {
                Assert.StartsWith("GetHypervisors fault AgentFault: \"Exception of type 'ManagementServer.Agent.Service.Client.Exceptions.VirtualizationNotPermittedException' was thrown.\"",
                    this.Call("GetHypervisors"));
            }
            finally
            {
                BControlClass.ReplicationEnabled = BControlClass.FileLevelBackupEnabled = false;
            }
        }

        /// <summary>
        /// Each case is refused for its own reason. An empty name or address is a precondition
        /// fault, an unknown address fails to connect, and a wrong password gives the engine's
        /// logon message. A Hyper-V entry with the address of the one added first already exists,
        /// even with testConnection false.
        /// </summary>
        [Theory]
        [InlineData("", "vc.test.local", "vc-secret", true, "PreconditionFault: \"The hypervisor name is empty.\"")]
        [InlineData("vc", "", "vc-secret", true, "PreconditionFault: \"The hypervisor address is empty.\"")]
        [InlineData("vc", "nowhere.test.local", "vc-secret", true, "FailedToConnectToHypervisorFault: ")]
        [InlineData("vc", "vc.test.local", "wrong", true, "VirtualizationFault: \"Logon failure: unknown user name or bad password\"")]
        [InlineData("vc", "hv.test.local", "", false, "HypervisorAlreadyExistsFault: ")]
        public void AddingAHypervisorTheCodeOrEngineRefusesGivesItsFault(string name, string address, string password, bool testConnection, string fault)
        {
            // hv is added first without a connection test, so every case runs with it present and
            // the duplicate case has something to clash with.
            Guid hv = Result<Guid>(this.Call("AddHypervisor", new HyperVHypervisor { Name = "hv", Address = "hv.test.local" }, false));
            try
            {
                // Only the hv.test.local case uses a HyperVHypervisor, so it matches the type of
                // the existing entry.
                Hypervisor hypervisor = address == "hv.test.local" ? (Hypervisor)new HyperVHypervisor() : new VMwareHypervisor();
                hypervisor.Name = name;
                hypervisor.Address = address;
                hypervisor.UserName = "administrator";
                hypervisor.Password = EncryptionUtility.Encrypt(password);
                Assert.StartsWith("AddHypervisor fault " + fault, this.Call("AddHypervisor", hypervisor, testConnection));
            }
            finally
            {
                // The hypervisor added first is deleted whatever the case did.
                this.Call("DeleteHypervisor", hv);
            }
        }

        [Fact]
        public void VirtualObjectsAreTheInventoryUnderTheParent()
        {
            Guid vc = this.AddVCenter();
            Guid hv = Result<Guid>(this.Call("AddHypervisor", new HyperVHypervisor { Name = "hv", Address = "hv.test.local" }, false));
            var dc1 = new VirtualFolder { Name = "DC1" };
            try
            {
                // The root of vc holds datastore ds1 and folder DC1. Its machines sit deeper, so
                // none are listed here even though VirtualMachine is asked for.
                Assert.Equal(new[] { "VirtualDatastore ds1", "VirtualFolder DC1" }, this.Objects(vc, null, VirtualObjectTypes.Datastore | VirtualObjectTypes.Folder | VirtualObjectTypes.VirtualMachine));
                Assert.Equal(new[] { "VirtualFolder Prod" }, this.Objects(vc, dc1, VirtualObjectTypes.Folder));
                Assert.Empty(this.Objects(vc, dc1, VirtualObjectTypes.VirtualMachine));
                // A folder is addressed by its chain of Parent links, here Prod under DC1, which
                // holds app01.
                Assert.Equal(new[] { "VMwareVirtualMachine app01 " + App01 }, this.Objects(vc, new VirtualFolder { Name = "Prod", Parent = dc1 }, VirtualObjectTypes.VirtualMachine));
                // The Hyper-V root holds the machine WEB01 directly and no datastore.
                Assert.Equal(new[] { "HyperVVirtualMachine WEB01 " + Web01 }, this.Objects(hv, null, VirtualObjectTypes.Datastore | VirtualObjectTypes.VirtualMachine));
                // Guid.Empty names no hypervisor, so the lookup fails with
                // HypervisorDoesNotExistFault.
                Assert.StartsWith("GetVirtualObjects fault HypervisorDoesNotExistFault", this.Call("GetVirtualObjects", Guid.Empty, null, VirtualObjectTypes.Folder));
            }
            finally
            {
                this.Call("DeleteHypervisor", vc);
                this.Call("DeleteHypervisor", hv);
            }
        }

        /// <summary>
        /// Each job kind is added, read, updated, run and deleted, and its history must be recorded
        /// as file-level or replication.
        /// </summary>
        [Theory]
        [InlineData(typeof(VMwareVirtualMachineFileLevelBackupJob), JobType.VirtualMachineFileLevelBackup)]
        [InlineData(typeof(HyperVVirtualMachineFileLevelBackupJob), JobType.VirtualMachineFileLevelBackup)]
        [InlineData(typeof(VMwareVirtualMachineReplicationBackupJob), JobType.VirtualMachineReplicationBackup)]
        [InlineData(typeof(HyperVVirtualMachineReplicationBackupJob), JobType.VirtualMachineReplicationBackup)]
        public void AVmBackupJobIsAddedReadUpdatedRunAndDeleted(Type kind, JobType historyType)
        {
            Guid vc = this.AddVCenter();
            Guid hv = Result<Guid>(this.Call("AddHypervisor", new HyperVHypervisor { Name = "hv", Address = "hv.test.local" }, false));
            try
            {
                // Kinds whose name starts with VMware get the VMware hypervisor; the rest get the
                // Hyper-V one.
                VirtualMachineBackupJob job = Job(kind, kind.Name.StartsWith("VMware") ? vc : hv);
                job.RunAs = new RunAsSpecifiedUser { UserName = @"CORP\backup", Password = EncryptionUtility.Encrypt("secret") };
                long id = Result<long>(this.Call("AddJob", job));

                VirtualMachineBackupJob read = Result<VirtualMachineBackupJob>(this.Call("GetJob", id));
                // The RunAs user CORP\backup comes back split into Domain CORP and UserName
                // backup, with the password decrypted. The trigger is compared as JSON.
                Assert.Equal(new object[] { kind, id, job.Name, "CORP backup secret", job.Source.VirtualMachineId, Json(job.Trigger) },
                    new object[] { read.GetType(), read.JobId, read.Name, string.Join(" ", ((RunAsSpecifiedUser)read.RunAs).Domain, ((RunAsSpecifiedUser)read.RunAs).UserName, ((RunAsSpecifiedUser)read.RunAs).Password), read.Source.VirtualMachineId, Json(read.Trigger) });

                // UpdateJob finds the job by JobId, so the id returned by AddJob is set first.
                job.JobId = id;
                job.Name += " renamed";
                job.RunAs = new RunAsCurrentUser();
                Assert.Equal("UpdateJob returned", this.Call("UpdateJob", job));
                read = Result<VirtualMachineBackupJob>(this.Call("GetJob", id));
                Assert.Equal(new object[] { job.Name, typeof(RunAsCurrentUser) }, new object[] { read.Name, read.RunAs.GetType() });

                Assert.Equal("StartBackupJob returned", this.Call("StartBackupJob", id));
                Pass();
                // History picks the newest entry with the name, which is the run of the renamed
                // job.
                JobHistory history = this.History(job.Name);
                // Status is compared as a byte, the form JobHistory holds it in.
                Assert.Equal(new object[] { historyType, (byte)JobStatus.Finished }, new object[] { history.JobType, history.Status });

                Assert.Equal("DeleteJob returned", this.Call("DeleteJob", id));
                // A deleted id gives an AgentFault that names the id, not a typed fault.
                Assert.StartsWith("GetJob fault AgentFault: \"The job id " + id + " is not found.\"", this.Call("GetJob", id));
            }
            finally
            {
                this.Call("DeleteHypervisor", vc);
                this.Call("DeleteHypervisor", hv);
            }
        }

        /// <summary>
        /// One trigger of each kind, all sharing the same start; NoTrigger has no start at all.
        /// </summary>
        public static readonly TheoryData<Trigger> Triggers = new TheoryData<Trigger>
        {
            new OneTimeTrigger { StartDateTime = Start },
            new MinutesAndSecondsTrigger { StartDateTime = Start, Minutes = 5, Seconds = 30 },
            new HourlyTrigger { StartDateTime = Start, Hours = 2 },
            new DailyTrigger { StartDateTime = Start, Days = 2, DaysOfWeek = DaysOfWeek.Sunday | DaysOfWeek.Wednesday | DaysOfWeek.Saturday },
            new WeeklyTrigger { StartDateTime = Start, Weeks = 3 },
            new MonthlyTrigger { StartDateTime = Start, DayOfMonth = 15, Months = 2 },
            new NoTrigger(),
        };

        [Theory]
        [MemberData(nameof(Triggers))]
        public void ATriggerComesBackAsItWasGiven(Trigger trigger)
        {
            Guid vc = this.AddVCenter();
            try
            {
                VirtualMachineBackupJob job = Job(typeof(VMwareVirtualMachineFileLevelBackupJob), vc);
                job.Trigger = trigger;
                long id = Result<long>(this.Call("AddJob", job));
                // Both sides go through Json<Trigger>, so they are serialized against the same
                // declared type and are equal only if every field came back.
                Assert.Equal(Json(trigger), Json(Result<VirtualMachineBackupJob>(this.Call("GetJob", id)).Trigger));
                this.Call("DeleteJob", id);
            }
            finally
            {
                this.Call("DeleteHypervisor", vc);
            }
        }

        /// <summary>
        /// Retention and backup type must survive AddJob and GetJob. A DeleteOlderBackups span
        /// comes back in whole days, so 2.9 days reads as P2D. The value 0 of the "all" case is
        /// unused.
        /// </summary>
        [Theory]
        [InlineData("all", 0, VirtualMachineFileLevelBackupType.Full, "KeepAllBackups")]
        [InlineData("recent", 4, VirtualMachineFileLevelBackupType.Incremental, "\"NumberOfBackups\":4")]
        [InlineData("older", 2.9, VirtualMachineFileLevelBackupType.Differential, "\"TimeSpan\":\"P2D\"")]
        public void RetentionAndBackupTypeComeBackInWholeDays(string retention, double value, VirtualMachineFileLevelBackupType type, string expected)
        {
            Guid vc = this.AddVCenter();
            try
            {
                var job = (VirtualMachineFileLevelBackupJob)Job(typeof(VMwareVirtualMachineFileLevelBackupJob), vc);
                job.Type = type;
                // NumberOfBackups takes the value cast to int, so 4 stays 4.
                job.RetentionPolicy = retention == "all" ? new KeepAllBackups() : retention == "recent" ? (RetentionPolicy)new KeepTheMostRecentNumberOfBackups { NumberOfBackups = (int)value } : new DeleteOlderBackups { TimeSpan = TimeSpan.FromDays(value) };
                long id = Result<long>(this.Call("AddJob", job));
                var read = Result<VirtualMachineFileLevelBackupJob>(this.Call("GetJob", id));
                Assert.Equal(type, read.Type);
                Assert.Contains(expected, Json(read.RetentionPolicy));
                this.Call("DeleteJob", id);
            }
            finally
            {
                this.Call("DeleteHypervisor", vc);
            }
        }

        [Fact]
        public void EngineErrorsOfAVmJobComeAsTheirTypedFaults()
        {
            Guid vc = this.AddVCenter();
            long id = 0;
            try
            {
                VirtualMachineBackupJob job = Job(typeof(VMwareVirtualMachineFileLevelBackupJob), vc);
                // A fresh random machine id is not in the inventory, so AddJob fails with
                // VirtualMachineNotFoundFault.
                job.Source.VirtualMachineId = Guid.NewGuid();
                Assert.StartsWith("AddJob fault VirtualMachineNotFoundFault: ", this.Call("AddJob", job));

                // This valid job's id is the one finally deletes; if AddJob fails, id stays 0.
                id = Result<long>(this.Call("AddJob", Job(typeof(VMwareVirtualMachineFileLevelBackupJob), vc)));
                // A schedule step that fails on update leaves the job in place.
                VirtualMachineBackupJob unscheduled = Job(typeof(VMwareVirtualMachineFileLevelBackupJob), vc);
                unscheduled.JobId = id;
                // A bare Trigger instance is none of the known trigger kinds, so scheduling
                // rejects it.
                unscheduled.Trigger = new Trigger();
                Assert.StartsWith("UpdateJob fault AgentFault: \"Unknown Trigger", this.Call("UpdateJob", unscheduled));
                Assert.StartsWith("GetJob returned", this.Call("GetJob", id));

                // With HoldJobs on, the first start keeps running, so a second start and a delete
                // both meet the running job.
                BControlClass.HoldJobs = true;
                this.Call("StartBackupJob", id);
                Assert.StartsWith("StartBackupJob fault JobInProgressFault: ", this.Call("StartBackupJob", id));
                Assert.StartsWith("DeleteJob fault JobIsRunningFault: ", this.Call("DeleteJob", id));
            }
            finally
            {
                BControlClass.HoldJobs = false;
                new BControlClass().Ctl_Ping();
                this.Call("DeleteJob", id);
                this.Call("DeleteHypervisor", vc);
            }
        }

        [Fact]
        public void AFileFromAVmBackupIsRestoredAsARunningJob()
        {
            Guid vc = this.AddVCenter();
            long id = Result<long>(this.Call("AddJob", Job(typeof(VMwareVirtualMachineFileLevelBackupJob), vc)));
            try
            {
                this.Call("StartBackupJob", id);
                // The backup's history is looked up by the job id in lower-case hex, for example
                // id 26 as 1a. Each log is an XML string, and the last one belongs to the latest
                // run.
                new BControlClass().alvono_GetJobHistory(id.ToString("x"), out object logs);
                // The DataId attribute of that log's JobHistory element is the restore point the
                // restore source refers to.
                Guid point = Guid.Parse((string)XElement.Parse(((string[])logs).Last()).Element("JobHistory").Attribute("DataId"));

                // HoldJobs keeps the restore running, so GetActiveRestoreJob can still see it.
                BControlClass.HoldJobs = true;
                long running = Result<long>(this.Call("StartRestoreJob", new VMwareVirtualMachineFileLevelRestoreJob
                {
                    Name = "restore app01", RunAs = new RunAsCurrentUser(),
                    Source = new VirtualMachineFileLevelRestoreSource { BackupJobId = point, Path = new NetworkPath { Path = @"\\nas\vm" } },
                    Destination = new VMwareVirtualMachineFileLevelRestoreDestination
                    {
                        Hypervisor = new VMwareHypervisor { HypervisorId = vc, Address = "vc.test.local", UserName = "administrator", Password = "vc-secret" },
                        VirtualDatacenterFolderPath = new VirtualFolder { Name = "Prod", Parent = new VirtualFolder { Name = "DC1" } }, VirtualDatastoreName = "ds1", VirtualMachineName = "app01-restored"
                    }
                }));
                var active = Result<VMwareVirtualMachineFileLevelRestoreJob>(this.Call("GetActiveRestoreJob"));
                // The active restore job must carry the id StartRestoreJob returned and report
                // IsRunning.
                Assert.Equal(new object[] { running, true }, new object[] { active.JobId, active.IsRunning });
            }
            finally
            {
                BControlClass.HoldJobs = false;
                new BControlClass().Ctl_Ping();
                this.Call("DeleteJob", id);
                this.Call("DeleteHypervisor", vc);
            }
        }

        [Fact]
        public void RestoringAPointNoJobHoldsGivesJobNotFoundFault()
        {
            Guid point = Guid.NewGuid();
            // The fault names the missing point in N format: 32 hex digits without hyphens.
            Assert.StartsWith("StartRestoreJob fault JobNotFoundFault: \"Job with id: " + point.ToString("N") + " was not found\"", this.Call("StartRestoreJob", new HyperVVirtualMachineFileLevelRestoreJob
            {
                RunAs = new RunAsCurrentUser(),
                Source = new VirtualMachineFileLevelRestoreSource { BackupJobId = point, Path = new LocalPath { Path = "/tmp" } },
                Destination = new HyperVVirtualMachineFileLevelRestoreDestination { Hypervisor = new HyperVHypervisor { HypervisorId = Guid.NewGuid() } }
            }));
        }

        /// <summary>A job of the kind for the seed's machine of the hypervisor: daily, keeps 3, to a network path.</summary>
        private static VirtualMachineBackupJob Job(Type kind, Guid hypervisorId)
        {
            // kind must be a concrete VirtualMachineBackupJob type with a public parameterless
            // constructor, as Activator.CreateInstance needs. The job is named after the type, so
            // jobs of different kinds differ by name.
            var job = (VirtualMachineBackupJob)Activator.CreateInstance(kind);
            bool vmware = kind.Name.StartsWith("VMware");
            job.Name = kind.Name;
            job.RunAs = new RunAsCurrentUser();
            // VMware kinds back up app01 by App01, the others WEB01 by Web01, each under the given
            // hypervisor.
            job.Source = vmware ? (VirtualMachine)new VMwareVirtualMachine { HypervisorId = hypervisorId, VirtualMachineId = App01, Name = "app01" } : new HyperVVirtualMachine { HypervisorId = hypervisorId, VirtualMachineId = Web01, Name = "WEB01" };
            job.Trigger = new DailyTrigger { StartDateTime = Start, DaysOfWeek = DaysOfWeek.Monday | DaysOfWeek.Friday };
            // File-level kinds get a network destination with encrypted credentials and keep the
            // three newest backups. Replication kinds get a replica destination: for VMware a new
            // machine app01-replica in ds1 under DC1, for Hyper-V only the hypervisor id.
            var fileLevel = job as VirtualMachineFileLevelBackupJob;
            if (fileLevel != null)
            {
                fileLevel.Destination = new VirtualMachineFileLevelBackupDestination { Path = new NetworkPath { Path = @"\\nas\vm", UserName = @"CORP\backup", Password = EncryptionUtility.Encrypt("secret") } };
                fileLevel.RetentionPolicy = new KeepTheMostRecentNumberOfBackups { NumberOfBackups = 3 };
            }
            else if (vmware)
            {
                job.Destination = new VMwareVirtualMachineReplicationBackupDestination { HypervisorId = hypervisorId, VirtualDatastoreName = "ds1", VirtualMachineName = "app01-replica", VirtualDatacenterFolderPath = new VirtualFolder { Name = "DC1" } };
            }
            else
            {
                job.Destination = new VirtualMachineReplicationBackupDestination { HypervisorId = hypervisorId };
            }

            return job;
        }

        private Guid AddVCenter()
        {
            // true tests the connection, so the engine must accept these credentials for
            // vc.test.local.
            return Result<Guid>(this.Call("AddHypervisor", new VMwareHypervisor { Name = "vc", Address = "vc.test.local", UserName = "administrator", Password = EncryptionUtility.Encrypt("vc-secret") }, true));
        }

        private string[] Objects(Guid hypervisorId, VirtualObject parent, VirtualObjectTypes types)
        {
            // Each object is shown as type name, name and, for machines only, the machine id. Trim
            // drops the trailing space otherwise, giving for example "VirtualFolder DC1".
            return Result<VirtualObject[]>(this.Call("GetVirtualObjects", hypervisorId, parent, types))
                .Select(o => (o.GetType().Name + " " + o.Name + " " + ((o as VirtualMachine)?.VirtualMachineId.ToString() ?? string.Empty)).Trim()).ToArray();
        }

        /// <summary>Calls the callback operation with the arguments in JSON, as typed on the server's command line.</summary>
        private string Call(string operation, params object[] args)
        {
            // The parameters are looked up by operation name on IAgentServiceCallback, so each
            // argument is serialized against its declared parameter type by position, and a null
            // parent still gets a type.
            var parameters = typeof(IAgentServiceCallback).GetMethod(operation).GetParameters();
            return this.agent.Server.Call(operation + string.Concat(args.Select((a, i) => " " + StubServer.ToJson(a, parameters[i].ParameterType))));
        }

        private static string Json<T>(T value)
        {
            // T is the static type at the call site, so a value held in a Trigger variable is
            // serialized against Trigger.
            return StubServer.ToJson(value, typeof(T));
        }

        private JobHistory History(string jobName)
        {
            // JobHistories is shared with the running server and read under its lock. Last throws
            // when no entry has the name.
            lock (this.agent.Server.JobHistories)
            {
                return this.agent.Server.JobHistories.Last(h => h.JobName == jobName);
            }
        }
    }
}
