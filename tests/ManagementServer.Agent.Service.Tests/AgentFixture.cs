/*
 * Sets up one shared environment for the agent tests: a temporary folder, an engine loaded from
 * the Seed XML, an empty ServerData file, the stub management server listening on Port, and the
 * agent service started through DoWork. The constructor does these steps in that order, so the
 * data file exists before the server is given its path and the service starts only after the
 * engine and server are ready. Tests then drive the agent with Server.Call, advance its timer with
 * Pass, decode replies with Result, and read the engine through Schedule, Text and Buffer. Dispose
 * stops the service before the server.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;
using BackupClientEngineControlLib;
using ManagementServer.Agent.Service;
using ManagementServer.Agent.Service.Client;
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
        /// <summary>
        /// The number the stub server listens on; StartServer retries while this number is taken.
        /// </summary>
        public const int Port = 8734;
        /// <summary>
        /// A fresh folder name for each fixture (32 hex digits, no dashes), so separate runs never
        /// share files.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "agent-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Server output goes to TextWriter.Null; tests read the server's Lines list and reply
        /// strings instead.
        /// </summary>
        public readonly StubServer Server = new StubServer { Out = TextWriter.Null };
        public readonly TestService Service = new TestService();

        public string DataFile
        {
            get { return Path.Combine(this.Folder, "server-data.xml"); }
        }

        public AgentFixture()
        {
            // The folder must exist before the seed and data files are written into it.
            Directory.CreateDirectory(this.Folder);
            string seed = Path.Combine(this.Folder, "seed.xml");
            File.WriteAllText(seed, Seed);
            // LoadSeed fills the engine from the seed XML, so every later engine call sees the
            // seed's devices, media and sessions.
            BControlClass.LoadSeed(seed);
            // The policies file sits next to the service assembly; deleting it gives each run a
            // start without policies from an earlier run.
            string policies = Path.Combine(Path.GetDirectoryName(typeof(WindowsService).Assembly.Location), "cmcPolicies.xml");
            File.Delete(policies);

            using (var stream = File.Create(this.DataFile))
            {
                // An empty ServerData is written first, because Server.Start is given this file's
                // path.
                new DataContractSerializer(typeof(ServerData)).WriteObject(stream, new ServerData());
            }

            this.StartServer();
            this.Service.Start();
        }

        /// <summary>
        /// Starts the stand-in server; while another test run holds the port, waits for it (up to ten minutes).
        /// </summary>
        public void StartServer()
        {
            // Tries once a second; the when filter catches a SocketException only before the
            // deadline, so after ten minutes it escapes and the fixture fails. Any other exception
            // escapes at once.
            for (DateTime end = DateTime.Now.AddMinutes(10); ; Thread.Sleep(1000))
            {
                try
                {
                    this.Server.Start(Port, this.DataFile);
                    return;
                }
                catch (SocketException) when (DateTime.Now < end)
                {
                }
            }
        }

        /// <summary>Waits until the server has printed a line that starts with the prefix; returns it.</summary>
        public string WaitFor(string prefix, int seconds = 20)
        {
            // The deadline is measured against the clock, so a slow Call can use up part of the
            // wait.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                // Lines is locked while it is scanned; LastOrDefault returns the newest line with
                // the prefix, compared ordinally.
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

            // Reached only when no matching line appeared before the deadline.
            throw new TimeoutException("no server line " + prefix);
        }

        /// <summary>One status pass: the agent's timer handler, ten ticks.</summary>
        public static void Pass()
        {
            // Ten calls with null sender and arguments; OnElapsedTime has to accept both nulls.
            for (int i = 0; i < 10; i++)
            {
                AgentServiceClientSingleton.Instance.OnElapsedTime(null, null);
            }
        }

        /// <summary>The value of a server line "Operation returned json".</summary>
        public static T Result<T>(string line)
        {
            // For "HandleGetRestoreMediaList returned [...]" the operation is
            // "HandleGetRestoreMediaList", and skipping its length plus 10 (the length of "
            // returned ") leaves only "[...]".
            string operation = line.Split(' ')[0];
            Assert.StartsWith(operation + " returned ", line);
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(line.Substring(operation.Length + 10))))
            {
                // Job, VirtualObject and Hypervisor are listed as known types so that JSON naming
                // one of them in "__type" can be read.
                Type[] knownTypes = { typeof(AgentService.Job), typeof(AgentService.VirtualObject), typeof(AgentService.Hypervisor) };
                return (T)new DataContractJsonSerializer(typeof(T), knownTypes).ReadObject(stream);
            }
        }

        /// <summary>The engine schedule of that name, or null.</summary>
        public static NS_SCHEDULE? Schedule(string name)
        {
            var engine = new BControlClass();
            // Looks at slots 0 to 99 only; a slot with id 0 counts as empty and is skipped.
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

        public static string Text(ushort[] buffer)
        {
            // Reads up to the first zero: { 'a', 'b', 0, 'c' } gives "ab", and a buffer with no
            // zero gives all of it.
            return new string(buffer.TakeWhile(c => c != 0).Select(c => (char)c).ToArray());
        }

        public static ushort[] Buffer(string text, int size)
        {
            // The text must fit in size; "ab" with size 4 gives { 'a', 'b', 0, 0 }, while a text
            // exactly size long leaves no zero, so Text reads the whole buffer.
            var buffer = new ushort[size];
            for (int i = 0; i < text.Length; i++)
            {
                buffer[i] = text[i];
            }

            return buffer;
        }

        public void Dispose()
        {
            // The service stops first, so it is not left calling a server that has already
            // stopped.
            this.Service.Stop();
            this.Server.Stop();
        }

        /// <summary>
        /// The engine content loaded by the constructor; the browse and restore tests depend on its
        /// devices, hypervisors, DR disk, plug-ins and the media with its two sessions.
        /// </summary>
        public const string Seed = @"<Engine ProductName=""Backup Client"" Version=""14.0.0"" LicenseType=""Trial"" OemId=""1"" Language=""1033"" LocalBackup=""0"" ScriptFolder=""scripts"">
  <Property Group=""0"" Name=""CMCDeviceControl"" Value=""1"" />
  <Property Group=""1"" Name=""ServiceName"" Value=""BackupClientService"" />
  <User Domain=""CORP"" Name=""backup"" Password=""secret"" />
  <XspServer Address=""localhost"" User=""xspuser"" Password=""xsp-password"" />
  <Device Name=""Backups share"" ClassId=""ntwk://Backups share"" Type=""NS_NETWORK_DISK"" FileSystem=""NTFS"" Total=""0"" Free=""0"" />
  <Device Name=""C:\"" ClassId=""disk"" Type=""NS_FIXED_DISK"" FileSystem=""NTFS"" Total=""107374182400"" Free=""53687091200"" />
  <Device Name=""E:\"" ClassId=""disk"" Type=""NS_REMOVABLE_DISK"" FileSystem=""FAT32"" Total=""16106127360"" Free=""8053063680"" />
  <HyperVisor Type=""HyperV"" Address=""hv.test.local"" User=""CORP\hvadmin"" Password=""hv-secret"">
    <Machine Id=""9EB24139-BB20-4B01-ACC1-DDD6401285A8"" Name=""WEB01"" />
  </HyperVisor>
  <HyperVisor Type=""VMware"" Address=""vc.test.local"" User=""administrator"" Password=""vc-secret"">
    <Folder Name=""DC1""><Folder Name=""Prod""><Machine Id=""826e3872-ada9-4a9c-af2b-940181f11e60"" Name=""app01"" /></Folder></Folder>
    <DataStore Name=""ds1"" DataCenter=""DC1"" />
  </HyperVisor>
  <Smtp Host=""smtp.localhost"" Port=""25"" User=""mailer"" Password=""mail-secret"" />
  <Disk Name=""Disk 0 (100 GB)""><Partition Name=""System Reserved (NTFS)"" /><Partition Name=""C: (NTFS)"" /></Disk>
  <Plugin Name=""System State"" />
  <Plugin Name=""Microsoft SQL Server""><Plugin Name=""SQLEXPRESS"" /></Plugin>
  <Media Name=""Restore tests"" Device=""C:\"" Unit=""C:\Backups"" Created=""1700000000"">
    <Session Name=""Docs 1"" Created=""1700000000""><Folder Name=""C:""><Folder Name=""Docs""><File Name=""report.docx"" Size=""24576"" Modified=""1699990000"" /></Folder></Folder></Session>
    <Session Name=""Docs 2"" Created=""1700086400"" Encrypted=""1""><Folder Name=""C:""><Folder Name=""Docs""><File Name=""budget.xlsx"" Size=""16384"" Modified=""1700080000"" /></Folder></Folder></Session>
  </Media>
</Engine>";
    }

    /// <summary>The service, started as the service manager starts it but without one.</summary>
    public class TestService : WindowsService
    {
        public void Start()
        {
            // DoWork is what the service manager would run; calling it directly starts the agent
            // without one.
            this.DoWork();
        }
    }

    /// <summary>
    /// Every test class marked Collection("agent") gets this one AgentFixture, and xUnit does not
    /// run the tests of one collection in parallel.
    /// </summary>
    [CollectionDefinition("agent")]
    public class AgentCollection : ICollectionFixture<AgentFixture>
    {
    }
}
