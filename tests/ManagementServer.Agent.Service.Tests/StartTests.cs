using ManagementServer.Agent.Service.Client;
using Xunit;

namespace ManagementServer.Agent.Service.Tests
{
    [Collection("agent")]
    public class StartTests
    {
        private readonly AgentFixture agent;

        public StartTests(AgentFixture agent)
        {
            this.agent = agent;
        }

        [Fact]
        public void StartSubscribesAndReportsTheEngine()
        {
            Assert.Contains("\"" + AgentServiceClientSingleton.Instance.AgentGuid + "\"", this.agent.WaitFor("recv Subscribe"));
            Assert.EndsWith(" true", this.agent.WaitFor("recv ReportNsServiceStatus"));
            Assert.Contains("Backup Client", this.agent.WaitFor("recv SendReceiveAgentSettings"));
        }
    }
}
