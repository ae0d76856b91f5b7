/*
 * Checks the agent's answers to the credential, e-mail, licence, restart, Ping and HandleMessage
 * callbacks by sending each through the server's Call and matching the reply line. Engine
 * behaviour is steered through static switches on BControlClass, EngineDown and HoldJobs, which
 * the tests that set them reset in finally because the "agent" collection shares them.
 */
using System.IO;
using System.Linq;
using BackupClientEngineControlLib;
using ManagementServer.Agent.Service.AgentService;
using ManagementServer.Encryption;
using ManagementServer.Stub;
using Xunit;

namespace ManagementServer.Agent.Service.Tests
{
    /// <summary>
    /// Jobs J13-J16 (credentials, e-mail settings, licence, restarting the backup service) and J1e (Ping,
    /// HandleMessage), driven from the management-server stand-in.
    /// </summary>
    [Collection("agent")]
    public class ServiceJobTests
    {
        private readonly AgentFixture agent;

        public ServiceJobTests(AgentFixture agent)
        {
            this.agent = agent;
        }

        [Theory]
        [InlineData("secret", false, "true")]
        [InlineData("wrong", false, "false")]
        [InlineData("secret", true, "false")]
        public void TestCredentialsGivesTheEngineAnswerAndFalseOnAnEngineError(string password, bool engineDown, string expected)
        {
            // With EngineDown on, even the right password is expected to yield false rather than a
            // fault.
            BControlClass.EngineDown = engineDown;
            try
            {
                Assert.Equal("HandleTestCredentials returned " + expected, this.Call("HandleTestCredentials", "CORP", "backup", EncryptionUtility.Encrypt(password)));
            }
            finally
            {
                BControlClass.EngineDown = false;
            }
        }

        [Fact]
        public void TestCredentialsWithAPasswordThatDoesNotDecryptGivesAnAgentFault()
        {
            // A password that is not an EncryptionUtility ciphertext gives an AgentFault, not the
            // false of an engine error.
            Assert.StartsWith("HandleTestCredentials fault AgentFault: ", this.Call("HandleTestCredentials", "CORP", "backup", "not base64!"));
        }

        /// <summary>
        /// With no port the check is expected to succeed and with 587 to fail, showing that an
        /// unset port falls back to 25.
        /// </summary>
        [Theory]
        [InlineData(null, "true")]
        [InlineData(587, "false")]
        public void TestEmailSettingsDecryptsThePasswordAndDefaultsToPort25(int? port, string expected)
        {
            var settings = new BasePolicySettings
            {
                EmailSendName = "Agent", EmailSendFrom = "agent@localhost", EmailSendTo = "admin@localhost", EmailSMTPHost = "smtp.localhost",
                EmailSMTPPort = port, EmailSMTPAuthenticate = true, EmailSMTPUserName = "mailer", EmailSMTPPassword = EncryptionUtility.Encrypt("mail-secret")
            };

            // The settings go as one JSON object typed as BasePolicySettings, with the SMTP
            // password encrypted.
            Assert.Equal("HandleTestEmailSettings returned " + expected, this.agent.Server.Call("HandleTestEmailSettings " + StubServer.ToJson(settings, typeof(BasePolicySettings))));
        }

        [Fact]
        public void TestEmailSettingsWithoutSettingsGivesAnAgentFault()
        {
            // JSON null settings come back as a null reference message inside the AgentFault.
            Assert.StartsWith("HandleTestEmailSettings fault AgentFault: \"Object reference not set", this.agent.Server.Call("HandleTestEmailSettings null"));
        }

        [Fact]
        public void UpdateLicenseRefusedByTheEngineGivesAnAgentFaultWithTheEngineMessage()
        {
            string message = "An error occurred while attempting to update the backup client license.\nThe licence key was not accepted.";

            // The expected message is JSON-encoded with StubServer.ToJson, so its \n is escaped
            // just as in the reply.
            Assert.StartsWith("HandleUpdateBackupClientLicense fault AgentFault: " + StubServer.ToJson(message, typeof(string)), this.Call("HandleUpdateBackupClientLicense", "ABCD-1234"));
        }

        [Fact]
        public void RestartBackupServiceEndsInTheAgentFaultWithoutAServiceManager()
        {
            Assert.StartsWith("HandleRestartBackupService fault AgentFault: \"An error occurred while attempting to restart the backup service.", this.Call("HandleRestartBackupService"));
        }

        [Fact]
        public void RestartBackupServiceWhileAJobRunsGivesBackupClientBusyFault()
        {
            // An empty script is saved in the fixture's folder so the job has a path to start.
            string script = Path.Combine(this.agent.Folder, "restart-busy.nbk");
            new BSettingsClass().Settings_SaveScript(script, SettingsType.ST_UNQUALIFIFED);
            // scriptPath is a 4096-element ushort buffer holding the path's UTF-16 code units
            // followed by zeros; a 40-character path gets 4056 zeros.
            var job = new NS_JOBINFO { scriptPath = script.Select(c => (ushort)c).Concat(new ushort[4096 - script.Length]).ToArray() };
            // HoldJobs keeps the started job running, so the restart finds a job in progress.
            BControlClass.HoldJobs = true;
            try
            {
                new BControlClass().Job_Start(ref job);

                Assert.StartsWith("HandleRestartBackupService fault BackupClientBusyFault: \"A job is in progress in the Backup Client.", this.Call("HandleRestartBackupService"));
            }
            finally
            {
                BControlClass.HoldJobs = false;
                var status = new NS_JOBSTATUS();
                new BControlClass().Job_GetStatus(ref status);
            }
        }

        [Fact]
        public void PingAndHandleMessageReturn()
        {
            Assert.Equal("Ping returned", this.Call("Ping"));
            Assert.Equal("HandleMessage returned", this.Call("HandleMessage", "hello"));
        }

        private string Call(string operation, params string[] args)
        {
            // Each string argument is JSON-encoded and appended after a space, so Call("Ping")
            // sends just Ping and Call("HandleMessage", "hello") sends HandleMessage "hello".
            return this.agent.Server.Call(operation + string.Concat(args.Select(a => " " + StubServer.ToJson(a, typeof(string)))));
        }
    }
}
