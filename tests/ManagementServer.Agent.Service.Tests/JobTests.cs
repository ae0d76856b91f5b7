/*
 * Tests of how the agent reports, starts, stops and lists backup jobs. They send command lines to
 * the fixture's server and start jobs directly in the engine through BControlClass. Run writes a
 * script through Script and starts a job on it. Pass, imported from AgentFixture, runs one status
 * pass, and History reads the last history the server received for a job name. Serve replaces the
 * server's policies with ids 901 to 999 and notifies the agent. Tests that add policies call Serve
 * again in finally, and tests that set the static HoldJobs or EngineDown flags reset them there,
 * because the agent is shared by the collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using BackupClientEngineControlLib;
using ManagementServer.Agent.Service.AgentService;
using ManagementServer.Agent.Service.Client;
using ManagementServer.Stub;
using Xunit;
using EngineJobType = BackupClientEngineControlLib.JobType;
using JobType = ManagementServer.Agent.Service.AgentService.JobType;
using LogFileType = ManagementServer.Common.LogFileType;
using static ManagementServer.Agent.Service.Tests.AgentFixture;

namespace ManagementServer.Agent.Service.Tests
{
    /// <summary>
    /// J2 (job history and logs to the server), J5 (start a policy backup now), J6 (stop the running job) and J7
    /// (list jobs). A status pass is the agent's own timer handler run for ten ticks (every 10th 3-second tick is
    /// one), so no test waits ~30 s for it; jobs J2 reports are started in the engine as its scheduler would.
    /// </summary>
    [Collection("agent")]
    public class JobTests
    {
        /// <summary>
        /// Shared by the "agent" collection, so the engine's jobs and the server's histories and
        /// lines carry over between tests.
        /// </summary>
        private readonly AgentFixture agent;

        public JobTests(AgentFixture agent)
        {
            this.agent = agent;
        }

        [Fact]
        public void StartBackupJobSyncsThePolicyAndRunsItOnceAndThePassReportsIt()
        {
            // Not synced yet: HandleStartBackupJob reads the server's policies first.
            lock (this.agent.Server.Data)
            {
                // Policy 901 is added only on the server; the agent must fetch it when asked to
                // start it.
                this.agent.Server.Data.Policies.Add(Policy(901, "Now job"));
            }

            try
            {
                long before = Now;
                // A start command with one quoted argument, the policy name.
                Assert.Equal("HandleStartBackupJob returned", this.agent.Server.Call("HandleStartBackupJob \"Now job\""));
                // Value throws if no schedule with this name exists, which also fails the test.
                NS_SCHEDULE schedule = Schedule("Now job").Value;
                Assert.Equal(new object[] { SchedMode.SM_RUN_ONCE, @"\cmc\Now job.nbk" }, new object[] { schedule.schMode, Text(schedule.scriptPath) });
                // The run-once schedule is set about 15 seconds ahead. For example, with before =
                // 1000 and the call ending at 1001, a startTime from 1015 to 1018 passes.
                Assert.InRange(schedule.startTime, before + 15, Now + 17);

                // Due now rather than in 15 s: the engine runs it at its next call, and the pass reports it.
                schedule.startTime = Now;
                new BControlClass().Sch_Modify(ref schedule);
                Pass();
                JobHistory history = this.History("Now job");
                // Exactly one log must be attached, and it must be the plain-text one.
                Assert.Equal(new object[] { JobType.Backup, (byte)JobStatus.Finished, LogFileType.PlainText }, new object[] { history.JobType, history.Status, history.Logs.Single().Key });
                // Once the run-once schedule has run, no schedule by that name should remain.
                Assert.Null(Schedule("Now job"));
            }
            finally
            {
                // With no arguments, Serve removes policy 901 and tells the agent.
                this.Serve();
            }
        }

        [Fact]
        public void ThePassReportsANewJobOnceThenItsEndThenItsLog()
        {
            int id = Run("Reported job", true);
            Pass();
            JobHistory history = this.History("Reported job");
            // The test expects the history's start, in Unix seconds, to equal the engine job id
            // returned by Run.
            Assert.Equal(new object[] { JobType.Backup, id, (byte)JobStatus.Finished }, new object[] { history.JobType, (int)(history.Start - new DateTime(1970, 1, 1)).TotalSeconds, history.Status });
            Assert.Contains("Job: Reported job", Encoding.UTF8.GetString(history.Logs.Single(l => l.Key == LogFileType.PlainText).Value));
            // Lines are matched on the agent's guid and the history id, so only this job's update
            // and log lines are found.
            string args = " \"" + AgentServiceClientSingleton.Instance.AgentGuid + "\" " + history.Id + " ";
            lock (this.agent.Server.Lines)
            {
                List<string> lines = this.agent.Server.Lines;
                int reported = lines.FindIndex(l => l.StartsWith("recv ReportNewJobHistory ") && l.Contains("\"Reported job\""));
                int ended = lines.FindIndex(l => l.StartsWith("recv UpdateJobHistory2" + args));
                int logged = lines.FindIndex(l => l.StartsWith("recv UpdateBackupLog" + args));
                // Requires the order report, then update, then log. The indexes are the failure
                // message, and -1 marks a missing line.
                Assert.True(reported >= 0 && reported < ended && ended < logged, string.Join(" ", reported, ended, logged));
            }

            // The server's last reported start time keeps the next pass from reporting it again.
            Pass();
            Assert.Single(this.agent.Server.JobHistories, h => h.JobName == "Reported job");
        }

        [Theory]
        [InlineData("Warned job", false, false, JobStatus.FinishedWithWarnings, "Warnings: 1")]
        [InlineData("Scriptless job", false, null, JobStatus.Failed, "Errors: 1")]
        [InlineData("Tracked warned job", true, false, JobStatus.FinishedWithWarnings, "Warnings: 1")]
        [InlineData("Tracked failed job", true, true, JobStatus.Failed, "Errors: 1")]
        public void AJobWithWarningsOrErrorsEndedOrStillRunningAtThePassIsReportedSo(string name, bool running, bool? select, JobStatus status, string logLine)
        {
            // For the tracked cases the job is held running, so the first pass sees it unfinished.
            BControlClass.HoldJobs = running;
            try
            {
                Run(name, select);
                Pass();
                if (running)
                {
                    // Still running: reported as new and tracked; it ends (or fails) before the next pass.
                    Assert.Null(this.History(name).Status);
                    BControlClass.HoldJobs = false;
                    if (select == true)
                    {
                        // For a script that selects a folder, stopping it immediately is what
                        // makes the job fail.
                        new BControlClass().Job_Stop(JobStopCode.NS_STOP_IMMEDIATELY);
                    }

                    Pass();
                }

                JobHistory history = this.History(name);
                // Status is stored as a byte, so the enum is cast before comparing.
                Assert.Equal((byte)status, history.Status);
                Assert.Contains(logLine, Encoding.UTF8.GetString(history.Logs.Single().Value));
            }
            finally
            {
                BControlClass.HoldJobs = false;
            }
        }

        [Fact]
        public void ATrackedJobTheEngineLostIsReportedFailedOnceANewerJobIsRecorded()
        {
            BControlClass.HoldJobs = true;
            try
            {
                Run("Lost job", true);
                Pass();
                // With the engine down, the second pass cannot find the tracked job.
                BControlClass.EngineDown = true;
                Pass();
            }
            finally
            {
                // Both flags are cleared before the next job starts, so that job runs normally.
                BControlClass.HoldJobs = BControlClass.EngineDown = false;
            }

            Run("Job after the lost one", true);
            Pass();
            JobHistory lost = this.History("Lost job");
            Assert.Equal((byte)JobStatus.Failed, lost.Status);
            // A lost job has no log to send, so none is attached.
            Assert.Empty(lost.Logs);
            Pass();
            // The newer job is marked finished only by the following pass.
            Assert.Equal((byte)JobStatus.Finished, this.History("Job after the lost one").Status);
        }

        [Fact]
        public void ALogFileOverTheLimitIsNotSent()
        {
            BControlClass.HoldJobs = true;
            try
            {
                var engine = new BControlClass();
                int id = Run("Big log job", true);
                string key, logPath, hex;
                int found = 0;
                // found is passed by reference between the two lookups of this job's log entries:
                // its log folder and its start time in hex.
                engine.cmc_GetLogDbxEntry(ref id, ref found, "logpath", out key, out logPath);
                engine.cmc_GetLogDbxEntry(ref id, ref found, "starttimehex", out key, out hex);

                // The names the agent opens: logpath\starttimehex.summary.xml (over 32,500,000 bytes) and .files.xml.
                using (FileStream summary = File.Create(logPath + "\\" + hex + ".summary.xml"))
                {
                    // The file is one byte over 32,500,000, so the summary log is not sent.
                    summary.SetLength(32500001);
                }

                // The file list is small, so it is still sent.
                File.WriteAllText(logPath + "\\" + hex + ".files.xml", "<Files />");
                BControlClass.HoldJobs = false;
                Pass();
                // Only the Details log arrives, which shows the oversized summary was skipped.
                Assert.Equal(LogFileType.Details, this.History("Big log job").Logs.Single().Key);
            }
            finally
            {
                BControlClass.HoldJobs = false;
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void StopJobStopsTheRunningJobByItsEngineIdOrByThePolicyIdOfATrackedJobReportedStopped(bool byPolicy)
        {
            BControlClass.HoldJobs = true;
            try
            {
                // Policy 902 is served in both cases. With byPolicy, Run passes null, so the job
                // runs that synced policy's script rather than a script of the test's own.
                this.Serve(Policy(902, "Stopped policy"));
                int id = byPolicy ? Run("Stopped policy", null) : Run("Stopped job", true);
                if (byPolicy)
                {
                    // The pass records the running job as tracked, which stopping by policy id
                    // depends on.
                    Pass();
                }

                // StopJob takes either the policy id or the engine job id.
                Assert.Equal("StopJob returned", this.agent.Server.Call("StopJob " + (byPolicy ? 902 : id)));
                // A zero jobId from Job_GetInfo is taken as no job running.
                var info = new NS_JOBINFO { scriptPath = new ushort[4096] };
                new BControlClass().Job_GetInfo(ref info);
                Assert.Equal(0, info.jobId);
                if (byPolicy)
                {
                    Assert.Equal((byte)JobStatus.Stopped, this.History("Stopped policy").Status);
                }
            }
            finally
            {
                BControlClass.HoldJobs = false;
                this.Serve();
                // The final pass picks up the stopped job, so it is not left for later tests.
                Pass();
            }
        }

        [Fact]
        public void StopJobOfAnIdThatIsNotRunningIsAnAgentFault()
        {
            // Everything from " (reason" onward is cut off, so only the fault name and message are
            // compared.
            Assert.Equal("StopJob fault AgentFault: \"The job id 4242 is not found.\"", this.agent.Server.Call("StopJob 4242").Split(new[] { " (reason" }, StringSplitOptions.None)[0]);
        }

        [Fact]
        public void GetBackupJobsListsServerAndClientPoliciesWithTheirRunningState()
        {
            var engine = new BControlClass();
            Script(@"\local\Listed client.nbk", true);
            // A weekly client-side schedule with no matching server policy is what makes this a
            // client policy in the listing.
            var schedule = new NS_SCHEDULE
            {
                schName = Buffer("Listed client", 100), scriptPath = Buffer(@"\local\Listed client.nbk", 4096), runAs = Buffer("", 100),
                schMode = SchedMode.SM_RUN_WEEKLY, dayOfWeekMask = new[] { 0, 1, 0, 0, 0, 0, 0 }, intervalWeeks = 1
            };
            int scheduleId;
            engine.Sch_Add(ref schedule, out scheduleId);
            BControlClass.HoldJobs = true;
            try
            {
                this.Serve(Policy(903, "Listed server"));
                int id = Run("Listed server", null);
                // Only names starting with "Listed " are kept, sorted by name, so the client
                // policy comes before the server policy.
                BackupPolicy[] jobs = this.Jobs().OfType<BackupPolicy>().Where(j => j.Name.StartsWith("Listed ")).OrderBy(j => j.Name).ToArray();
                // Each policy's values are flattened in order: Name, JobId, IsRunning,
                // RunningJobId, CanStart, CanStop, CanConvertToPolicy, CanDelete. The client
                // policy is idle and can be converted; the server policy 903 runs job id and can
                // be stopped and deleted.
                Assert.Equal(
                    new object[] { "Listed client", 0L, false, 0L, true, false, true, false, "Listed server", 903L, true, (long)id, false, true, false, true },
                    jobs.SelectMany(j => new object[] { j.Name, j.JobId, j.IsRunning, j.RunningJobId, j.CanStart, j.CanStop, j.CanConvertToPolicy, j.CanDelete }));
            }
            finally
            {
                BControlClass.HoldJobs = false;
                // The client schedule is deleted, so later listings do not show it.
                engine.Sch_Delete(scheduleId);
                this.Serve();
                Pass();
            }
        }

        private static long Now
        {
            // The current time in whole Unix seconds, the same unit as the engine's schedule start
            // times.
            get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
        }

        /// <summary>
        /// Starts a backup of \cmc\name.nbk in the engine: a script of the test's own that selects a folder (true),
        /// only deselects one (false: it ends with a warning), or none written (null: a synced policy's, or none and
        /// it fails). Returns its job id.
        /// </summary>
        private static int Run(string name, bool? select)
        {
            if (select != null)
            {
                Script(@"\cmc\" + name + ".nbk", select.Value);
            }

            // Buffer makes the path a 4096-unit buffer, the size the engine job info expects.
            var info = new NS_JOBINFO { scriptPath = Buffer(@"\cmc\" + name + ".nbk", 4096) };
            // Job_Start fills info.jobId, which Run returns.
            new BControlClass().Job_Start(ref info);
            return info.jobId;
        }

        private static void Script(string path, bool select)
        {
            // Every script backs up to the same unit and media, and selects or deselects under
            // C:\Data.
            var script = new BSettingsClass { Settings_JobType = EngineJobType.JOB_BACKUP, Settings_DeviceUnit = @"E:\", Settings_MediaName = "Jobs" };
            if (select)
            {
                script.Settings_Select(@"C:\Data");
            }
            else
            {
                script.Settings_Deselect(@"C:\Data\Temp");
            }

            script.Settings_SaveScript(path, SettingsType.ST_SYNC);
        }

        private JobHistory History(string jobName)
        {
            lock (this.agent.Server.JobHistories)
            {
                // Last returns the newest history for the name and throws if there is none.
                return this.agent.Server.JobHistories.Last(h => h.JobName == jobName);
            }
        }

        /// <summary>Makes these the server's policies of this class (ids 901-999), then tells the agent.</summary>
        private void Serve(params BackupPolicy[] policies)
        {
            lock (this.agent.Server.Data)
            {
                // The ids 900 and 1000 themselves are kept: only ids 901 to 999 are replaced.
                this.agent.Server.Data.Policies.RemoveAll(p => p.BasicData.PolicyId > 900 && p.BasicData.PolicyId < 1000);
                this.agent.Server.Data.Policies.AddRange(policies);
            }

            // The agent is told of the change, and the assertion requires the plain reply.
            Assert.Equal("HandleBackupPoliciesChanged returned", this.agent.Server.Call("HandleBackupPoliciesChanged"));
        }

        private BackupJob[] Jobs()
        {
            string line = this.agent.Server.Call("GetBackupJobs");
            Assert.StartsWith("GetBackupJobs returned ", line);
            // The text after the prefix is parsed as a JSON array of BackupJob.
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(line.Substring("GetBackupJobs returned ".Length))))
            {
                return (BackupJob[])new DataContractJsonSerializer(typeof(BackupJob[])).ReadObject(stream);
            }
        }

        private static BackupPolicy Policy(long id, string name)
        {
            // Each policy selects C:\Data and backs up to the Jobs media, with a session named
            // after the policy.
            return new BackupPolicy
            {
                BasicData = new BackupPolicyBasicData { PolicyId = id, PolicyName = name, OwnerName = "admin", LastModified = DateTime.UtcNow },
                Device = new BackupPolicyDevice { DevicePath = @"c:\Backups\Jobs.nbd", MediaName = "Jobs", SessionName = name },
                Selections = new[] { new BackupPolicySelection { SelectionType = "+", Path = @"C:\Data" } },
                Settings = new BackupPolicySetting(),
                Schedule = new BackupPolicySchedule { ScheduleType = ScheduleType.Never, FirstRunDateTime = DateTime.UtcNow }
            };
        }
    }
}
