using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using BackupClientEngineControlLib;
using ManagementServer.Agent.Service;
using ManagementServer.Stub;
using Xunit;

namespace ManagementServer.Agent.Service.Tests
{
    /// <summary>
    /// The agent as the service runs it: WindowsService.DoWork joins the real parts, the engine stand-in is behind
    /// them, and the management-server stand-in on 127.0.0.1 (port of the test App.config) is the server.
    /// </summary>
    public sealed class AgentFixture : IDisposable
    {
        public const int Port = 8734;
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "agent-tests-" + Guid.NewGuid().ToString("N"));
        public readonly StubServer Server = new StubServer { Out = TextWriter.Null };
        public readonly TestService Service = new TestService();

        public AgentFixture()
        {
            Directory.CreateDirectory(this.Folder);
            string seed = Path.Combine(this.Folder, "seed.xml");
            File.WriteAllText(seed, Seed);
            BControlClass.LoadSeed(seed);
            string policies = Path.Combine(Path.GetDirectoryName(typeof(WindowsService).Assembly.Location), "cmcPolicies.xml");
            File.Delete(policies);

            string data = Path.Combine(this.Folder, "server-data.xml");
            using (var stream = File.Create(data))
            {
                new DataContractSerializer(typeof(ServerData)).WriteObject(stream, new ServerData());
            }

            this.Server.Start(Port, data);
            this.Service.Start();
        }

        /// <summary>Waits until the server has printed a line that starts with the prefix; returns it.</summary>
        public string WaitFor(string prefix, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                lock (this.Server.Lines)
                {
                    string line = this.Server.Lines.LastOrDefault(l => l.StartsWith(prefix, StringComparison.Ordinal));
                    if (line != null)
                    {
                        return line;
                    }
                }

                Thread.Sleep(100);
            }

            throw new TimeoutException("no server line " + prefix);
        }

        public void Dispose()
        {
            this.Service.Stop();
            this.Server.Stop();
        }

        public const string Seed = @"<Engine ProductName=""Backup Client"" Version=""14.0.0"" LicenseType=""Trial"" OemId=""1"" Language=""1033"" LocalBackup=""0"" ScriptFolder=""scripts"">
  <Property Group=""0"" Name=""CMCDeviceControl"" Value=""1"" />
  <Property Group=""1"" Name=""ServiceName"" Value=""BackupClientService"" />
  <User Domain=""CORP"" Name=""backup"" Password=""secret"" />
</Engine>";
    }

    /// <summary>The service, started as the service manager starts it but without one.</summary>
    public class TestService : WindowsService
    {
        public void Start()
        {
            this.DoWork();
        }
    }

    [CollectionDefinition("agent")]
    public class AgentCollection : ICollectionFixture<AgentFixture>
    {
    }
}
