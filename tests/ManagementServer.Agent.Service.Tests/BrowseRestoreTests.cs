/*
 * Checks the agent's browse and restore operations by sending command lines to the stub server and
 * decoding the JSON in each reply. A test builds a line from an operation name and arguments
 * encoded by Json, sends it with Call, and reads the value with Result; fault replies are compared
 * as raw text. Folder tests create a throw-away tree with Tree and delete it with Remove in a
 * finally block, and the restore test counts finished job histories before and after a Pass of the
 * agent timer. Tests that change static engine switches reset them in finally, because the engine
 * and fixture are shared by the whole collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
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
    /// <summary>
    /// J10 (browse backup sources and destinations), J11 (browse restore media and objects) and J12 (start a file
    /// restore), driven from the management-server stand-in. The seed (AgentFixture.Seed) gives the devices C:\ and
    /// E:\, one DR disk, the plug-ins and the media "Restore tests" with the sessions "Docs 1" and "Docs 2" (encrypted).
    /// PathFinder takes a path as a drive path when it has ":\" at index 1, so the folder tree a test makes here is
    /// the absolute Linux path "/:\agent-tests-..." (a folder at the file-system root, removed again).
    /// </summary>
    [Collection("agent")]
    public class BrowseRestoreTests
    {
        /// <summary>
        /// The seed's media as a Volume, which is the level at which HandleGetRestoreObjects and
        /// the restore policy name it.
        /// </summary>
        private static readonly RestoreMedia Media = new RestoreMedia { Media = "Restore tests", Type = RestoreMediaType.Volume };

        private readonly AgentFixture agent;

        public BrowseRestoreTests(AgentFixture agent)
        {
            this.agent = agent;
        }

        [Fact]
        public void BackupSourcesListTheRootThenADrivePathsFoldersAndFiles()
        {
            // An empty path asks for the top level; flags 0 means no filter.
            BackupSourceObject[] root = this.Call<BackupSourceObject[]>("HandleGetBackupSourceObjects \"\" 0");
            Assert.Contains(root, o => o.Name == "/" && o.Type == BackupSourceObjectType.Folder);
            // The last three top-level entries must be, in this order, the two seeded plug-ins and
            // Network, each with its type.
            Assert.Equal("System State|Plugin,Microsoft SQL Server|PluginFolder,Network|Folder", string.Join(",", root.Skip(root.Length - 3).Select(o => o.Path + "|" + o.Type)));

            string tree = Tree();
            try
            {
                BackupSourceObject[] objects = this.Call<BackupSourceObject[]>("HandleGetBackupSourceObjects " + Json(tree) + " 0");
                // The tree's own entries come back in this order, folder first, each with the
                // FullName the file system gives it.
                Assert.Equal(new[] { "Docs|" + Full(tree + "\\Docs") + "|Folder", "top.nbd|" + Full(tree + "\\top.nbd") + "|File" }, objects.Select(o => o.Name + "|" + o.Path + "|" + o.Type));
                BackupSourceObject[] docs = this.Call<BackupSourceObject[]>("HandleGetBackupSourceObjects " + Json(tree + "\\Docs") + " 0");
                Assert.Equal("Sub|Folder", docs[0].Name + "|" + docs[0].Type);
                // The Sub folder comes first; the files are compared after sorting, so their order
                // in the reply does not matter.
                Assert.Equal(new[] { "Daily.nbd", "a.txt" }.OrderBy(n => n), docs.Skip(1).Select(o => o.Name).OrderBy(n => n));

                // The same folder as a UNC path ("\\:\agent-tests-..." under MONO_IOMAP=all) is listed below Network.
                BackupSourceObject[] unc = this.Call<BackupSourceObject[]>("HandleGetBackupSourceObjects " + Json(@"\\" + tree.Substring(1)) + " 0");
                // A UNC path lists the same folder entries as the drive path did.
                Assert.Equal(new[] { "Docs", "top.nbd" }, unc.Select(o => o.Name));
            }
            finally
            {
                Remove(tree);
            }
        }

        /// <summary>
        /// Flags 32 lists the DR disk, then its partitions with paths "0.0" and "0.1"; a partition
        /// path, a missing folder and an unknown name all give an empty list.
        /// </summary>
        [Theory]
        [InlineData("Microsoft SQL Server", 0, "SQLEXPRESS|Microsoft SQL Server\\SQLEXPRESS")]
        [InlineData("", 32, "Disk 0 (100 GB)|0")]
        [InlineData("0", 32, "System Reserved (NTFS)|0.0,C: (NTFS)|0.1")]
        [InlineData("0.1", 32, "")]
        [InlineData("/:\\agent-tests-none", 0, "")]
        [InlineData("Documents", 0, "")]
        public void BackupSourcesListPlugInsAndDrDisksAndNothingForAPartitionOrAnUnknownPath(string path, int flags, string expected)
        {
            BackupSourceObject[] objects = this.Call<BackupSourceObject[]>("HandleGetBackupSourceObjects " + Json(path) + " " + flags);
            Assert.Equal(expected, string.Join(",", objects.Select(o => o.Name + "|" + o.Path)));
        }

        [Fact]
        public void TheNetworkBranchFailsHereAsAnAgentFault()
        {
            // The Network branch cannot reach network computers in this environment, so the call
            // fails with an AgentFault.
            Assert.StartsWith("HandleGetBackupSourceObjects fault AgentFault: \"Error getting path information: An error occurred trying to access the network computers:",
                this.agent.Server.Call("HandleGetBackupSourceObjects \"Network\" 0"));
        }

        [Fact]
        public void BackupDestinationsListTheDevicesThenFoldersAndBackupFiles()
        {
            BackupDestinationObject[] devices = this.Call<BackupDestinationObject[]>("HandleGetBackupDestinationObjects \"\" 0");
            // Each seeded device lists with its name as its path and HasChildren set.
            Assert.Contains(devices, d => d.Name == "C:\\" && d.Path == "C:\\" && d.HasChildren);
            Assert.Contains(devices, d => d.Name == "E:\\" && d.Path == "E:\\" && d.HasChildren);

            string tree = Tree();
            try
            {
                BackupDestinationObject[] objects = this.Call<BackupDestinationObject[]>("HandleGetBackupDestinationObjects " + Json(tree + "\\Docs") + " 0");
                // Sub has children and Daily.nbd is listed as "Daily" without children; a.txt is
                // not a backup file and is left out.
                Assert.Equal(new[] { "Sub|True", "Daily|False" }, objects.Select(o => o.Name + "|" + o.HasChildren));
                // The listed name drops the extension, while the path keeps it.
                Assert.Equal(Full(tree + "\\Docs\\Daily.nbd"), objects[1].Path);
            }
            finally
            {
                Remove(tree);
            }
        }

        [Fact]
        public void FilesOnlyLeavesTheOnlineBackupDeviceOut()
        {
            // The password and secret key are passed encrypted, as the agent expects device
            // credentials.
            var xsp = new AgentXspDevice
            {
                Name = "Browse online", IPAddress = "localhost", UserName = "xspuser", Password = EncryptionUtility.Encrypt("xsp-password"),
                SpecifyCredentials = true, SecretKey = EncryptionUtility.Encrypt("xsp-key")
            };
            Assert.StartsWith("HandleAddNewDevice returned", this.agent.Server.Call("HandleAddNewDevice " + StubServer.ToJson(xsp, typeof(AgentDevice))));
            try
            {
                Assert.Contains(this.Call<BackupDestinationObject[]>("HandleGetBackupDestinationObjects \"\" 0"), d => d.Name == "Browse online");
                // With flags 1 the same list leaves the online device out.
                Assert.DoesNotContain(this.Call<BackupDestinationObject[]>("HandleGetBackupDestinationObjects \"\" 1"), d => d.Name == "Browse online");
            }
            finally
            {
                // The device is deleted even when an assertion fails, so later tests see only the
                // seeded devices.
                this.agent.Server.Call("HandleDeleteDevice " + StubServer.ToJson(xsp, typeof(AgentDevice)));
            }
        }

        [Fact]
        public void RestoreMediaGoFromTheCategoryToTheVolumesToTheBackupSets()
        {
            // A null media asks for the categories; only General is listed while the engine
            // switches are off.
            RestoreMedia[] categories = this.Call<RestoreMedia[]>("HandleGetRestoreMediaList null");
            Assert.Equal("General|Category", string.Join(",", categories.Select(m => m.Media + "|" + m.Type)));

            RestoreMedia[] volumes = this.Call<RestoreMedia[]>("HandleGetRestoreMediaList " + Json(categories[0]));
            Assert.Contains(volumes, m => m.Media == "Restore tests" && m.Type == RestoreMediaType.Volume);

            RestoreMedia[] sets = this.Call<RestoreMedia[]>("HandleGetRestoreMediaList " + Json(volumes.Single(m => m.Media == "Restore tests")));
            // Each session gives one file, its size, whether it is encrypted and the media unit as
            // DeviceLocation.
            Assert.Equal(new[] { "Docs 1|BackupSet|1|24576|False|C:\\Backups", "Docs 2|BackupSet|1|16384|True|C:\\Backups" },
                sets.Select(m => string.Join("|", m.Media, m.Type, m.TotalFiles, m.TotalBytes, m.IsProtected, m.DeviceLocation)));
            // The seed's Created value, read as Unix seconds, is compared in UTC so the local time
            // zone does not matter.
            Assert.Equal(new DateTime(2023, 11, 14, 22, 13, 20), sets[0].CreatedOn.Value.ToUniversalTime());
        }

        [Fact]
        public void TheVirtualizationCategoryIsListedOnlyWhenTheEngineAllowsIt()
        {
            // Virtualization is listed only with both engine switches on; they are reset in
            // finally because the engine is shared.
            BControlClass.ReplicationEnabled = BControlClass.FileLevelBackupEnabled = true;
            try
            {
                Assert.Equal(new[] { "General", "Virtualization" }, this.Call<RestoreMedia[]>("HandleGetRestoreMediaList null").Select(m => m.Media));
            }
            finally
            {
                BControlClass.ReplicationEnabled = BControlClass.FileLevelBackupEnabled = false;
            }
        }

        [Fact]
        public void RestoreObjectsDrillASessionByPath()
        {
            // A request without a path selects the session and lists its top folder.
            Assert.Equal("C:\\|C:\\|Folder", string.Join(",", this.Objects("Docs 1", null).Select(o => o.Name + "|" + o.Path + "|" + o.Type)));
            Assert.Equal("Docs|C:\\Docs|Folder", string.Join(",", this.Objects("Docs 1", "C:\\").Select(o => o.Name + "|" + o.Path + "|" + o.Type)));
            BackupSourceObject file = this.Objects("Docs 1", "C:\\Docs").Single();
            Assert.Equal(new object[] { "report.docx", "C:\\Docs\\report.docx", BackupSourceObjectType.File, 24576L }, new object[] { file.Name, file.Path, file.Type, file.SizeInBytes });

            // A new request (no path) selects the other session, here the encrypted one with its key.
            this.Objects("Docs 2", null, EncryptionUtility.Encrypt("docs-key"));
            Assert.Equal("budget.xlsx", this.Objects("Docs 2", "C:\\Docs").Single().Name);
        }

        [Theory]
        [InlineData("Docs 1", "C:\\Nothing")]
        [InlineData("No such session", null)]
        public void RestoreObjectsOfAPathOrSessionThatIsNotThereAreNone(string session, string path)
        {
            // The first call selects Docs 1, so a path case drills into that session and an
            // unknown session is tried after it.
            this.Objects("Docs 1", null);
            Assert.Empty(this.Objects(session, path));
        }

        [Fact]
        public void StartRestoreJobRestoresTheSelectionAndTheHistoryReachesTheServer()
        {
            // A Pass first reports any earlier history, so the count below is the baseline for
            // this restore.
            Pass();
            int reported = this.Restores();
            Assert.Equal(StartJobStatus.Success, this.StartRestore("Docs 1"));
            // The agent writes the restore script to the temporary folder as cmcrestore.scp; the
            // checks read the selection, redirect, session and the decrypted key from it.
            string script = File.ReadAllText(Path.Combine(Path.GetTempPath(), "cmcrestore.scp"));
            Assert.Contains("Selection=+C:\\Docs\\report.docx", script);
            Assert.Contains("Settings_RestoreRedirect=" + this.agent.Folder, script);
            Assert.Contains("Settings_SessionName=Docs 1", script);
            Assert.Contains("Settings_SecretKey=docs-key", script);
            Assert.Contains("Settings_VirusAction=" + (int)VirusAction.VIR_IGNORED, script);

            Pass();
            // After another Pass exactly one more finished cmcrestore history has reached the
            // server, and no restore is active.
            Assert.Equal(reported + 1, this.Restores());
            Assert.Equal("null", this.agent.Server.Call("GetActiveRestoreJob").Substring("GetActiveRestoreJob returned ".Length));
        }

        [Fact]
        public void ARestoreOfASessionThatIsNotThereIsAnUnspecifiedError()
        {
            Assert.Equal(StartJobStatus.UnspecifiedError, this.StartRestore("No such session"));
        }

        [Fact]
        public void WhileARestoreRunsItIsTheActiveRestoreAndAnotherRestoreOrABrowseIsBusy()
        {
            // HoldJobs keeps the started restore running, so it stays active while the other calls
            // are made.
            BControlClass.HoldJobs = true;
            try
            {
                Assert.Equal(StartJobStatus.Success, this.StartRestore("Docs 1"));
                string active = this.agent.Server.Call("GetActiveRestoreJob");
                Assert.Contains("\"__type\":\"FileLevelRestoreJob:", active);
                Assert.Contains("\"IsRunning\":true", active);
                Assert.Equal(StartJobStatus.AgentBusy, this.StartRestore("Docs 2"));
                Assert.StartsWith("HandleGetRestoreObjects fault BackupClientBusyFault: null",
                    this.agent.Server.Call("HandleGetRestoreObjects " + Json(Media) + " \"Docs 1\" null \"\""));
            }
            finally
            {
                // The switch is cleared in finally so the held job does not block later tests in
                // the shared collection.
                BControlClass.HoldJobs = false;
                var status = new NS_JOBSTATUS();
                new BControlClass().Job_GetStatus(ref status);
            }
        }

        /// <summary>
        /// A folder tree at "/:\agent-tests-...": Docs (Sub, Daily.nbd, a.txt) and top.nbd. Under MONO_IOMAP=all a
        /// rooted path's backslashes are separators, so it is the folder agent-tests-... in "/:".
        /// </summary>
        private static string Tree()
        {
            // A rooted path whose backslashes act as separators, so the tree lands in the folder
            // "/:" at the file-system root.
            string tree = "/:\\agent-tests-" + Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(tree + "\\Docs\\Sub");
            File.WriteAllText(tree + "\\Docs\\Daily.nbd", "backup");
            File.WriteAllText(tree + "\\Docs\\a.txt", "text");
            File.WriteAllText(tree + "\\top.nbd", "backup");
            return tree;
        }

        private static void Remove(string tree)
        {
            Directory.Delete(tree, true);
            // "/:" is deleted only when it is empty, so entries still in it remain in place.
            if (Directory.Exists("/:") && !Directory.EnumerateFileSystemEntries("/:").Any())
            {
                Directory.Delete("/:");
            }
        }

        /// <summary>The full name the file system gives the path (the agent lists FullName).</summary>
        private static string Full(string path)
        {
            // Expected paths are built with FullName because the agent lists FullName, not the
            // path it was given.
            return new FileInfo(path).FullName;
        }

        private int Restores()
        {
            lock (this.agent.Server.JobHistories)
            {
                // Counts only finished restore histories named cmcrestore; the lock guards the
                // list while it is counted.
                return this.agent.Server.JobHistories.Count(h => h.JobName == "cmcrestore" && h.JobType == JobType.Restore && h.End != null);
            }
        }

        private StartJobStatus StartRestore(string session)
        {
            var policy = new RestorePolicy
            {
                Media = Media,
                SessionName = session,
                Selections = new[] { new BasePolicySelection { Path = "C:\\Docs\\report.docx", SelectionType = BasePolicySelection.Include } },
                Settings = new RestorePolicySettings { RestoreRedirect = this.agent.Folder, SecretKey = EncryptionUtility.Encrypt("docs-key") }
            };
            return this.Call<StartJobStatus>("HandleStartRestoreJob " + StubServer.ToJson(policy, typeof(RestorePolicy)));
        }

        private BackupSourceObject[] Objects(string session, string path, string secretKey = "")
        {
            // Each argument is JSON, so a null path or session is sent as null and an empty key as
            // an empty string.
            return this.Call<BackupSourceObject[]>(string.Join(" ", "HandleGetRestoreObjects", Json(Media), Json(session), Json(path), Json(secretKey)));
        }

        private static string Json(object value)
        {
            // A null value has no type of its own, so it is encoded as a string; a RestoreMedia is
            // encoded with RestoreMedia as its type, and any other value with its runtime type.
            return StubServer.ToJson(value, value == null ? typeof(string) : value is RestoreMedia ? typeof(RestoreMedia) : value.GetType());
        }

        private T Call<T>(string line)
        {
            // Sends the line and decodes the reply; Result fails the test when the reply is a
            // fault instead of "returned".
            return Result<T>(this.agent.Server.Call(line));
        }
    }
}
