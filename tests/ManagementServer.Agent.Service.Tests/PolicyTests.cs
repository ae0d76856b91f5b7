/*
 * Checks how the agent turns the management server's backup policies into engine scripts under
 * \cmc\ with matching schedules, and how policies made on the client are listed and promoted to
 * server policies. Each test puts policies into the server's shared data with Serve, which makes
 * the agent sync either through the HandleBackupPoliciesChanged callback or through ReInitialize.
 * The test then reads back what the engine holds through Script, Selections and Schedule.
 * Client-made policies are written straight into the engine by LocalPolicy and taken out by
 * RemoveLocalPolicy. Each test that serves policies ends with Serve(false) and no policies, so
 * later tests in the shared "agent" collection start with none of ids 101 to 199.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using BackupClientEngineControlLib;
using ManagementServer.Agent.Service.AgentService;
using ManagementServer.Agent.Service.Client;
using ManagementServer.Stub;
using Xunit;
using JobType = BackupClientEngineControlLib.JobType;
using static ManagementServer.Agent.Service.Tests.AgentFixture;

namespace ManagementServer.Agent.Service.Tests
{
    /// <summary>
    /// J3 (server policies become engine scripts and schedules) and J4 (client-made policies), driven as the
    /// management server drives them.
    /// </summary>
    [Collection("agent")]
    public class PolicyTests
    {
        private readonly AgentFixture agent;

        public PolicyTests(AgentFixture agent)
        {
            this.agent = agent;
        }

        [Fact]
        public void ServerPoliciesBecomeScriptsAndSchedules()
        {
            // Both policies start with the selections +C:\Data and -C:\Data\Temp from Policy. The
            // disk one also points at custom selection 101, whose paths are added to the server
            // data below and are expected after the policy's own selections.
            BackupPolicy disk = Policy(101, "Sync disk", @"c:\Backups\Sync.nbd", ScheduleType.Daily);
            disk.CustomSelection = new CustomSelection { CustomSelectionId = 101, ExcludeMask = "*.tmp" };
            BackupPolicy share = Policy(102, "Sync share", @"\\localhost\backups", ScheduleType.Never);
            // The server data is shared with the running server, so each change to it is made
            // under its lock.
            lock (this.agent.Server.Data)
            {
                this.agent.Server.Data.CustomSelectionPaths.Add(new CustomSelectionPaths
                {
                    CustomSelectionId = 101, Paths = new[] { new custom_selection_paths { SelectionType = "+", SelectionPath = @"C:\Users\Public" } }
                });
            }

            try
            {
                this.Serve(true, disk, share);
                BSettings script = Script("Sync disk");
                // The file path c:\Backups\Sync.nbd is expected to give device unit C:\Backups
                // with the drive upper-cased, device name C:\ and media name Sync.
                Assert.Equal(new object[] { @"C:\Backups", "C:\\", "Sync" }, new object[] { script.Settings_DeviceUnit, script.Settings_DeviceName, script.Settings_MediaName });
                Assert.Equal(new[] { @"+C:\Data", @"-C:\Data\Temp", @"+C:\Users\Public" }, Selections("Sync disk"));
                NS_FILTER filter;
                script.Settings_ReadFilter(out filter);
                // The custom selection's exclude mask must reach the script's read filter.
                Assert.Equal("*.tmp", Text(filter.ExcludeMask));
                Assert.Equal(SchedMode.SM_RUN_DAILY, Schedule("Sync disk").Value.schMode);
                // A UNC device path keeps the path as the unit and gets a network device class id;
                // with ScheduleType.Never no schedule is made.
                Assert.Equal(new[] { @"\\localhost\backups", "ntwk://Backups share" }, new[] { Script("Sync share").Settings_DeviceUnit, Script("Sync share").Settings_DeviceClassId });
                Assert.Null(Schedule("Sync share"));

                // A changed policy (LastModified) is fetched and applied again; one with the old date is left alone.
                disk.BasicData.LastModified = disk.BasicData.LastModified.AddHours(1);
                disk.Selections = new[] { new BackupPolicySelection { SelectionType = "+", Path = @"C:\Other" } };
                disk.Schedule.ScheduleType = ScheduleType.Weekly;
                // The share policy keeps its LastModified, so this new media name must not reach
                // its script, which still says Sync below.
                share.Device.MediaName = "unchanged date";
                this.Serve(true, disk, share);
                // The new selections replace the old ones entirely, while the path of custom
                // selection 101 is still appended.
                Assert.Equal(new[] { @"+C:\Other", @"+C:\Users\Public" }, Selections("Sync disk"));
                Assert.Equal(SchedMode.SM_RUN_WEEKLY, Schedule("Sync disk").Value.schMode);
                Assert.Equal("Sync", Script("Sync share").Settings_MediaName);

                // A policy the server dropped goes with its script and schedule.
                this.Serve(true, share);
                // Loading a script that is absent throws COMException, which these tests take as
                // proof that no script exists.
                Assert.Throws<COMException>(() => Script("Sync disk"));
                Assert.Null(Schedule("Sync disk"));
                Assert.Equal(@"\\localhost\backups", Script("Sync share").Settings_DeviceUnit);
            }
            finally
            {
                lock (this.agent.Server.Data)
                {
                    // Only custom selection 101 is removed, so entries for other tests stay.
                    this.agent.Server.Data.CustomSelectionPaths.RemoveAll(c => c.CustomSelectionId == 101);
                }

                // Serving no policies through a reconnect leaves the agent with none of this
                // test's policies.
                this.Serve(false);
            }
        }

        [Fact]
        public void ClientPolicyListsAndActivatesAsServerPolicy()
        {
            // The promoted server policy is named after the machine and the client name joined by
            // an underscore, for example MACHINE_Mine on a machine called MACHINE.
            string serverName = Environment.MachineName + "_Mine";
            int id = LocalPolicy("Mine");
            try
            {
                Assert.Equal("HandleGetClientBackupPolicies returned [\"Mine\"]", this.agent.Server.Call("HandleGetClientBackupPolicies"));
                Assert.Equal("HandleActivateClientBackupPolicy returned", this.agent.Server.Call("HandleActivateClientBackupPolicy \"admin\" \"Mine\""));

                // The agent's ActivateBackupPolicy request is read from the server's log. Its JSON
                // doubles each backslash, so C:\Mine appears as C:\\Mine, and the user name given
                // to the callback is sent as the last argument.
                string sent = this.agent.WaitFor("recv ActivateBackupPolicy");
                Assert.Contains("\"PolicyName\":\"" + serverName + "\"", sent);
                Assert.Contains("\"Path\":\"C:\\\\Mine\"", sent);
                Assert.Contains("\"RunBefore\":\"prepare.cmd\"", sent);
                Assert.EndsWith(" \"admin\"", sent);
                // Activation removes the client schedule and the \local\ script, so neither can be
                // found afterwards.
                Assert.Null(Schedule("Mine"));
                Assert.Throws<COMException>(() => new BSettingsClass().Settings_LoadScript(@"\local\Mine.nbk", SettingsType.ST_SYNC));

                // The sync that follows brings it back as a server policy, which is not a client policy.
                Assert.Equal(@"E:\", Script(serverName).Settings_DeviceUnit);
                // The weekly schedule of the local policy carries over to the schedule of the
                // server policy.
                Assert.Equal(SchedMode.SM_RUN_WEEKLY, Schedule(serverName).Value.schMode);
                Assert.Equal("HandleGetClientBackupPolicies returned []", this.agent.Server.Call("HandleGetClientBackupPolicies"));
            }
            finally
            {
                // The local schedule may already be gone after activation; RemoveLocalPolicy
                // checks before deleting it.
                RemoveLocalPolicy("Mine", id);
                lock (this.agent.Server.Data)
                {
                    // The promoted policy was added to the server data by the activation, so it is
                    // removed by name rather than by the id range Serve clears.
                    this.agent.Server.Data.Policies.RemoveAll(p => p.BasicData.PolicyName == serverName);
                }

                this.Serve(false);
            }
        }

        /// <summary>
        /// Each device path either resolves to a device name and unit or is rejected, leaving no
        /// script. The second policy, Device ok, must apply in every case, so one bad device does
        /// not stop the rest of the sync. For example [DISK]E:\&lt;BACKUPDIR&gt; gives name E:\ and
        /// unit E:\$Env Variable.item.0$, and a bare [DISK] gives C:\ for both. [TAPE], the
        /// unclosed [DISK and the plain Z:\Backups give no script.
        /// </summary>
        [Theory]
        [InlineData(@"[NET]", "Backups share", "Backups share")]
        [InlineData(@"[DISK]E:\<BACKUPDIR>", "E:\\", @"E:\$Env Variable.item.0$")]
        [InlineData(@"[DISK]<BACKUPDIR>\Backups", "C:\\", @"$Env Variable.item.0$\Backups")]
        [InlineData(@"[DISK]", "C:\\", "C:\\")]
        [InlineData(@"[DISK]Z:\<BACKUPDIR>", "C:\\", @"Z:\$Env Variable.item.0$")]
        [InlineData(@"[TAPE]", null, null)]
        [InlineData(@"[DISK", null, null)]
        [InlineData(@"Z:\Backups", null, null)]
        public void DevicePathsResolveToEngineDevicesAndAnUnknownOneIsSkippedWhileTheOthersApply(string devicePath, string deviceName, string deviceUnit)
        {
            try
            {
                this.Serve(false, Policy(103, "Device rule", devicePath, ScheduleType.Never), Policy(104, "Device ok", @"C:\Backups", ScheduleType.Never));
                Assert.Equal(@"C:\Backups", Script("Device ok").Settings_DeviceUnit);
                // A null expected name means the device path is rejected, so the policy must have
                // no script at all, not an empty one.
                if (deviceName == null)
                {
                    Assert.Throws<COMException>(() => Script("Device rule"));
                }
                else
                {
                    Assert.Equal(new[] { deviceName, deviceUnit }, new[] { Script("Device rule").Settings_DeviceName, Script("Device rule").Settings_DeviceUnit });
                }
            }
            finally
            {
                this.Serve(false);
            }
        }

        [Fact]
        public void ScheduleFieldsMapToTheEngineAndNeverRemovesTheSchedule()
        {
            // Monday and Friday every two weeks with a 90-minute limit are expected to map to
            // SM_RUN_WEEKLY, intervalWeeks 2 and timeoutSecTicks 90 × 60 = 5400, with intervalDays
            // and dayNumber at 1.
            BackupPolicy policy = Policy(105, "Schedule rule", @"C:\Backups", ScheduleType.Weekly);
            policy.Schedule.DaysOfWeek = DaysOfWeek.Monday | DaysOfWeek.Friday;
            policy.Schedule.IntervalWeeks = 2;
            policy.Schedule.MaximumRuntimeMinutes = 90;
            try
            {
                this.Serve(false, policy);
                NS_SCHEDULE schedule = Schedule("Schedule rule").Value;
                Assert.Equal(new object[] { SchedMode.SM_RUN_WEEKLY, 2, 1, 1, 5400, @"\cmc\Schedule rule.nbk" },
                    new object[] { schedule.schMode, schedule.intervalWeeks, schedule.intervalDays, schedule.dayNumber, schedule.timeoutSecTicks, Text(schedule.scriptPath) });
                // The day mask is Sunday-first: index 1 is Monday and index 5 is Friday.
                Assert.Equal(new[] { 0, 1, 0, 0, 0, 1, 0 }, schedule.dayOfWeekMask);
                // The engine's start time is the policy's first run time in Unix seconds.
                Assert.Equal(new DateTimeOffset(policy.Schedule.FirstRunDateTime).ToUnixTimeSeconds(), schedule.startTime);

                // Moving LastModified forward is what makes the agent apply the changed schedule
                // type. Never then deletes the schedule but keeps the script.
                policy.BasicData.LastModified = policy.BasicData.LastModified.AddHours(1);
                policy.Schedule.ScheduleType = ScheduleType.Never;
                this.Serve(false, policy);
                Assert.Null(Schedule("Schedule rule"));
                Assert.Equal(@"C:\Backups", Script("Schedule rule").Settings_DeviceUnit);
            }
            finally
            {
                this.Serve(false);
            }
        }

        [Fact]
        public void ClientPoliciesLeaveOutServerPolicies()
        {
            // The client policy is written straight to the engine, and the server-made one below
            // gets a schedule too, so both exist side by side when the client list is asked for.
            int id = LocalPolicy("Own");
            try
            {
                this.Serve(false, Policy(106, "Server made", @"C:\Backups", ScheduleType.Daily));
                Assert.NotNull(Schedule("Server made"));
                // Only the \local\ policy is listed; the \cmc\ one made from server policy 106 is
                // left out even though it also has a schedule.
                Assert.Equal("HandleGetClientBackupPolicies returned [\"Own\"]", this.agent.Server.Call("HandleGetClientBackupPolicies"));
            }
            finally
            {
                RemoveLocalPolicy("Own", id);
                this.Serve(false);
            }
        }

        [Fact]
        public void ActivatingAnUnknownClientPolicyIsAnAgentFault()
        {
            // An unknown name fails on the client side with the engine's "Unable to locate the
            // named schedule" text wrapped in an AgentFault.
            Assert.StartsWith("HandleActivateClientBackupPolicy fault AgentFault: \"An error occurred while getting backup policy \\\"Nope\\\" on the client: \\nSystem.Exception: Unable to locate the named schedule: Nope",
                this.agent.Server.Call("HandleActivateClientBackupPolicy \"admin\" \"Nope\""));
        }

        /// <summary>
        /// The server already holds MACHINE_Taken, so activating the client policy Taken clashes
        /// with it. With user name Taken the server reports a validation error about the existing
        /// name; with an empty user name it reports that the policy has no data.
        /// </summary>
        [Theory]
        [InlineData("Taken", "HandleActivateClientBackupPolicy fault AgentFault: \"A validation error occurred while activating backup policy \\\"Taken\\\" on the server: \\nA policy named ")]
        [InlineData("", "HandleActivateClientBackupPolicy fault AgentFault: \"An error occurred while activating backup policy \\\"Taken\\\" on the server: \\nThe policy has no data.")]
        public void ServerFaultsOnActivationComeBackAsAgentFaults(string userName, string expected)
        {
            int id = LocalPolicy("Taken");
            BackupPolicy taken = Policy(107, Environment.MachineName + "_Taken", @"C:\Backups", ScheduleType.Never);
            try
            {
                this.Serve(false, taken);
                Assert.StartsWith(expected, this.agent.Server.Call("HandleActivateClientBackupPolicy \"" + userName + "\" \"Taken\""));
                // A failed activation leaves the client policy's schedule in place.
                Assert.NotNull(Schedule("Taken"));
            }
            finally
            {
                RemoveLocalPolicy("Taken", id);
                this.Serve(false);
            }
        }

        /// <summary>A client-made policy: a backup script outside \cmc\ and its weekly schedule. Returns the schedule id.</summary>
        private static int LocalPolicy(string name)
        {
            // Builds a script outside \cmc\: a backup to E:\, media and session named after the
            // policy, a run-before command, and one selection of C:\ plus the name, for example
            // C:\Mine.
            var script = new BSettingsClass { Settings_JobType = JobType.JOB_BACKUP, Settings_DeviceUnit = @"E:\", Settings_MediaName = name, Settings_SessionName = name, Settings_BackupRunBefore = "prepare.cmd" };
            script.Settings_Select(@"C:\" + name);
            script.Settings_SaveScript(@"\local\" + name + ".nbk", SettingsType.ST_SYNC);
            // The text fields go through Buffer with sizes 100, 4096 and 100. The mask is Monday
            // and Friday, weekly, with a one-hour timeout of 3600 seconds.
            var schedule = new NS_SCHEDULE
            {
                schName = Buffer(name, 100), scriptPath = Buffer(@"\local\" + name + ".nbk", 4096), runAs = Buffer("", 100),
                schMode = SchedMode.SM_RUN_WEEKLY, dayOfWeekMask = new[] { 0, 1, 0, 0, 0, 1, 0 }, intervalWeeks = 1, timeoutSecTicks = 3600
            };
            int id;
            // The engine hands back the new schedule's id, which the caller keeps for
            // RemoveLocalPolicy.
            new BControlClass().Sch_Add(ref schedule, out id);
            return id;
        }

        private static void RemoveLocalPolicy(string name, int id)
        {
            // Activation can already have deleted the schedule, so it is deleted only if one still
            // exists under the name.
            if (Schedule(name) != null)
            {
                new BControlClass().Sch_Delete(id);
            }

            new BControlClass().cmc_DeleteScript(@"\local\" + name + ".nbk", JobType.JOB_UNSPECIFIED);
        }

        /// <summary>
        /// Makes these the server's policies of this class (ids 101-199), then has the agent sync: through the callback, or
        /// through its own reconnect (ReInitialize, which syncs as the start does).
        /// </summary>
        private void Serve(bool callback, params BackupPolicy[] policies)
        {
            lock (this.agent.Server.Data)
            {
                // Only ids 101 to 199 are replaced, so policies outside that range stay; calling
                // with no policies clears this class's set.
                this.agent.Server.Data.Policies.RemoveAll(p => p.BasicData.PolicyId > 100 && p.BasicData.PolicyId < 200);
                this.agent.Server.Data.Policies.AddRange(policies);
            }

            if (callback)
            {
                Assert.Equal("HandleBackupPoliciesChanged returned", this.agent.Server.Call("HandleBackupPoliciesChanged"));
            }
            else
            {
                // ReInitialize reconnects and syncs as at start, without the callback.
                AgentServiceClientSingleton.Instance.ReInitialize();
            }
        }

        private static BackupPolicy Policy(long id, string name, string devicePath, ScheduleType scheduleType)
        {
            // Every policy starts from the same base: owner admin, media Sync, session named after
            // the policy, selections +C:\Data and -C:\Data\Temp, empty settings and a fixed UTC
            // first run time. LastModified is fixed as well, so a test must move it forward for a
            // changed policy to be applied again.
            return new BackupPolicy
            {
                BasicData = new BackupPolicyBasicData
                {
                    PolicyId = id, PolicyName = name, OwnerName = "admin", LastModified = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc)
                },
                Device = new BackupPolicyDevice { DevicePath = devicePath, MediaName = "Sync", SessionName = name },
                Selections = new[]
                {
                    new BackupPolicySelection { SelectionType = "+", Path = @"C:\Data" },
                    new BackupPolicySelection { SelectionType = "-", Path = @"C:\Data\Temp" }
                },
                Settings = new BackupPolicySetting(),
                Schedule = new BackupPolicySchedule { ScheduleType = scheduleType, FirstRunDateTime = new DateTime(2024, 1, 1, 22, 0, 0, DateTimeKind.Utc) }
            };
        }

        /// <summary>The engine's \cmc\ script of a policy, read as the agent reads scripts.</summary>
        private static BSettings Script(string policyName)
        {
            BSettings settings = new BSettingsClass();
            settings.Settings_LoadScript("\\cmc\\" + policyName + ".nbk", SettingsType.ST_SYNC);
            return settings;
        }

        private static string[] Selections(string policyName)
        {
            var engine = new BControlClass();
            string path;
            int count = 0;
            // The first call, with count 0, returns only how many paths are selected. The loop
            // then asks for each path by its 1-based index; for three selections the count is 3
            // and paths 1, 2 and 3 are read in order.
            engine.cmc_GetSelectedPaths("\\cmc\\" + policyName + ".nbk", JobType.JOB_UNSPECIFIED, ref count, out path);
            var selections = new List<string>();
            for (int i = 1; i <= count; i++)
            {
                engine.cmc_GetSelectedPaths("\\cmc\\" + policyName + ".nbk", JobType.JOB_UNSPECIFIED, ref i, out path);
                selections.Add(path);
            }

            return selections.ToArray();
        }
    }
}
