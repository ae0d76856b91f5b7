/*
 * Wraps one hypervisor known to the backup engine's COM control object and drives it through that
 * object: listing folders and machines, pinging, adding and removing machines, and mounting or
 * unmounting backup data. ID, Address, User and Password are assigned after construction and read
 * by the calls that need them. Listing goes through GetMachineNodes, which fetches and parses the
 * engine's XML, then GetFolders, and in GetLiveMachines also machine objects built by the factory
 * matching the concrete subclass. The listing, ping and machine calls treat a zero retVal as
 * failure, pass COM errors to Support.HandleComException, and wrap other exceptions with a
 * method-specific message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using ALVONO.Exceptions;

namespace ALVONO
{
    /// <summary>
    /// Represents a HyperVisor with which we can communicate and do operations.
    /// </summary>
    public abstract class HyperVisor : IHypervisor
    {
        /// <summary>
        /// Creates the Hyper-V or VMware machine objects that GetLiveMachines returns.
        /// </summary>
        private readonly IVirtualMachineFactory virtualMachineFactory;
        /// <summary>
        /// Supplies the empty engine-side machine record that AddMachine fills and hands to the
        /// engine.
        /// </summary>
        private readonly INsMachineFactory machineFactory;
        /// <summary>
        /// Supplies the empty engine-side hypervisor record that Ping fills with the type tag,
        /// address and credentials.
        /// </summary>
        private readonly INsHypervisorFactory hypervisorFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="HyperVisor"/> class.
        /// </summary>
        /// <param name="engine">The engine.</param>
        /// <param name="configuration">The configuration.</param>
        /// <param name="virtualMachineFactory">The virtual machine factory.</param>
        /// <param name="hypervisorFactory">The hypervisor factory.</param>
        /// <param name="machineFactory">The machine factory.</param>
        public HyperVisor(BackupClientEngineControlLib.IControl engine, IConfiguration configuration, IVirtualMachineFactory virtualMachineFactory, INsHypervisorFactory hypervisorFactory, INsMachineFactory machineFactory)
        {
            // Engine has a private setter, so the control object given here is the one every later
            // engine call uses; ID, Name, Address, User and Password stay unset until a caller
            // assigns them.
            Engine = engine;
            this.Configuration = configuration;
            this.virtualMachineFactory = virtualMachineFactory;
            this.hypervisorFactory = hypervisorFactory;
            this.machineFactory = machineFactory;
        }

        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>
        /// The ID.
        /// </value>
        public string ID { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        /// <value>
        /// The address.
        /// </value>
        public string Address { get; set; }

        /// <summary>
        /// Gets or sets the user.
        /// </summary>
        /// <value>
        /// The user.
        /// </value>
        public string User { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is local.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is local; otherwise, <c>false</c>.
        /// </value>
        public bool IsLocal { get; set; }

        /// <summary>
        /// Gets or sets the configuration.
        /// </summary>
        /// <value>
        /// The configuration.
        /// </value>
        public IConfiguration Configuration { get; set; }

        /// <summary>
        /// Gets the engine.
        /// </summary>
        /// <value>
        /// The engine.
        /// </value>
        internal BackupClientEngineControlLib.IControl Engine { get; private set; }

        /// <summary>
        /// Gets the folders of a specified folder
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>a list of <see cref="Folder"/></returns>
        public List<Folder> GetFolders(string path)
        {
            // Unlike GetLiveMachines, no Configuration or Engine check runs before the engine is
            // queried, and only the Folder elements of the result are used.
            var xmlDocument = GetMachineNodes(path);

            return GetFolders(path, xmlDocument);
        }

        /// <summary>
        /// Gets the live machines of the hypervisor
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>a list of machines</returns>
        public List<IVirtualObject> GetLiveMachines(string path = null)
        {
            AlvonoException.PreconditionNotNull(Configuration, Strings.HyperVisorNullError);
            AlvonoException.PreconditionNotNull(Engine, Strings.HyperVisorNullError);

            var machines = new List<IVirtualObject>();
            // One engine round trip serves both folders and machines; a null or empty path is sent
            // to the engine as an empty string.
            var xmlMachines = GetMachineNodes(path);

            // first get the folders
            machines.AddRange(GetFolders(path, xmlMachines));
            
            // Each Machine element must carry ID and Name attributes; a missing one makes the
            // indexer return null and reading Value throws, and since this method has no try block
            // that exception reaches the caller unwrapped.
            foreach (XmlNode machineNode in xmlMachines.SelectNodes("//Configuration/Machine"))
            {
                // The concrete subclass decides which factory method builds the machine; the check
                // runs per element, so for any other subclass the exception below is raised only
                // when the XML holds at least one Machine element.
                if (this is HyperVHyperVisor)
                {
                    var machine = this.virtualMachineFactory.CreateHyperVMachine(Configuration);
                    machine.HyperVisor = this;
                    machine.ID = machineNode.Attributes["ID"].Value;
                    // Path keeps the caller's value, which may be null, while the engine was given
                    // an empty string for it.
                    machine.Path = path;
                    machine.Name = machineNode.Attributes["Name"].Value;
                    machines.Add(machine);
                }
                else if (this is VMwareHyperVisor)
                {
                    var machine = this.virtualMachineFactory.CreateVMwareMachine(Configuration);
                    machine.HyperVisor = this;
                    machine.ID = machineNode.Attributes["ID"].Value;
                    machine.Path = path;
                    machine.Name = machineNode.Attributes["Name"].Value;
                    machines.Add(machine);
                }
                else
                {
                    throw new AlvonoException(string.Format(Strings.HyperVisorTypeNotRecognizedError, GetType()));
                }
            }

            // Folders come first, then machines in document order; for example XML with two Folder
            // and three Machine elements gives five entries, the folders at indexes 0 and 1.
            return machines;
        }

        /// <summary>
        /// Pings this hypervisor.
        /// If it does not respond the method will throw an AlvonoException.
        /// </summary>
        /// <exception cref="AlvonoException">thrown if the ping fails</exception>
        public void Ping()
        {
            AlvonoException.PreconditionNotNull(Configuration, Strings.HyperVisorNullError);
            // Both checks report HyperVisorNullError, so the message does not tell which of the
            // two values was null.
            AlvonoException.PreconditionNotNull(Engine, Strings.HyperVisorNullError);

            try
            {
                var hypervisor = hypervisorFactory.CreateEmptyHypervisor();
                // The type tag comes from this instance via Support.ALVONOTypeOf, and Address,
                // User and Password are given to BackupClientService.PutString with the matching
                // fields of the record, so these properties need to be set before Ping is called.
                hypervisor.ALVONOType = Support.ALVONOTypeOf(this);
                BackupClientService.PutString(this.Address, hypervisor.address);
                BackupClientService.PutString(this.User, hypervisor.user);
                BackupClientService.PutString(this.Password, hypervisor.password);
                int canPing;
                int retVal;
                string errorMessage;
                // The record is passed by ref, and canPing and retVal come back as separate
                // results that are both checked.
                Engine.alvono_PingHyperVisor(ref hypervisor, out canPing, out retVal, out errorMessage);

                // Reachability is tested first: a zero canPing raises PingException whatever
                // retVal holds, and only a reachable hypervisor can then fail on a zero retVal.
                if (canPing == 0)
                {
                    throw new PingException();
                }

                if (retVal == 0)
                {
                    throw new AlvonoException(retVal, errorMessage);
                }
            }
            catch (COMException ex)
            {
                Support.HandleComException(ex);
            }
            catch (AlvonoException)
            {
                // An AlvonoException from a zero retVal is rethrown as it is, so it is not wrapped
                // again in the generic PingError below.
                throw;
            }
            catch (Exception ex)
            {
                throw new AlvonoException(Strings.PingError, ex);
            }
        }

        /// <summary>
        /// Adds a machine.
        /// </summary>
        /// <param name="machine">The machine.</param>
        public void AddMachine(IMachine machine)
        {
            AlvonoException.PreconditionNotNull(Configuration, Strings.ConfigurationNullError);
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);
            AlvonoException.PreconditionNotNull(machine, Strings.MachineNullError);
            AlvonoException.PreconditionNotNull(machine.HyperVisor, Strings.MachineHyperVisorNullError);
            // Only Name is required to be non-empty; machine.ID is sent to the engine as it is.
            AlvonoException.PreconditionNotEmpty(machine.Name, Strings.MachineNameEmptyError);

            try
            {
                var nsMachine = machineFactory.CreateEmptyMachine();
                // The type tag and the parent ID come from machine.HyperVisor, not from this
                // instance, so the record reflects the hypervisor the machine object points at.
                nsMachine.ALVONOType = Support.ALVONOTypeOf(machine.HyperVisor);
                BackupClientService.PutString(machine.HyperVisor.ID, nsMachine.parentid);
                BackupClientService.PutString(machine.ID, nsMachine.id);
                BackupClientService.PutString(machine.Name, nsMachine.name);
                int retVal;
                string errorMessage;
                this.Engine.alvono_AddMachine(ref nsMachine, out retVal, out errorMessage);

                // A zero retVal means the engine refused the record; its errorMessage is carried
                // in the thrown AlvonoException.
                if (retVal == 0)
                {
                    throw new AlvonoException(retVal, errorMessage);
                }
            }
            catch (COMException ex)
            {
                Support.HandleComException(ex);
            }
            catch (AlvonoException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AlvonoException(Strings.AddMachineError, ex);
            }
        }

        /// <summary>
        /// Removes a machine.
        /// </summary>
        /// <param name="machine">The machine.</param>
        public void RemoveMachine(Machine machine)
        {
            // normal checks
            AlvonoException.PreconditionNotNull(Configuration, Strings.ConfigurationNullError);
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);
            AlvonoException.PreconditionNotNull(machine, Strings.MachineNullError);
            AlvonoException.PreconditionNotNull(machine.HyperVisor, Strings.MachineHyperVisorNullError);
            // All four values are checked although only machine.ID is passed to the engine; this
            // hypervisor's own ID plays no part in the call.
            AlvonoException.PreconditionNotEmpty(machine.ID, Strings.MachineIDEmptyError);
            try
            {
                int retVal;
                string errorMessage;
                Engine.alvono_DeleteMachine(machine.ID, out retVal, out errorMessage);
                if (retVal == 0)
                {
                    throw new AlvonoException(retVal, errorMessage);
                }
            }
            catch (COMException ex)
            {
                Support.HandleComException(ex);
            }
            catch (AlvonoException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AlvonoException(Strings.RemoveMachineError, ex);
            }
        }

        /// <summary>
        /// Mounts this hypervisor on the specified computer.
        /// </summary>
        /// <param name="dataId">The data id.</param>
        /// <param name="path">The path.</param>
        /// <param name="deviceCredentials">The device credentials.</param>
        /// <returns>
        /// A list of mounted drives
        /// </returns>
        public List<string> Mount(string dataId, string path, Credentials deviceCredentials)
        {
            AlvonoException.PreconditionNotNull(deviceCredentials, Strings.CredentialsNullError);
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);
            AlvonoException.PreconditionNotEmpty(ID, Strings.HyperVisorIDEmptyError);
            AlvonoException.PreconditionNotEmpty(dataId, Strings.DataIdEmptyError);
            AlvonoException.PreconditionNotEmpty(path, Strings.DataIdEmptyError);

            var drivesString = new List<string>();

            try
            {
                var domainAndUser = string.Empty;
                var password = string.Empty;
                // Only CredentialsAsSpecifiedUser supplies a user and password; any other
                // credentials type sends two empty strings to the engine.
                if (deviceCredentials is CredentialsAsSpecifiedUser)
                {
                    var user = deviceCredentials as CredentialsAsSpecifiedUser;
                    domainAndUser = user.DomainAndUser;
                    password = user.Password;
                }

                string drivesLetters;
                // This engine call returns no retVal, so a failure shows only as an exception.
                Engine.alvono_MountBackup(ID, dataId, path, domainAndUser, password, out drivesLetters);
                // The engine reports letters separated by colons; for example "E:F:" splits into
                // "E", "F" and "", the empty piece is skipped, and the result is "E:" and "F:".
                var letters = drivesLetters.Split(':');
                foreach (var letter in letters)
                {
                    if (!string.IsNullOrEmpty(letter))
                    {
                        drivesString.Add(string.Format("{0}:", letter));
                    }
                }
            }
            catch (COMException ex)
            {
                Support.HandleComException(ex);
            }
            catch (Exception ex)
            {
                // There is no separate AlvonoException catch here, so any non-COM exception, an
                // AlvonoException included, is wrapped with MountError.
                throw new AlvonoException(Strings.MountError, ex);
            }

            // An empty string from the engine splits into a single empty piece, which is skipped,
            // giving an empty list.
            return drivesString;
        }

        /// <summary>
        /// Unmounts this HyperVHyperVisor.
        /// </summary>
        /// <param name="dataId">The data id.</param>
        /// <param name="path">The path.</param>
        public void Unmount(string dataId, string path)
        {
            AlvonoException.PreconditionNotNull(Engine, Strings.EngineNullError);
            AlvonoException.PreconditionNotEmpty(ID, Strings.HyperVisorIDEmptyError);
            AlvonoException.PreconditionNotEmpty(dataId, Strings.DataIdEmptyError);
            AlvonoException.PreconditionNotEmpty(path, Strings.DataIdEmptyError);
            try
            {
                string drivesLetters;
                // The drive letters reported by the engine are received but not used; the
                // preconditions match Mount apart from the credentials.
                Engine.alvono_UnmountBackup(ID, dataId, path, out drivesLetters);
            }
            catch (COMException ex)
            {
                Support.HandleComException(ex);
            }
            catch (Exception ex)
            {
                // As in Mount, every non-COM exception is wrapped with UnmountError.
                throw new AlvonoException(Strings.UnmountError, ex);
            }
        }

        /// <summary>
        /// Fetches the engine's XML listing for this hypervisor's ID and the given path and parses
        /// it; a zero retVal, or any other non-COM failure such as malformed XML rejected by
        /// LoadXml, ends in an AlvonoException.
        /// </summary>
        private XmlDocument GetMachineNodes(string path)
        {
            try
            {
                var xmlMachines = new XmlDocument();
                string xmlConfiguration;
                int retVal;
                string errorMessage;
                Engine.alvono_GetMachineNodes(ID, string.IsNullOrEmpty(path) ? string.Empty : path, out xmlConfiguration, out retVal, out errorMessage);
                if (retVal == 0)
                {
                    throw new AlvonoException(retVal, errorMessage);
                }

                xmlMachines.LoadXml(xmlConfiguration);
                return xmlMachines;
            }
            catch (COMException ex)
            {
                Support.HandleComException(ex);
            }
            catch (AlvonoException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AlvonoException(Strings.GetMachinesError, ex);
            }

            // Reached only when Support.HandleComException returns without throwing, in which case
            // callers receive null.
            return null;
        }

        /// <summary>
        /// Builds one Folder per Configuration/Folder element, each sharing this hypervisor and the
        /// requested path.
        /// </summary>
        private List<Folder> GetFolders(string path, XmlDocument xmlDocument)
        {
            var folders = new List<Folder>();
            var xmlFolders = xmlDocument.SelectNodes("//Configuration/Folder");
            if (xmlFolders != null)
            {
                foreach (XmlNode folderNode in xmlFolders)
                {
                    // Elements without attributes are skipped, but an element that has attributes
                    // and lacks Name makes reading Value throw.
                    if (folderNode.Attributes != null)
                    {
                        folders.Add(new Folder { HyperVisor = this, Path = path, Name = folderNode.Attributes["Name"].Value });
                    }
                }
            }

            return folders;
        }
    }
}
