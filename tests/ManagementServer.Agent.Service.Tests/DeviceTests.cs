/*
 * Tests of the agent's device operations, driven by sending the fixture's server text command
 * lines and parsing the replies with the fixture's Result<T>. Each command line is an operation
 * name followed by JSON devices. Devices built by Xsp and Share are added with HandleAddNewDevice,
 * read back through HandleGetAgentDevices and deleted in finally blocks through Remove, because
 * every test in the "agent" collection shares one agent that keeps its devices between tests.
 * Tests that set BControlClass.HoldJobs or DevicesReadOnly, or that change the working directory,
 * restore them in finally. Pending-device tests put devices into the server's Data, rerun the
 * settings exchange with Exchange, and then poll the server's received lines with StatusLine.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;
using BackupClientEngineControlLib;
using ManagementServer.Agent.Service.AgentService;
using ManagementServer.Agent.Service.Client;
using ManagementServer.Encryption;
using ManagementServer.Stub;
using Xunit;
using static ManagementServer.Agent.Service.Tests.AgentFixture;

namespace ManagementServer.Agent.Service.Tests
{
    /// <summary>
    /// Jobs J8 (devices) and J9 (the xSP temporary folder), driven from the management-server stand-in.
    /// </summary>
    [Collection("agent")]
    public class DeviceTests
    {
        /// <summary>
        /// Shared by the whole collection, so devices, server data and received lines left by one
        /// test are seen by the next.
        /// </summary>
        private readonly AgentFixture agent;

        public DeviceTests(AgentFixture agent)
        {
            this.agent = agent;
        }

        [Fact]
        public void AddNewDeviceAddsAnXspAndANetworkDevice()
        {
            AgentXspDevice xsp = this.Xsp();
            AgentNetworkDevice share = this.Share("Add share", "add");
            try
            {
                // The reply's DeviceStatus is compared as an exact string, so any change to the
                // agent's wording fails here.
                Assert.Equal("Successfully added by agent.", this.Call<DeviceActionResult>("HandleAddNewDevice", xsp).DeviceStatus);
                Assert.Equal("Successfully added by agent.", this.Call<DeviceActionResult>("HandleAddNewDevice", share).DeviceStatus);
                // Matching on both names and expecting exactly 2 also catches a device that was
                // listed twice.
                Assert.Equal(2, this.Devices().Count(d => d.Name == xsp.Name || d.Name == share.Name));
            }
            finally
            {
                // Runs even when an assertion fails; Remove ignores the replies, so deleting a
                // device that never got added does no harm.
                this.Remove(xsp, share);
            }
        }

        [Fact]
        public void GetAgentDevicesListsTheDevicesWithTheirSecretsEncrypted()
        {
            AgentXspDevice xsp = this.Xsp();
            AgentNetworkDevice share = this.Share("List share", "list");
            try
            {
                this.Call<DeviceActionResult>("HandleAddNewDevice", xsp);
                this.Call<DeviceActionResult>("HandleAddNewDevice", share);

                AgentDevice[] devices = this.Devices();
                var listedXsp = (AgentXspDevice)devices.Single(d => d.Name == xsp.Name);
                var listedShare = (AgentNetworkDevice)devices.Single(d => d.Name == share.Name);
                // The listed Password and SecretKey must equal the encrypted values that were
                // sent, so the agent hands secrets back in encrypted form rather than in plain
                // text. Comparing arrays reports every field of the device in one failure.
                Assert.Equal(new[] { "localhost", "xspuser", xsp.Password, xsp.SecretKey }, new[] { listedXsp.IPAddress, listedXsp.UserName, listedXsp.Password, listedXsp.SecretKey });
                Assert.Equal(new[] { share.Path, "CORP", "backup", share.Password }, new[] { listedShare.Path, listedShare.Domain, listedShare.UserName, listedShare.Password });
            }
            finally
            {
                this.Remove(xsp, share);
            }
        }

        [Fact]
        public void UpdateDeviceChangesTheNetworkShare()
        {
            AgentNetworkDevice share = this.Share("Update share", "update1");
            try
            {
                this.Call<DeviceActionResult>("HandleAddNewDevice", share);
                // Folder creates the directory, so the update points at a folder that exists.
                share.Path = this.Folder("update2");

                DeviceActionResult result = this.Call<DeviceActionResult>("HandleUpdateDevice", share);

                Assert.Equal("Successfully updated by agent.", result.DeviceStatus);
                Assert.Equal(share.Path, ((AgentNetworkDevice)this.Devices().Single(d => d.Name == share.Name)).Path);
            }
            finally
            {
                this.Remove(share);
            }
        }

        [Fact]
        public void DeleteDeviceRemovesTheXspAndTheNetworkDevice()
        {
            AgentXspDevice xsp = this.Xsp();
            AgentNetworkDevice share = this.Share("Delete share", "delete");
            this.Call<DeviceActionResult>("HandleAddNewDevice", xsp);
            this.Call<DeviceActionResult>("HandleAddNewDevice", share);

            Assert.Equal("Successfully deleted by agent.", this.Call<DeviceActionResult>("HandleDeleteDevice", xsp).DeviceStatus);
            Assert.Equal("Successfully deleted by agent.", this.Call<DeviceActionResult>("HandleDeleteDevice", share).DeviceStatus);
            // No finally is needed here: the deletions are what the test checks, and this
            // assertion confirms that neither device is left behind.
            Assert.DoesNotContain(this.Devices(), d => d.Name == xsp.Name || d.Name == share.Name);
        }

        [Fact]
        public void CheckDeviceCredentialTestsTheXspConnection()
        {
            AgentXspDevice xsp = this.Xsp();
            CheckCredentialResult valid = this.Call<CheckCredentialResult>("HandleCheckDeviceCredential", xsp);
            // Only the password changes: it is encrypted from a different plain text, so the
            // second check differs from the first only in its credentials.
            xsp.Password = EncryptionUtility.Encrypt("wrong");
            CheckCredentialResult invalid = this.Call<CheckCredentialResult>("HandleCheckDeviceCredential", xsp);

            // Joining IsValid to the message turns the bool into "True" or "False", so one string
            // checks both the result and the text.
            Assert.Equal("True Connection test successful.", valid.IsValid + " " + valid.Message);
            Assert.Equal("False Connection test failed.", invalid.IsValid + " " + invalid.Message);
        }

        [Fact]
        public void EmptyXspTemporaryFolderEmptiesTheFolder()
        {
            AgentXspDevice xsp = this.Xsp();
            string current = Environment.CurrentDirectory;
            try
            {
                // Under Mono a drive path names a folder in the working directory.
                Environment.CurrentDirectory = this.agent.Folder;
                this.Call<DeviceActionResult>("HandleAddNewDevice", xsp);
                // The xSP device is first added without this folder; the update below is what
                // applies it.
                xsp.BackupDir = @"X:\empty";
                this.Call<DeviceActionResult>("HandleUpdateDevice", xsp);
                // The temporary folder the test expects is a Backup subfolder under BackupDir,
                // placed beneath the agent folder because that is the working directory.
                string folder = Path.Combine(this.agent.Folder, "X:", "empty", "Backup");
                // One subfolder and one file are created, so emptying must remove directories as
                // well as files.
                Directory.CreateDirectory(Path.Combine(folder, "part"));
                File.WriteAllText(Path.Combine(folder, "block.tmp"), "data");

                this.Call<CallbackActionResult>("HandleEmptyAgentXspDeviceTemporaryFolder", xsp);

                // The folder itself must survive; only its contents are expected to be gone.
                Assert.Empty(Directory.GetFileSystemEntries(folder));
            }
            finally
            {
                this.Remove(xsp);
                // The working directory is restored only after Remove, so the deletion also runs
                // against the test folder.
                Environment.CurrentDirectory = current;
            }
        }

        [Fact]
        public void PendingServerDevicesAreAppliedAndReported()
        {
            var share = this.Share("Pending share", "pending1");
            AgentXspDevice xsp = this.Xsp();
            var gone = this.Share("Gone share", "gone");
            // Each device gets its own agent device id, so StatusLine can pick out its
            // UpdateDeviceStatus line.
            share.AgentDeviceId = 9016;
            xsp.AgentDeviceId = 9008;
            gone.AgentDeviceId = 9017;
            share.DeviceStatusType = xsp.DeviceStatusType = ManagementServer.Common.DeviceStatusType.AddDevicePending;
            gone.DeviceStatusType = ManagementServer.Common.DeviceStatusType.DeleteDevicePending;
            // This device is delete-pending but was never added to the agent, so the agent reports
            // it as not found while still answering Success.
            gone.IsDeleted = true;
            // Every access to the server's Data in these tests takes this lock.
            lock (this.agent.Server.Data)
            {
                this.agent.Server.Data.Devices.AddRange(new AgentDevice[] { share, xsp, gone });
            }

            try
            {
                // The returned line count limits StatusLine to lines received after this exchange,
                // so replies from earlier exchanges cannot match.
                int seen = this.Exchange();
                Assert.EndsWith(" 16 9016 \"Success\" \"Successfully added by agent.\"", this.StatusLine(seen, 9016));
                Assert.EndsWith(" 8 9008 \"Success\" \"Successfully added by agent.\"", this.StatusLine(seen, 9008));
                Assert.EndsWith(" 16 9017 \"Success\" \"The device is not found on the agent.\"", this.StatusLine(seen, 9017));

                // The same device objects sit in the server's Data, because the list holds
                // references to them. Changing them here changes what the next exchange delivers:
                // an update of the share and a deletion of the xSP device.
                share.Path = this.Folder("pending2");
                share.DeviceStatusType = ManagementServer.Common.DeviceStatusType.UpdateDevicePending;
                xsp.DeviceStatusType = ManagementServer.Common.DeviceStatusType.DeleteDevicePending;
                xsp.IsDeleted = true;
                seen = this.Exchange();
                Assert.EndsWith(" 16 9016 \"Success\" \"Successfully updated by agent.\"", this.StatusLine(seen, 9016));
                Assert.EndsWith(" 8 9008 \"Success\" \"Successfully deleted by agent.\"", this.StatusLine(seen, 9008));
                Assert.Equal(share.Path, ((AgentNetworkDevice)this.Devices().Single(d => d.Name == share.Name)).Path);
            }
            finally
            {
                lock (this.agent.Server.Data)
                {
                    // The devices are removed from the server by id, so a later exchange does not
                    // apply them again.
                    this.agent.Server.Data.Devices.RemoveAll(d => d.AgentDeviceId == 9016 || d.AgentDeviceId == 9008 || d.AgentDeviceId == 9017);
                }

                // The device named "gone" was never held by the agent, so its delete only yields
                // the not-found reply, and Remove ignores it.
                this.Remove(xsp, share, gone);
            }
        }

        [Fact]
        public void ASecondXspDeviceIsRefused()
        {
            AgentXspDevice xsp = this.Xsp();
            try
            {
                this.Call<DeviceActionResult>("HandleAddNewDevice", xsp);
                // The second device matches the first in everything except its name, so the
                // refusal can only come from one xSP device already existing.
                AgentXspDevice second = this.Xsp();
                second.Name = "Second online backup";

                DeviceActionResult added = this.Call<DeviceActionResult>("HandleAddNewDevice", second);
                CheckCredentialResult checkedSecond = this.Call<CheckCredentialResult>("HandleCheckDeviceCredential", second);

                // DeviceStatusType is joined as its enum name, so the status type and the message
                // are checked together.
                Assert.Equal("Failure Error adding device: Cannot create an xSP device because another already exists.", added.DeviceStatusType + " " + added.DeviceStatus);
                Assert.Equal("False Connection test failed.", checkedSecond.IsValid + " " + checkedSecond.Message);
            }
            finally
            {
                this.Remove(xsp);
            }
        }

        [Fact]
        public void DeletingADeviceTheAgentDoesNotHoldSaysSo()
        {
            // Share creates the folder, but the device itself is never added, so the agent has
            // nothing to delete.
            DeviceActionResult result = this.Call<DeviceActionResult>("HandleDeleteDevice", this.Share("No such share", "none"));

            Assert.Equal("Success The device is not found on the agent.", result.DeviceStatusType + " " + result.DeviceStatus);
        }

        [Theory]
        [InlineData("HandleUpdateDevice")]
        [InlineData("HandleDeleteDevice")]
        [InlineData("HandleCheckDeviceCredential")]
        [InlineData("HandleEmptyAgentXspDeviceTemporaryFolder")]
        public void ABusyEngineRefusesWithBackupClientBusyFault(string operation)
        {
            string script = Path.Combine(this.agent.Folder, "busy.nbk");
            // An empty script file is saved for the engine job to point at.
            new BSettingsClass().Settings_SaveScript(script, SettingsType.ST_UNQUALIFIFED);
            // scriptPath is a fixed buffer of 4096 UTF-16 units: the path's characters followed by
            // zeros. For example, a 40-character path is followed by 4056 zeros.
            var job = new NS_JOBINFO { scriptPath = script.Select(c => (ushort)c).Concat(new ushort[4096 - script.Length]).ToArray() };
            // With HoldJobs set, the started job stays running, so the agent sees a job in
            // progress for the operation under test.
            BControlClass.HoldJobs = true;
            try
            {
                new BControlClass().Job_Start(ref job);

                // CallLine returns the raw reply line; a fault reads as the operation, " fault ",
                // the fault name and then the quoted message.
                Assert.StartsWith(operation + " fault BackupClientBusyFault: \"A job is in progress in the Backup Client.", this.CallLine(operation, this.Xsp()));
            }
            finally
            {
                BControlClass.HoldJobs = false;
                // After HoldJobs is cleared, the job status is queried once more through a fresh
                // BControlClass.
                var status = new NS_JOBSTATUS();
                new BControlClass().Job_GetStatus(ref status);
            }
        }

        [Theory]
        [InlineData("HandleUpdateDevice", "Update Device Failed")]
        [InlineData("HandleDeleteDevice", "Failure")]
        public void ReadOnlyDeviceSettingsRefuseTheChange(string operation, string statusType)
        {
            AgentNetworkDevice share = this.Share("Read-only share", "readonly");
            try
            {
                this.Call<DeviceActionResult>("HandleAddNewDevice", share);
                // The original path is kept so the test can show that the agent's stored device
                // did not change.
                string path = share.Path;
                share.Path = this.Folder("readonly2");
                BControlClass.DevicesReadOnly = true;

                DeviceActionResult result = this.Call<DeviceActionResult>(operation, share);

                Assert.Equal(statusType + " ", result.DeviceStatusType + " " + result.DeviceStatus);
                // Both an update and a delete are refused, so the device stays listed with its
                // first path.
                Assert.Equal(path, ((AgentNetworkDevice)this.Devices().Single(d => d.Name == share.Name)).Path);
            }
            finally
            {
                BControlClass.DevicesReadOnly = false;
                this.Remove(share);
            }
        }

        [Theory]
        [InlineData("HandleAddNewDevice", "ftp", "Agent does not support adding new FTP device.")]
        [InlineData("HandleAddNewDevice", "base", "Unknown device type.")]
        [InlineData("HandleUpdateDevice", "s3", "Agent does not support modification of Amazon S3 device settings.")]
        [InlineData("HandleDeleteDevice", "system", "Agent does not support deletion of system device.")]
        [InlineData("HandleCheckDeviceCredential", "network", "Agent does not support testing of Network device.")]
        public void AnUnsupportedDeviceTypeSaysSo(string operation, string kind, string message)
        {
            // Chooses the device class by kind; "base" falls through to a plain AgentDevice. The
            // network device is built by Share, so only its type makes it unsupported.
            AgentDevice device = kind == "ftp" ? new AgentFtpDevice() : kind == "s3" ? new AgentAmazonS3Device()
                : kind == "system" ? new AgentSystemDevice() : kind == "network" ? (AgentDevice)this.Share("Unsupported share", "unsupported") : new AgentDevice();
            device.Name = "Unsupported";

            // The message is searched for in quotes inside the reply line, whether the reply is a
            // fault or a result.
            Assert.Contains("\"" + message + "\"", this.CallLine(operation, device));
            // An unsupported operation must leave the agent's device list without the device.
            Assert.DoesNotContain(this.Devices(), d => d.Name == device.Name);
        }

        [Fact]
        public void AChangedXspBackupFolderMovesTheTemporaryFolder()
        {
            AgentXspDevice xsp = this.Xsp();
            string current = Environment.CurrentDirectory;
            try
            {
                // Under Mono drive paths name folders in the working directory.
                Environment.CurrentDirectory = this.agent.Folder;
                this.Call<DeviceActionResult>("HandleAddNewDevice", xsp);
                xsp.BackupDir = @"X:\first";
                this.Call<DeviceActionResult>("HandleUpdateDevice", xsp);
                File.WriteAllText(Path.Combine(this.agent.Folder, "X:", "first", "Backup", "block.tmp"), "data");
                // The trailing backslash is included on purpose, so the move must still land in
                // second\Backup.
                xsp.BackupDir = @"X:\second\";

                DeviceActionResult result = this.Call<DeviceActionResult>("HandleUpdateDevice", xsp);

                // The agent appends the move message to the update message with no separator.
                Assert.Equal("Successfully updated by agent.xSP temporary folder moved successfully.", result.DeviceStatus);
                Assert.True(File.Exists(Path.Combine(this.agent.Folder, "X:", "second", "Backup", "block.tmp")));
                // The old Backup folder must be gone, not merely emptied.
                Assert.False(Directory.Exists(Path.Combine(this.agent.Folder, "X:", "first", "Backup")));
            }
            finally
            {
                this.Remove(xsp);
                Environment.CurrentDirectory = current;
            }
        }

        // The seed's xSP server accepts these settings.
        private AgentXspDevice Xsp()
        {
            // Each call makes a new object, so a test can change the device without affecting
            // other tests.
            return new AgentXspDevice
            {
                Name = "Online backup", IPAddress = "localhost", UserName = "xspuser", Password = EncryptionUtility.Encrypt("xsp-password"),
                SpecifyCredentials = true, SecretKey = EncryptionUtility.Encrypt("xsp-key")
            };
        }

        // A share on an existing folder, with the seed user's credentials.
        private AgentNetworkDevice Share(string name, string folder)
        {
            // Folder makes sure the share's path exists before the agent sees it.
            return new AgentNetworkDevice { Name = name, Path = this.Folder(folder), Domain = "CORP", UserName = "backup", Password = EncryptionUtility.Encrypt("secret") };
        }

        private string Folder(string name)
        {
            // CreateDirectory does not fail when the folder already exists, so tests can reuse a
            // name; it returns the absolute path.
            return Directory.CreateDirectory(Path.Combine(this.agent.Folder, name)).FullName;
        }

        private AgentDevice[] Devices()
        {
            return this.Call<AgentDevice[]>("HandleGetAgentDevices");
        }

        /// <summary>
        /// Each device is deleted with its own call, and the replies are discarded, so devices the
        /// agent does not hold are passed over.
        /// </summary>
        private void Remove(params AgentDevice[] devices)
        {
            foreach (AgentDevice device in devices)
            {
                this.CallLine("HandleDeleteDevice", device);
            }
        }

        private string CallLine(string operation, params AgentDevice[] devices)
        {
            // Each device is appended after a space as JSON serialized against the AgentDevice
            // type. With no devices the line is just the operation name, as for
            // HandleGetAgentDevices.
            return this.agent.Server.Call(operation + string.Concat(devices.Select(d => " " + StubServer.ToJson(d, typeof(AgentDevice)))));
        }

        private T Call<T>(string operation, params AgentDevice[] devices)
        {
            // The reply line is parsed into T by the fixture's Result<T>.
            return Result<T>(this.CallLine(operation, devices));
        }

        // Runs the settings exchange again as the agent's init does; returns where the server's lines stood.
        private int Exchange()
        {
            int seen;
            // The count is read under the Lines lock, which the server's other readers here also
            // take.
            lock (this.agent.Server.Lines)
            {
                seen = this.agent.Server.Lines.Count;
            }

            // ReInitialize reruns the client's start-up exchange, so the server's pending devices
            // are fetched and their statuses are reported.
            AgentServiceClientSingleton.Instance.ReInitialize();
            return seen;
        }

        // The UpdateDeviceStatus line the server received for the device after the given line.
        private string StatusLine(int seen, long agentDeviceId)
        {
            // The leading space and trailing quote anchor the id: for example, " 9016 \"" does not
            // match inside " 19016 \"".
            string mark = string.Format(" {0} \"", agentDeviceId);
            // The polling loop allows 20 seconds, because status reports can arrive after
            // ReInitialize returns.
            DateTime end = DateTime.Now.AddSeconds(20);
            while (DateTime.Now < end)
            {
                lock (this.agent.Server.Lines)
                {
                    // Lines before seen are skipped, so only reports from the latest exchange
                    // count.
                    string line = this.agent.Server.Lines.Skip(seen).FirstOrDefault(l => l.StartsWith("recv UpdateDeviceStatus ", StringComparison.Ordinal) && l.Contains(mark));
                    if (line != null)
                    {
                        return line;
                    }
                }

                // The sleep happens outside the lock, so the server can append lines between
                // scans.
                Thread.Sleep(100);
            }

            // A timeout raises an exception, which fails the test and names the device id.
            throw new TimeoutException("no UpdateDeviceStatus for " + agentDeviceId);
        }
    }
}
