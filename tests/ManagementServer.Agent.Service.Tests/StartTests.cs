/*
 * Checks the agent's start against the server: it subscribes with its GUID, stores that GUID as
 * Identity in the registry and reports the engine. A failed reconnect must not change the GUID the
 * agent uses once the server is back.
 */
using System;
using ALVONO;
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
            Guid id = AgentServiceClientSingleton.Instance.AgentGuid;
            this.agent.WaitFor("recv Subscribe \"" + id + "\"");
            Assert.Equal(id.ToString(), new RegistryHelper(new Log4NetLogger()).RegReadValue("Identity"));
            // The ReportNsServiceStatus line is expected to end in true.
            Assert.EndsWith(" true", this.agent.WaitFor("recv ReportNsServiceStatus"));
            Assert.Contains("Backup Client", this.agent.WaitFor("recv SendReceiveAgentSettings"));
        }

        [Fact]
        public void AnUnreachableServerFailsTheStartAndTheRestartedServerSeesTheSameAgent()
        {
            Guid id = AgentServiceClientSingleton.Instance.AgentGuid;
            this.agent.Server.Stop();
            try
            {
                // ReInitialize throws while the server is stopped. The server is restarted in
                // finally so later tests in the collection still have it.
                Assert.ThrowsAny<Exception>(() => AgentServiceClientSingleton.Instance.ReInitialize());
            }
            finally
            {
                this.agent.Server.Lines.Clear();
                this.agent.StartServer();
            }

            AgentServiceClientSingleton.Instance.ReInitialize();
            this.agent.WaitFor("recv Subscribe \"" + id + "\"");
        }
    }
}
