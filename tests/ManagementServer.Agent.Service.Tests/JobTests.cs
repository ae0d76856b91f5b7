using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using BackupClientEngineControlLib;
using ManagementServer.Agent.Service.AgentService;
using ManagementServer.Agent.Service.Client;
using ManagementServer.Stub;
using Xunit;
using JobType = ManagementServer.Agent.Service.AgentService.JobType;
using LogFileType = ManagementServer.Common.LogFileType;

namespace ManagementServer.Agent.Service.Tests
{
    /// <summary>
    /// J2 (job history and logs to the server), J5 (start a policy backup now), J6 (stop the running job) and J7
    /// (list jobs), driven as the management server drives them. A status pass is the agent's own timer handler
    /// run ten times (every 10th 3-second tick is a pass), so no test waits the ~30 s for one.
    /// </summary>
    [Collection("agent")]
    public class JobTests
    {
        private readonly AgentFixture agent;

        public JobTests(AgentFixture agent)
        {
            this.agent = agent;
        }

        [Fact]
        public void StartBackupJobRunsThePolicyOnceAndThePassReportsItWithItsLog()
        {
            try
            {
                this.Serve(Policy(901, "Now job", "+"));
                Assert.Equal("HandleStartBackupJob returned", this.agent.Server.Call("HandleStartBackupJob \"Now job\""));
                NS_SCHEDULE schedule = Schedule("Now job").Value;
                Assert.Equal(SchedMode.SM_RUN_ONCE, schedule.schMode);
                Assert.Equal(@"\cmc\Now job.nbk", Text(schedule.scriptPath));
                Assert.InRange(schedule.startTime - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), 13, 15);

                Due(schedule);
                Pass();
                JobHistory history = this.History("Now job");
                Assert.Equal(new object[] { JobType.Backup, (byte)JobStatus.Finished, LogFileType.PlainText }, new object[] { history.JobType, history.Status, history.Logs.Single().Key });
                Assert.Contains("Job: Now job", Encoding.UTF8.GetString(history.Logs.Single().Value));
                Assert.Null(Schedule("Now job"));

                // Reported once: a later pass sends nothing more for it.
                Pass();
                Assert.Single(this.agent.Server.JobHistories, h => h.JobName == "Now job");
            }
            finally
            {
                this.Serve();
            }
        }

        [Theory]
        [InlineData("-", "Warned job", JobStatus.FinishedWithWarnings)]
        [InlineData(null, "Scriptless job", JobStatus.Failed)]
        public void AnEndedJobWithWarningsOrErrorsIsReportedSo(string selection, string name, JobStatus status)
        {
            try
            {
                this.Serve(selection == null ? new BackupPolicy[0] : new[] { Policy(902, name, selection) });
                this.agent.Server.Call("HandleStartBackupJob \"" + name + "\"");
                Due(Schedule(name).Value);
                Pass();
                JobHistory history = this.History(name);
                Assert.Equal((byte)status, history.Status);
                Assert.Contains((selection == null ? "Errors: 1" : "Warnings: 1"), Encoding.UTF8.GetString(history.Logs.Single().Value));
            }
            finally
            {
                this.Serve();
            }
        }

        /// <summary>Pulls a run-once schedule in to now, so the engine starts it at its next call.</summary>
        private static void Due(NS_SCHEDULE schedule)
        {
            schedule.startTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            new BControlClass().Sch_Modify(ref schedule);
        }

        /// <summary>One status pass: the agent's timer handler, ten ticks.</summary>
        private static void Pass()
        {
            for (int i = 0; i < 10; i++)
            {
                AgentServiceClientSingleton.Instance.OnElapsedTime(null, null);
            }
        }

        private JobHistory History(string jobName)
        {
            lock (this.agent.Server.JobHistories)
            {
                return this.agent.Server.JobHistories.Last(h => h.JobName == jobName);
            }
        }

        /// <summary>Makes these the server's policies of this class (ids 901-999), then tells the agent.</summary>
        private void Serve(params BackupPolicy[] policies)
        {
            lock (this.agent.Server.Data)
            {
                this.agent.Server.Data.Policies.RemoveAll(p => p.BasicData.PolicyId > 900 && p.BasicData.PolicyId < 1000);
                this.agent.Server.Data.Policies.AddRange(policies);
            }

            Assert.Equal("HandleBackupPoliciesChanged returned", this.agent.Server.Call("HandleBackupPoliciesChanged"));
        }

        private static BackupPolicy Policy(long id, string name, string selection)
        {
            return new BackupPolicy
            {
                BasicData = new BackupPolicyBasicData { PolicyId = id, PolicyName = name, OwnerName = "admin", LastModified = DateTime.UtcNow },
                Device = new BackupPolicyDevice { DevicePath = @"c:\Backups\Jobs.nbd", MediaName = "Jobs", SessionName = name },
                Selections = new[] { new BackupPolicySelection { SelectionType = selection, Path = @"C:\Data" } },
                Settings = new BackupPolicySetting(),
                Schedule = new BackupPolicySchedule { ScheduleType = ScheduleType.Never, FirstRunDateTime = DateTime.UtcNow }
            };
        }

        /// <summary>The engine schedule of that name, or null.</summary>
        private static NS_SCHEDULE? Schedule(string name)
        {
            var engine = new BControlClass();
            for (int i = 0; i < 100; i++)
            {
                NS_SCHEDULE schedule;
                engine.Sch_GetByIndex(i, out schedule);
                if (schedule.id != 0 && Text(schedule.schName) == name)
                {
                    return schedule;
                }
            }

            return null;
        }

        private static string Text(ushort[] buffer)
        {
            return new string(buffer.TakeWhile(c => c != 0).Select(c => (char)c).ToArray());
        }
    }
}
