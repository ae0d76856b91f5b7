/*
 * Adapts a COM backup engine control to the managed IConfiguration API. Each method checks its
 * inputs, calls one or more engine methods, and turns the out parameters, XML strings or native
 * structures into managed hypervisors, machines, jobs, progress, settings and credentials.
 * Hypervisor, machine, job and settings objects come from the injected factories, and most receive
 * this instance. Machine and job changes are handed to those objects rather than made here. A
 * COMException is passed to Support.HandleComException, after which most methods return null,
 * false or what they have built so far; other exceptions are usually wrapped in an AlvonoException
 * with a message for that method. Several reads build on others: GetJobs calls
 * GetRegisteredMachines and GetHyperVisors, and ScanDirectoryForBackups calls GetHypervisor and
 * GetHyperVisors.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Xml;
using AutoMapper;
using ALVONO.Exceptions;

namespace ALVONO
{
    /// <summary>
    /// The configuration class
    /// </summary>
    public class Configuration : IConfiguration
    {
        #region Private Members

        /// <summary>
        /// Creates the managed Hyper-V and VMware machine objects that GetRegisteredMachines and
        /// ScanDirectoryForBackups fill in.
        /// </summary>
        private readonly IVirtualMachineFactory virtualMachineFactory;
        /// <summary>
        /// Creates the managed replication and SFRB job objects in GetJobs; each one is given a new
        /// settings object from settingsFactory.
        /// </summary>
        private readonly IJobFactory jobFactory;
        /// <summary>
        /// Supplies new engine settings objects, used both for jobs built in GetJobs and for
        /// reading the default email settings.
        /// </summary>
        private readonly ISettingsFactory settingsFactory;
        /// <summary>
        /// Creates managed hypervisors, either by explicit kind (CreateHyperV, CreateVMware) or
        /// from the native ALVONOType value in GetHypervisor.
        /// </summary>
        private readonly IHypervisorFactory hypervisorFactory;
        /// <summary>
        /// The COM engine control that every engine query and change in this class goes through;
        /// most methods check it for null before calling it.
        /// </summary>
        private readonly BackupClientEngineControlLib.IControl engine;
        /// <summary>
        /// Produces empty native NS_HYPERVISOR structures, which are filled either by the engine
        /// (GetHypervisor) or from a managed hypervisor before an add or update.
        /// </summary>
        private readonly INsHypervisorFactory nativeHypervisorFactory;
        /// <summary>
        /// Copies NS_HYPERVISOR fields onto a managed IHypervisor; it is built once in the
        /// constructor and reused by GetHypervisor.
        /// </summary>
        private readonly IMapper mapper;

        #endregion

        #region public Constructor
        /// <summary>
        /// Stores the injected collaborators and builds the NS_HYPERVISOR to IHypervisor map; the
        /// control parameter becomes the engine field.
        /// </summary>
        public Configuration(
            IHypervisorFactory hypervisorFactory,
            IVirtualMachineFactory virtualMachineFactory,
            IJobFactory jobFactory,
            ISettingsFactory settingsFactory,
            BackupClientEngineControlLib.IControl control,
            INsHypervisorFactory nativeHypervisorFactory)
        {
            this.virtualMachineFactory = virtualMachineFactory;
            this.hypervisorFactory = hypervisorFactory;
            this.jobFactory = jobFactory;
            this.settingsFactory = settingsFactory;
            this.engine = control;
            this.nativeHypervisorFactory = nativeHypervisorFactory;

            // The native id, address, name, user and password buffers are converted to managed
            // strings through BackupClientService.GetString. IsLocal and Configuration are
            // excluded, so Map leaves whatever the factory-created object already holds in those
            // two members.
            var mapperConfiguration = new MapperConfiguration(cfg => cfg.CreateMap<BackupClientEngineControlLib.NS_HYPERVISOR, IHypervisor>()
                .ForMember(destinationMember => destinationMember.ID, memberOptions => memberOptions.MapFrom(
                    sourceMember => BackupClientService.GetString(sourceMember.id)))
                .ForMember(destinationMember => destinationMember.Address, memberOptions => memberOptions.MapFrom(
                    sourceMember => BackupClientService.GetString(sourceMember.address)))
                .ForMember(destinationMember => destinationMember.Name, memberOptions => memberOptions.MapFrom(
                    sourceMember => BackupClientService.GetString(sourceMember.name)))
                .ForMember(destinationMember => destinationMember.User, memberOptions => memberOptions.MapFrom(
                    sourceMember => BackupClientService.GetString(sourceMember.user)))
                .ForMember(destinationMember => destinationMember.Password, memberOptions => memberOptions.MapFrom(
                    sourceMember => BackupClientService.GetString(sourceMember.password)))
                .ForMember(destinationMember => destinationMember.IsLocal, memberOptions => memberOptions.Ignore())
                .ForMember(destinationMember => destinationMember.Configuration, memberOptions => memberOptions.Ignore()));

            // Validation runs here, so any IHypervisor member left neither mapped nor ignored
            // makes the constructor throw rather than failing later inside GetHypervisor.
            mapperConfiguration.AssertConfigurationIsValid();
            this.mapper = mapperConfiguration.CreateMapper();
        }
        #endregion

        #region IConfiguration Members
        /// <summary>
        /// Check for virtualization enabled
        /// </summary>
        public bool IsVirtualizationEnabled
        {
            get
            {
                // Each read asks the engine again through GetApplicationInformation; nothing is
                // cached.
                ApplicationInformation appInfo = GetApplicationInformation();

                // Both the SFRB flag and the replication flag must be set; if either one is off,
                // the result is false.
                return (appInfo.EnableSFRB && appInfo.EnableReplication);
            }
        }

        /// <summary>
        /// Returns the active culture
        /// engine->Ctl_GetLanguage(LangId);
        /// </summary>
        public CultureInfo GetActiveCulture()
        {
            // A null engine fails this precondition before the try block, so the catch clauses
            // below do not wrap that failure.
            AlvonoException.PreconditionNotNull(this.engine, Strings.EngineNullError);

            try
            {
                BackupClientEngineControlLib.LangType outLangId;
                // The engine reports the language as a LangType enum value.
                this.engine.Ctl_GetLanguage(out outLangId);

                // The enum value is used directly as a culture identifier. An identifier that
                // CultureInfo does not know raises CultureNotFoundException, which the general
                // catch wraps with GetActiveCultureError.
                return new CultureInfo((Int32)outLangId);
            }
            catch (COMException e)
            {
                Support.HandleComException(e);
                // After the COM handler returns, callers get null rather than a culture.
                return null;
            }
            catch (Exception e)
            {
                throw new AlvonoException(Strings.GetActiveCultureError, e);
            }
        }

        /// <summary>
        /// Check admin credentials
        /// </summary>
        /// <param name="domain">domain</param>
        /// <param name="user">user name</param>
        /// <param name="password">password</param>
        /// <returns>bool</returns>
        public bool CheckCredentials(string domain, string user, string password)
        {
            AlvonoException.PreconditionNotNull(this.engine, Strings.EngineNullError);

            try
            {
                Int32 result = 0;
                // The engine writes its verdict into result by reference. It starts at 0, so a
                // call that leaves it untouched reads as failure.
                this.engine.cmc_CheckCredentials(domain, user, password, ref result);

                // Only the value 1 counts as valid credentials; any other value, including 0,
                // returns false.
                return result == 1;
            }
            catch (COMException e)
            {
                Support.HandleComException(e);
                return false;
            }
            catch (Exception e)
            {
                throw new AlvonoException(Strings.CheckCredentialsError, e);
            }
        }

        /// <summary>
        /// Ping the host to validate connectivity & credentials
        /// </summary>
        public bool CheckNetworkConnection(string address, string domain, string user, string password)
        {
            AlvonoException.PreconditionNotNull(this.engine, Strings.EngineNullError);
            bool result = false;

            try
            {
                Int32 status = 0;
                string message;
                // The address is first converted with Support.ResolveToUNC. The engine's text
                // message is received but not used; only the status decides the result.
                this.engine.cmc_TestNetworkConnection(Support.ResolveToUNC(address), domain, user, password, ref status, out message);
                // Status 1 means the check passed; any other value gives false.
                result = status == 1;
            }
            catch (COMException e)
            {
                Support.HandleComException(e);
                return false;
            }
            catch (Exception e)
            {
                // Unexpected failures share the CheckCredentialsError message with
                // CheckCredentials.
                throw new AlvonoException(Strings.CheckCredentialsError, e);
            }

            return result;
        }

        /// <summary>
        /// Gets HyperVisors from the native layer
        /// engine->alvono_GetHyperVisors(XmlText,Error,ErrorMsg);
        /// <Configuration>
        ///    <HyperVisor ID="000000" Type="{HyperV|VMware}" Name="Hyper-V on &quot;HOST01&quot;" Address="host01" User="host01\administrator" Local="true|false" Password=""/>
        /// </Configuration> 
        /// </summary>
        public List<IHypervisor> GetHyperVisors()
        {
            AlvonoException.PreconditionNotNull(this.engine, Strings.EngineNullError);
            List<IHypervisor> hypervisors = new List<IHypervisor>();

            try
            {
                XmlDocument hypervisorsDoc = new XmlDocument();
                string configurationString;
                int outError;
                string outErrorMsg;
                // The engine returns the whole hypervisor list as one XML string, together with an
                // error code and message.
                this.engine.alvono_GetHyperVisors(out configurationString, out outError, out outErrorMsg);

                // Here, as in the other alvono_ calls of this class, an outError of zero is
                // treated as failure, and the engine's code and message are carried in the thrown
                // AlvonoException.
                if (outError == 0)
                {
                    throw new AlvonoException(outError, outErrorMsg);
                }

                // LoadXml throws XmlException on malformed text, which the general catch wraps
                // with GetHyperVisorsError.
                hypervisorsDoc.LoadXml(configurationString);

                // Each HyperVisor element under Configuration becomes one managed hypervisor, in
                // document order; a document with no such elements gives an empty list.
                foreach (XmlNode hypervisorNode in hypervisorsDoc.SelectNodes("//Configuration/HyperVisor"))
                {
                    // Type is compared case-insensitively, so "hyperv" and "HYPERV" both select
                    // the Hyper-V factory method; any other value aborts the whole call.
                    string type = hypervisorNode.Attributes["Type"].Value;

                    IHypervisor hypervisor;
                    if (string.Compare(type, "HyperV", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        hypervisor = this.hypervisorFactory.CreateHyperV(this);
                    }
                    else if (string.Compare(type, "VMware", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        hypervisor = this.hypervisorFactory.CreateVMware(this);
                    }
                    else
                    {
                        throw new AlvonoException(string.Format(Strings.HyperVisorTypeNotRecognizedError, type));
                    }

                    // All six attributes are read unconditionally; a missing one makes the indexer
                    // return null, and the Value access then throws, which is wrapped as
                    // GetHyperVisorsError.
                    hypervisor.ID = hypervisorNode.Attributes["ID"].Value;
                    hypervisor.Name = hypervisorNode.Attributes["Name"].Value;
                    hypervisor.Address = hypervisorNode.Attributes["Address"].Value;
                    hypervisor.User = hypervisorNode.Attributes["User"].Value;
                    // Local is true only for the text "true" in any letter case; other text, such
                    // as "yes" or "1", gives false.
                    hypervisor.IsLocal = string.Compare(hypervisorNode.Attributes["Local"].Value, "true", StringComparison.OrdinalIgnoreCase) == 0;
                    hypervisor.Password = hypervisorNode.Attributes["Password"].Value;

                    hypervisors.Add(hypervisor);
                }
            }
            catch (COMException e)
            {
                Support.HandleComException(e);
                // COM failures return null, unlike the empty list returned when the document has
                // no HyperVisor elements.
                return null;
            }
            catch (AlvonoException)
            {
                // Rethrown as is, so the engine error and the unknown-type error above keep their
                // own message instead of being wrapped again by the general catch.
                throw;
            }
            catch (Exception e)
            {
                throw new AlvonoException(Strings.GetHyperVisorsError, e);
            }

            return hypervisors;
        }

        /// <summary>
        /// Gets a hypervisor from the native layer.
        /// </summary>
        /// <exception cref="HypervisorDoesNotExistException"></exception>
        /// <exception cref="AlvonoException"></exception>
        public IHypervisor GetHypervisor(string hypervisorId)
        {
            AlvonoException.PreconditionNotNull(this.engine, Strings.EngineNullError);

            try
            {
                // The empty structure is passed by reference, and the engine fills it in for the
                // requested id.
                BackupClientEngineControlLib.NS_HYPERVISOR nativeHypervisor = this.nativeHypervisorFactory.CreateEmptyHypervisor();
                try
                {
                    int outError;
                    String outErrorMessage;
                    this.engine.alvono_GetHyperVisor(ref nativeHypervisor, hypervisorId, out outError, out outErrorMessage);

                    // A failure code is raised here as a plain Exception. The inner COMException
                    // handler does not catch it, so it falls through to the outer general catch,
                    // which wraps it with GetHyperVisorsError.
                    if (outError == 0)
                    {
                        throw new Exception(outErrorMessage);
                    }
                }
                catch (COMException e)
                {
                    // After the COM handler returns, execution continues and the structure is
                    // mapped as it stands.
                    Support.HandleComException(e);
                }

                // The managed type is chosen from the native ALVONOType. Mapper then copies the
                // string fields using the map registered in the constructor.
                IHypervisor managedHypervisor = this.hypervisorFactory.Create(this, nativeHypervisor.ALVONOType);
                this.mapper.Map(nativeHypervisor, managedHypervisor);
                return managedHypervisor;
            }
            catch (ComNelHyperVisorNotFoundException e)
            {
                // A not-found exception from anywhere in the try block becomes
                // HypervisorDoesNotExistException carrying the requested id, the code and the
                // message. ScanDirectoryForBackups catches this type to fall back to a lookup by
                // name.
                throw new HypervisorDoesNotExistException(hypervisorId, (int)e.Code, e.Message);
            }
            catch (Exception e)
            {
                // Everything else is wrapped again, including an AlvonoException from the factory
                // or the mapper, because this method has no catch that rethrows AlvonoException.
                throw new AlvonoException(Strings.GetHyperVisorsError, e);
            }
        }

        /// <summary>
        /// Gets the machines registered to the given hyperVisor.
        /// Search for virtual machines connected to NetVault backup servers.
        /// If an id is provided our strategy is to get all machines and filter on the results.
        /// </summary>
        public List<Machine> GetRegisteredMachines(IHypervisor hyperVisor = null)
        {
            AlvonoException.PreconditionNotNull(this.engine, Strings.EngineNullError);
            List<Machine> machines = new List<Machine>();

            try
            {
                //if they didn't give us a hypervisor, query the server for all of them
                if (hyperVisor == null)
                {
                    // With no hypervisor given, the method calls itself once for each hypervisor
                    // from GetHyperVisors and joins the results; those recursive calls always take
                    // the non-null path below.
                    foreach (IHypervisor hyperVisorOfLastResort in this.GetHyperVisors())
                    {
                        machines.AddRange(this.GetRegisteredMachines(hyperVisorOfLastResort));
                    }

                    return machines;
                }

                // An empty ID is rejected before the engine is called, because the ID is the only
                // key passed to alvono_GetMachines.
                AlvonoException.PreconditionNotEmpty(hyperVisor.ID, Strings.HyperVisorIDEmptyError);

                XmlDocument machinesDocument = new XmlDocument();
                string configurationString;
                int outError;
                string outErrorMsg;
                // The engine returns the machines of one hypervisor as an XML string with Machine
                // elements under Configuration.
                this.engine.alvono_GetMachines(hyperVisor.ID, out configurationString, out outError, out outErrorMsg);

                if (outError == 0)
                {
                    throw new AlvonoException(outError, outErrorMsg);
                }

                machinesDocument.LoadXml(configurationString);

                foreach (XmlNode machineNode in machinesDocument.SelectNodes("//Configuration/Machine"))
                {
                    // The machine kind follows the runtime class of the given hypervisor, not any
                    // XML attribute. An IHypervisor other than HyperVHyperVisor or
                    // VMwareHyperVisor aborts the call at its first Machine element.
                    if (hyperVisor is HyperVHyperVisor)
                    {
                        var machine = this.virtualMachineFactory.CreateHyperVMachine(this);
                        machine.HyperVisor = hyperVisor;
                        machine.ID = machineNode.Attributes["ID"].Value;
                        // Path is left empty for registered machines; only ScanDirectoryForBackups
                        // fills it, from backup metadata.
                        machine.Path = string.Empty;
                        machine.Name = machineNode.Attributes["Name"].Value;

                        machines.Add(machine);
                    }
                    else if (hyperVisor is VMwareHyperVisor)
                    {
                        var machine = this.virtualMachineFactory.CreateVMwareMachine(this);
                        machine.HyperVisor = hyperVisor;
                        machine.ID = machineNode.Attributes["ID"].Value;
                        machine.Path = string.Empty;
                        machine.Name = machineNode.Attributes["Name"].Value;

                        machines.Add(machine);
                    }
                    else
                    {
                        throw new AlvonoException(string.Format(Strings.HyperVisorTypeNotRecognizedError, hyperVisor.GetType()));
                    }
                }
            }
            catch (COMException e)
            {
                Support.HandleComException(e);
                // COM failures return null, while a hypervisor without machines returns an empty
                // list.
                return null;
            }
            catch (AlvonoException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new AlvonoException(Strings.GetMachinesError, e);
            }

            return machines;
        }

        /// <summary>
        /// Add a new hyperVisor to the config
        /// </summary>
        /// <param name="hyperVisor">virtual server object</param>
        /// <param name="pingSuccessNecessary">define if the ping have to success or not</param>
        public void AddHypervisor(IHypervisor hyperVisor, bool pingSuccessNecessary = true)
        {
            AlvonoException.PreconditionNotNull(this.engine, Strings.EngineNullError);
            // Name and Address are required; User and Password may be null and are then sent as
            // empty strings.
            AlvonoException.PreconditionNotNull(hyperVisor, Strings.HyperVisorNullError);
            AlvonoException.PreconditionNotEmpty(hyperVisor.Name, Strings.HyperVisorNameEmptyError);
            AlvonoException.PreconditionNotEmpty(hyperVisor.Address, Strings.HyperVisorAddressEmptyError);

            try
            {
                // The native structure is filled from the managed object, but its id field is left
                // as created, because the engine returns the new ID in outId.
                BackupClientEngineControlLib.NS_HYPERVISOR nativeHypervisor = this.nativeHypervisorFactory.CreateEmptyHypervisor();

                // The native type code is derived from the managed hypervisor by
                // Support.ALVONOTypeOf.
                nativeHypervisor.ALVONOType = Support.ALVONOTypeOf(hyperVisor);
                BackupClientService.PutString(hyperVisor.Address, nativeHypervisor.address);
                BackupClientService.PutString(hyperVisor.User ?? string.Empty, nativeHypervisor.user);
                BackupClientService.PutString(hyperVisor.Password ?? string.Empty, nativeHypervisor.password);
                BackupClientService.PutString(hyperVisor.Name, nativeHypervisor.name);

                string outId;
                int outError;
                int outPingError;
                String outErrorMessage;
                // pingSuccessNecessary is passed as 1 or 0, and the engine reports separately on
                // the ping and on the add itself.
                this.engine.alvono_AddHyperVisor(ref nativeHypervisor, out outId, pingSuccessNecessary ? 1 : 0, out outPingError, out outError, out outErrorMessage);

                // The ping result is checked first, so a zero ping status raises PingException
                // even when outError would also report a failure.
                if (outPingError == 0)
                {
                    throw new PingException();
                }

                if(outError == 0)
                {
                    throw new AlvonoException(outError, outErrorMessage);
                }

                // The managed object receives the engine-assigned ID only when both checks pass.
                hyperVisor.ID = outId;
            }
            catch (COMException e)
            {
                // Nothing signals a handled COMException to the caller, and hyperVisor.ID keeps
                // its previous value.
                Support.HandleComException(e);
            }
            catch (AlvonoException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new AlvonoException(Strings.AddHyperVisorError, e);
            }
        }

        /// <summary>
        /// Update a hyperVisor in the config
        /// engine->alvono_UpdateHyperVisor(ref Hyp, Error, ErrorMsg); 
        /// </summary>
        public void UpdateHypervisor(HyperVisor hyperVisor)
        {
            AlvonoException.PreconditionNotNull(this.engine, Strings.EngineNullError);
            AlvonoException.PreconditionNotNull(hyperVisor, Strings.HyperVisorNullError);
            // Unlike AddHypervisor, this method requires the ID, because it is copied into the
            // native id field sent with the update. User and Password are passed without
            // substituting empty strings.
            AlvonoException.PreconditionNotEmpty(hyperVisor.ID, Strings.HyperVisorIDEmptyError);
            AlvonoException.PreconditionNotEmpty(hyperVisor.Name, Strings.HyperVisorNameEmptyError);
            AlvonoException.PreconditionNotEmpty(hyperVisor.Address, Strings.HyperVisorAddressEmptyError);

            try
            {
                BackupClientEngineControlLib.NS_HYPERVISOR nativeHypervisor = this.nativeHypervisorFactory.CreateEmptyHypervisor();

                // Every field is copied into a new native structure, so the update sends the full
                // current state of the managed object.
                nativeHypervisor.ALVONOType = Support.ALVONOTypeOf(hyperVisor);
                BackupClientService.PutString(hyperVisor.Address, nativeHypervisor.address);
                BackupClientService.PutString(hyperVisor.ID, nativeHypervisor.id);
                BackupClientService.PutString(hyperVisor.User, nativeHypervisor.user);
                BackupClientService.PutString(hyperVisor.Password, nativeHypervisor.password);
                BackupClientService.PutString(hyperVisor.Name, nativeHypervisor.name);

                int outError;
                String outErrorMessage;
                this.engine.alvono_UpdateHyperVisor(ref nativeHypervisor, out outError, out outErrorMessage);

                if (outError == 0)
                {
                    throw new AlvonoException(outError, outErrorMessage);
                }
            }
            catch (COMException e)
            {
                Support.HandleComException(e);
            }
            catch (AlvonoException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new AlvonoException(Strings.UpdateHyperVisorError, e);
            }
        }
        
        /// <summary>
        /// Removes a hyperVisor from the config
        /// engine->alvono_DeleteHyperVisor(ID,Error,ErrorMsg);
        /// </summary>
        public void RemoveHypervisor(string id)
        {
            AlvonoException.PreconditionNotNull(this.engine, Strings.EngineNullError);
            // Only emptiness is checked here; whether the id exists is left to the engine's error
            // code.
            AlvonoException.PreconditionNotEmpty(id, Strings.HyperVisorIDEmptyError);

            try
            {
                int outError;
                String outErrorMessage;
                this.engine.alvono_DeleteHyperVisor(id, out outError, out outErrorMessage);

                if (outError == 0)
                {
                    throw new AlvonoException(outError, outErrorMessage);
                }
            }
            catch (COMException e)
            {
                Support.HandleComException(e);
            }
            catch (AlvonoException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new AlvonoException(Strings.RemoveHyperVisorError, e);
            }
        }

        /// <summary>
        /// Removes a hyperVisor from the config
        /// </summary>
        public void RemoveHypervisor(IHypervisor hyperVisor)
        {
            AlvonoException.PreconditionNotNull(hyperVisor, Strings.HyperVisorNullError);
            // The string overload also checks the engine and rejects an empty ID.
            this.RemoveHypervisor(hyperVisor.ID);
        }

        /// <summary>
        /// Registers a machine to the given hyperVisor
        /// </summary>
        public void AddMachine(IMachine machine)
        {
            AlvonoException.PreconditionNotNull(machine, Strings.MachineNullError);
            AlvonoException.PreconditionNotNull(machine.HyperVisor, Strings.HyperVisorNullError);

            // Registration is handed to the machine's hypervisor object, which receives the
            // machine itself; this class makes no engine call for it.
            machine.HyperVisor.AddMachine(machine);
        }

        /// <summary>
        /// Removes a registered machine from the config and report
        /// </summary>
        public void RemoveMachine(Machine machine)
        {
            AlvonoException.PreconditionNotNull(machine, Strings.MachineNullError);
            AlvonoException.PreconditionNotNull(machine.HyperVisor, Strings.HyperVisorNullError);

            // Handed to the hypervisor object as in AddMachine; the parameter is the concrete
            // Machine class rather than IMachine.
            machine.HyperVisor.RemoveMachine(machine);
        }

        /// <summary>
        /// Gets the list of jobs from the config
        /// If you pass a machine id, then your results will be limited to that machine
        /// </summary>
        public List<IJob> GetJobs(string machineId = null)
        {
            AlvonoException.PreconditionNotNull(this.engine, Strings.EngineNullError);

            if (machineId == null)
            {
                // Null and empty ids are therefore sent to the engine in the same way.
                machineId = "";
            }

            List<IJob> jobs = new List<IJob>();
            try
            {
                XmlDocument jobsDoc = new XmlDocument();
                string configurationString;
                int outError;
                string outErrorMsg;
                engine.alvono_GetJobs(machineId,out configurationString, out outError, out outErrorMsg);

                if (outError == 0)
                {
                    throw new AlvonoException(outError, outErrorMsg);
                }

                jobsDoc.LoadXml(configurationString);

                // The registered machines of all hypervisors are loaded once per call, so that
                // each job can be linked to its machine object by ID.
                var machines = this.GetRegisteredMachines();

                foreach(XmlNode job in jobsDoc.SelectNodes("//Configuration/Job"))
                {
                    string machineIdRef = job.Attributes["MachineId"].Value;
                    // SingleOrDefault throws if two registered machines share an ID and returns
                    // null if none matches; the following assert turns the null case into an error
                    // naming the unknown machine ID.
                    var machine = machines.SingleOrDefault(item => item.ID == machineIdRef);
                    AlvonoException.AssertNotNull(machine, machineIdRef);

                    string jobType = job.Attributes["Type"].Value;
                    IJob managedJob; 
                    // Type is matched case-sensitively: only exactly "replication" or "sfrb" is
                    // known, and any other value aborts the whole call.
                    switch (jobType)
                    {
                        case "replication":
                            // For both job types the concrete class depends on the runtime class
                            // of the linked machine, and each job gets its own new settings
                            // object.
                            if (machine is HyperVMachine) managedJob = this.jobFactory.CreateHyperVReplication(this.settingsFactory.CreateSettings());
                            else if (machine is VMwareMachine) managedJob = this.jobFactory.CreateVMwareReplication(this.settingsFactory.CreateSettings());
                            else throw new AlvonoException(string.Format(Strings.HyperVisorTypeNotRecognizedError, machine.GetType()));

                            break;
                        // SFRB jobs also take their backup mode from the BackupType attribute
                        // through SFRB.StringToMode.
                        case "sfrb":
                            if (machine is HyperVMachine)
                            {
                                managedJob = this.jobFactory.CreateHyperVSFRB(this.settingsFactory.CreateSettings());
                            }
                            else if (machine is VMwareMachine)
                            {
                                managedJob = this.jobFactory.CreateVMwareSFRB(this.settingsFactory.CreateSettings());
                            }
                            else
                            {
                                throw new AlvonoException(string.Format(Strings.HyperVisorTypeNotRecognizedError, machine.GetType()));
                            }

                            (managedJob as SFRB).BackupMode = SFRB.StringToMode(job.Attributes["BackupType"].Value);

                            break;
                        default:
                            throw new AlvonoException(Strings.JobTypeNotRecognizedError);
                    }

                    managedJob.Machine = machine;
                    managedJob.ID = job.Attributes["JobId"].Value;
                    // StatusSummary is parsed as a 16-bit integer and cast directly to the enum.
                    // For example, "2" becomes enum value 2, while non-numeric text throws
                    // FormatException, which is wrapped as GetJobsError.
                    managedJob.StatusSummary = (Job.StatusSummaryEnum)Convert.ToInt16(job.Attributes["StatusSummary"].Value);
                    managedJob.Name = job.Attributes["Name"].Value;
                    managedJob.DestinationSummary = job.Attributes["DestinationSummary"].Value;

                    // The job reads its own run dates from the full attribute collection.
                    managedJob.SetRunDates(job.Attributes);
                        
                    // validate if that is a replication job
                    if (managedJob is Replication)
                    {
                        (managedJob as Replication).Destination = this.GetHyperVisors().SingleOrDefault(item => item.ID == job.Attributes["TargetHostId"].Value);
                            // The target is looked up by the TargetHostId attribute among all
                            // hypervisors, fetched again from the engine for each replication job;
                            // an ID with no match leaves Destination null, and this assert fails
                            // the call.
                            AlvonoException.AssertNotNull((managedJob as Replication).Destination, Strings.HyperVisorNullError);
                    }

                    jobs.Add(managedJob);
                }
            }
            catch (COMException e)
            {
                Support.HandleComException(e);
                // COM failures return null rather than a partial list.
                return null;
            }
            catch (AlvonoException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new AlvonoException(Strings.GetJobsError, e);
            }

            return jobs;
        }

        /// <summary>
        /// Add a new backup job into an hyperVisor.
        /// Methods used:
        /// engine->alvono_AddJob(&Hyp, &Job, &VM, &Settings, &JobId, Error, ErrorMsg);
        /// engine->alvono_AddJbVolume(NS_TOSSFRB_SETTINGS, ErrorMsg);
        /// engine->alvono_UpdateJob(&Job, ErrorMsg);
        /// </summary>
        public void AddJob(IJob job, BackupClientEngineControlLib.ISettings settings)
        {
            AlvonoException.PreconditionNotNull(job, Strings.JobNullError);
            AlvonoException.PreconditionNotNull(job.Machine, Strings.MachineNullError);

            // Adding is handed to the job's machine along with the settings object; this class
            // makes no engine call here.
            job.Machine.AddJob(job, settings);
        }

        /// <summary>
        /// Updates a new backup job into an hyperVisor.
        /// </summary>
        public void UpdateJob(Job job, BackupClientEngineControlLib.ISettings settings)
        {
            AlvonoException.PreconditionNotNull(job, Strings.JobNullError);
            AlvonoException.PreconditionNotNull(job.Machine, Strings.MachineNullError);

            // Handed to the machine as in AddJob; the parameter is the concrete Job class.
            job.Machine.UpdateJob(job, settings);
        }

        /// <summary>
        /// Removes a job from the hyperVisor.
        /// Methods used:
        /// engine->alvono_DeleteJob(cmc_SFRB.job->JobId, Error, ErrorMsg);
        /// </summary>
        public void RemoveJob(IJob job)
        {
            AlvonoException.PreconditionNotNull(job, Strings.JobNullError);
            AlvonoException.PreconditionNotNull(job.Machine, Strings.MachineNullError);

            // Handed to the job's machine; no engine call is made here.
            job.Machine.RemoveJob(job);
        }

        /// <summary>
        /// This function used to stop the job.
        /// Methods used:
        /// engine->Job_Stop(DWORD StopCode, Error, ErrorMsg);
        /// </summary>
        public void StopJob(BackupClientEngineControlLib.JobStopCode stopMode = BackupClientEngineControlLib.JobStopCode.NS_STOP_IMMEDIATELY)
        {
            try
            {
                // The stop mode is NS_STOP_IMMEDIATELY unless the caller passes another code.
                this.engine.Job_Stop(stopMode);
            }
            catch (COMException e)
            {
                Support.HandleComException(e);
            }
            catch (Exception e)
            {
                throw new AlvonoException(Strings.JobCancelError, e);
            }
        }

        /// <summary>
        /// Gets the current job statuses from the config.
        /// Methods used:
        /// engine->alvono_RefreshJobStatus(NULL, ConfigXML.c_str(), Error, ErrorMsg);
        /// </summary>
        public Dictionary<string, Job.StatusSummaryEnum> GetJobStatuses()
        {
            // The dictionary is created before the precondition, so a handled COMException still
            // returns an empty dictionary rather than null.
            Dictionary<string, Job.StatusSummaryEnum> statuses = new Dictionary<string, Job.StatusSummaryEnum>();

            AlvonoException.PreconditionNotNull(this.engine, Strings.EngineNullError);

            try
            {
                XmlDocument jobsDoc = new XmlDocument();
                string configurationString;
                int outError;
                string outErrorMsg;
                // An empty string is passed as the first argument, and the statuses come back as
                // Job elements under Configuration.
                this.engine.alvono_RefreshJobStatus(string.Empty, out configurationString, out outError, out outErrorMsg);

                if (outError == 0)
                {
                    throw new AlvonoException(outError, outErrorMsg);
                }

                jobsDoc.LoadXml(configurationString);

                foreach (XmlNode job in jobsDoc.SelectNodes("//Configuration/Job"))
                {
                    // Dictionary.Add throws ArgumentException on a repeated JobId, which the
                    // general catch wraps as GetStatusSummaryError; StatusSummary is parsed the
                    // same way as in GetJobs.
                    statuses.Add(job.Attributes["JobId"].Value, (Job.StatusSummaryEnum)Convert.ToInt16(job.Attributes["StatusSummary"].Value));
                }
            }
            catch (COMException e)
            {
                Support.HandleComException(e);
            }
            catch (AlvonoException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new AlvonoException(Strings.GetStatusSummaryError, e);
            }

            return statuses;
        }

        /// <summary>
        /// Gets the currently running job's progress
        /// </summary>
        /// <param name="percentInterval">the progress report interval</param>
        /// <returns>the progress of the current running job</returns>
        public Progress GetProgress(int percentInterval = 10)
        {
            // Progress stays null when a COMException is handled, so callers then receive null.
            Progress progress = null;

            AlvonoException.PreconditionNotNull(this.engine, Strings.EngineNullError);

            try
            {
                int outStartTime;
                int outTotalKB;
                int outCurrentKB;
                int outPercentComplete;
                int outPercentage;
                // percentInterval is passed through as the last argument; the other five values
                // come back as out parameters.
                this.engine.alvono_GetProgress(out outStartTime, out outTotalKB, out outCurrentKB, out outPercentComplete, out outPercentage, percentInterval);

                // A start time of 0 maps to default(DateTime); a non-zero value is converted with
                // BackupClientService.LongToDateTime. PercentComplete is narrowed to a byte, and
                // AsPercent is true for any non-zero flag.
                progress = new Progress
                {
                    Configuration = this,
                    StartTime = outStartTime != 0 ? BackupClientService.LongToDateTime(outStartTime) : default(DateTime),
                    TotalKiloBytes = outTotalKB,
                    CurrentKiloBytes = outCurrentKB,
                    PercentComplete = (Byte)outPercentComplete,
                    AsPercent = outPercentage != 0
                };
            }
            catch (COMException e)
            {
                Support.HandleComException(e);
            }
            catch (Exception e)
            {
                // Unexpected failures reuse the GetStatusSummaryError message.
                throw new AlvonoException(Strings.GetStatusSummaryError, e);
            }

            return progress;
        }

        /// <summary>
        /// Gets the info about running job
        /// </summary>
        /// <param name="id">the Job Id</param>
        /// <param name="scriptPath">the script path for the Job. It's used as unique identifier of the job with <see cref="HistoryItem.Id"/>.</param>
        public void GetRunningJob(out string id, out string scriptPath)
        {
            // Both outputs are set to null first, so they are defined on every normal return,
            // including the handled COM error and the no-job case.
            id = null;
            scriptPath = null;

            AlvonoException.PreconditionNotNull(this.engine, Strings.EngineNullError);

            try
            {
                BackupClientEngineControlLib.NS_JOBINFO jobInfo;
                // The script path buffer is allocated as 4096 ushort elements for the engine to
                // fill. The numeric fields start at 0, so an untouched jobId reads as no running
                // job.
                jobInfo.scriptPath = new ushort[4096];
                jobInfo.jobId = 0;
                jobInfo.schId = 0;
                jobInfo.removeOnComplete = 0;
                this.engine.Job_GetInfo(ref jobInfo);

                // A jobId of 0 means no running job, and both outputs stay null.
                if (jobInfo.jobId != 0)
                {
                    // The id is formatted as lowercase hexadecimal without padding; for example,
                    // 255 becomes "ff" and 4096 becomes "1000".
                    id = jobInfo.jobId.ToString("x");
                    // The native buffer is converted to a managed string through
                    // BackupClientService.GetString.
                    scriptPath = BackupClientService.GetString(jobInfo.scriptPath);
                }
            }
            catch (COMException e)
            {
                Support.HandleComException(e);
            }
            catch (Exception e)
            {
                throw new AlvonoException(Strings.GetRunningJobError, e);
            }
        }

        /// <summary>
        /// Gets application information
        /// </summary>
        public ApplicationInformation GetApplicationInformation()
        {
            // The result stays null on a handled COMException, and callers receive null.
            ApplicationInformation result = null;

            AlvonoException.PreconditionNotNull(this.engine, Strings.EngineNullError);

            try
            {
                string outExe;
                string outBdb;
                int outStatus;
                int outSFRBStatus;
                int outOsStatus;
                // The engine returns two paths and three status integers; each status becomes a
                // flag that is true for any non-zero value.
                this.engine.alvono_GetAppInfo(out outExe, out outBdb, out outStatus, out outSFRBStatus ,out outOsStatus);

                result = new ApplicationInformation
                {
                    EnableReplication = outStatus != 0,
                    EnableSFRB = outSFRBStatus != 0,
                    OsSupportsVirtual = outOsStatus != 0,
                    LogDataPath = outBdb,
                    LogExecutablePath = outExe
                };
            }
            catch (COMException e)
            {
                Support.HandleComException(e);
            }
            catch (Exception e)
            {
                // Unexpected failures reuse the GetRunningJobError message.
                throw new AlvonoException(Strings.GetRunningJobError, e);
            }

            return result;
        }

        /// <summary>
        /// Scans the given directory for backup files (XML docs with type backup)
        /// If no machines are found in the folder(s), the return value will contain an empty dictionary.
        /// If no backups are found in any of the machine folders, the per-machine lists will be empty.
        /// </summary>
        /// <param name="sourceFolder">Source folder to import</param>
        public Dictionary<Machine, List<HistoryItem>> ScanDirectoryForBackups(string sourceFolder)
        {
            // if no backup found, return a empty Dictionary
            // Dictionary format <VirtualMachine, List<HistoryItem>>

            AlvonoException.PreconditionNotNull(this.engine, Strings.EngineNullError);

            // Both checks run before any engine call, so bad input fails with standard .NET
            // exceptions and is never wrapped as AlvonoException.
            if (string.IsNullOrEmpty(sourceFolder))
            {
                throw new ArgumentNullException("sourceFolder");
            }
            if (!Directory.Exists(sourceFolder))
            {
                throw new DirectoryNotFoundException(Strings.SourceFolderDoesNotExist);
            }


            // Machines are the keys, each with its own list of history items; this empty
            // dictionary is returned when the engine finds nothing.
            Dictionary<Machine, List<HistoryItem>> sourceMachines = new Dictionary<Machine, List<HistoryItem>>();

            try
            {
                XmlDocument doc = new XmlDocument();

                object outbackups;
                // The engine returns a collection of XML strings, each handled below as either a
                // Machine document or a Job document.
                this.engine.alvono_GetImportableBackups(sourceFolder, out outbackups);

                // If there are no backups found, outbackups would be null
                if (outbackups == null) { return sourceMachines; }

                // Each element is turned into its string form with ToString, keeping the engine's
                // order.
                string[] results = (from object x in (outbackups as System.Collections.IEnumerable) select x.ToString()).ToArray();

                // Holds the most recent Machine seen; the Job documents that follow are attached
                // to it, so the order of the results pairs each backup with the machine before it.
                Machine virtualMachine = null;

                foreach (string result in results)
                {
                    // The same XmlDocument is reloaded for each result, replacing its previous
                    // content.
                    doc.LoadXml(result);

                    var machineResult = doc.SelectSingleNode("//Machine");
                    if (machineResult != null)
                    {
                        var attr = machineResult.Attributes;

                        string path = attr["Path"].Value;
                        IHypervisor hv = null;
                        List<IHypervisor> visors = null;

                        // try to get hypervisor for backup
                        try
                        {
                            // The backup's VisorId is looked up first; the as cast gives null for
                            // a returned object that is not a HyperVisor.
                            hv = this.GetHypervisor(attr["VisorId"].Value) as HyperVisor;
                        }
                        catch (HypervisorDoesNotExistException)
                        {
                            // The full hypervisor list is fetched only on this path, so visors is
                            // filled only when the VisorId lookup reported the hypervisor as
                            // missing.
                            visors = GetHyperVisors();
                            if (!string.IsNullOrEmpty(path) && path.Contains(@"\"))
                            {
                                // The fallback matches the hypervisor Name against the part of the
                                // backup Path before the first backslash. For example,
                                // "HOST01\vm1" gives "HOST01". A path with no backslash leaves the
                                // hypervisor unresolved.
                                hv = visors.SingleOrDefault(item => item.Name == path.Substring(0, path.IndexOf(@"\", StringComparison.Ordinal)));
                            }
                        }

                        // VisorType must be exactly "VMware"; any other value, including a
                        // different letter case, builds a Hyper-V machine.
                        if (attr["VisorType"].Value == "VMware")
                        {
                            virtualMachine = this.virtualMachineFactory.CreateVMwareMachine(this);

                            // A VMware backup with no resolved hypervisor gets a new VMware
                            // hypervisor named Temp Hypervisor. It is not added to the engine
                            // here, and it gives the machine a hypervisor object.
                            if (hv == null)
                            {
                                var placeholder = this.hypervisorFactory.CreateVMware(this);
                                placeholder.Name = "Temp Hypervisor";
                                hv = placeholder;
                            }
                        }
                        else
                        {
                            virtualMachine = this.virtualMachineFactory.CreateHyperVMachine(this);

                            if (hv == null)
                            {
                                // A Hyper-V backup with no resolved hypervisor falls back to the
                                // one hypervisor marked local; more than one local hypervisor
                                // makes SingleOrDefault throw, which is wrapped as
                                // ScanDirectoryForBackupsError.
                                hv = visors.SingleOrDefault(item => item.IsLocal);
                                if (hv == null)
                                {
                                    // Without a local hypervisor, a temporary Hyper-V hypervisor
                                    // is created, as in the VMware branch.
                                    var placeholder = this.hypervisorFactory.CreateHyperV(this);
                                    placeholder.Name = "Temp Hypervisor";
                                    hv = placeholder;
                                }
                            }
                        }

                        // ID, Name and Path come from the backup's Machine attributes, and each
                        // machine starts with an empty list that later Job results fill.
                        virtualMachine.ID = attr["Id"].Value;
                        virtualMachine.Name = attr["Name"].Value;
                        virtualMachine.Path = path;
                        virtualMachine.HyperVisor = hv;

                        sourceMachines.Add(virtualMachine, new List<HistoryItem>());
                    }
                    else
                    {
                        // A result without a Machine element is checked for a Job element; results
                        // with neither are skipped.
                        machineResult = doc.SelectSingleNode("//Job");
                        if (machineResult != null)
                        {
                            var attr = machineResult.Attributes;

                            // BackupTime is optional: a missing, non-numeric or non-positive value
                            // leaves StartTime at default(DateTime). For example, "0" and "abc"
                            // both give the default, while a positive number is converted by
                            // BackupClientService.LongToDateTime.
                            long backupTime;
                            // Each Job result becomes a restorable SFRB history item bound to the
                            // engine and identified by its BackupId.
                            var item = new HistoryItem(this.engine)
                            {
                                Type = Job.JobTypeEnum.BackupSFRB,
                                StartTime = attr["BackupTime"] != null && long.TryParse(attr["BackupTime"].Value, out backupTime) && backupTime > 0 ? BackupClientService.LongToDateTime(backupTime) : default(DateTime),
                                DataId = attr["BackupId"].Value,
                                IsRestorable = true
                            };

                            // The item is appended to the list of the last Machine seen; a Job
                            // before any Machine makes the null key throw, which is wrapped as
                            // ScanDirectoryForBackupsError.
                            sourceMachines[virtualMachine].Add(item);
                        }
                    }
                }
            }
            catch (COMException e)
            {
                // After a handled COMException, the machines collected so far are returned.
                Support.HandleComException(e);
            }
            catch (AlvonoException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new AlvonoException(Strings.ScanDirectoryForBackupsError, e);
            }

            return sourceMachines;
        }
        
        /// <summary>
        /// Get the network device credentials for a specified system device path.
        /// </summary>
        /// <param name="path">path of device to get credentials for. Default null</param>
        /// <param name="credentials">The credentials that were found based on the path specified</param>
        public void GetNetworkDeviceCredentials(string path, ref CredentialsAsSpecifiedUser credentials)
        {
            // Only paths starting with two backslashes are looked up; anything else, including
            // null or empty, resets credentials to a new empty object.
            if (string.IsNullOrEmpty(path) || !path.StartsWith(@"\\"))
            {
                credentials = new CredentialsAsSpecifiedUser();
                return;
            }

            // Get the devices attached to the client
            BackupClientEngineControlLib.NS_DEVICES outDevices;
            this.engine.Ctl_GetDevices(-1, out outDevices);

            // Check if a network device is used as a device
            for (int inDevice = 0; inDevice < outDevices.numDevices; inDevice++)
            {
                BackupClientEngineControlLib.NS_DEVICE outDevice = outDevices.device[inDevice];
                // Only devices of type NS_NETWORK_DISK are examined; other device types are
                // skipped.
                if (outDevice.devtype != BackupClientEngineControlLib.NsMediaType.NS_NETWORK_DISK)
                {
                    continue;
                }

                // Get device data for network device from the device pointer in the device structure
                BackupClientEngineControlLib.NS_DEVICE_DATA outDeviceData;
                // The device's data handle and id are passed to the engine to read that device's
                // raw data block.
                this.engine.Sds_GetDeviceData(outDevice.hSDD, ref outDevice.deviceId, out outDeviceData);

                // Marshal the network device data into an ASCII string to be contained in the array
                GCHandle pinnedArray = GCHandle.Alloc(outDeviceData.data, GCHandleType.Pinned);
                // The pinned handle gives a fixed address for the raw device data buffer so it can
                // be read as a NetworkDeviceData structure; the handle is released at the end of
                // each pass of the loop, also when the pass throws.
                try
                {
                    // The raw bytes are read as a NetworkDeviceData structure exposing Path,
                    // Domain, Username and Password.
                    NetworkDeviceData netData = (NetworkDeviceData)Marshal.PtrToStructure(pinnedArray.AddrOfPinnedObject(), typeof(NetworkDeviceData));

                    // Build our device path and compare
                    string[] devicePathSplit = netData.Path.Split(new[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
                    // The device path is rebuilt from at most the first two segments of its stored
                    // path; for example, \\server\share\sub splits into server, share and sub and
                    // becomes \\server\share.
                    string devicePath = System.IO.Path.Combine(@"\\", devicePathSplit[0]);
                    if (devicePathSplit.Length > 1)
                    {
                        devicePath = System.IO.Path.Combine(devicePath, devicePathSplit[1]);
                    }

                    // Check if the specified path is our device path or lies below it - if so save our credentials
                    if (path.StartsWith(devicePath, StringComparison.OrdinalIgnoreCase) && (path.Length == devicePath.Length || path[devicePath.Length] == '\\'))
                    {
                        // A match needs the requested path to equal the device path or continue it
                        // with a backslash, ignoring case: \\server\share\dir matches
                        // \\server\share, while \\server\shareX does not. When several devices
                        // match, the last one in device order sets the credentials; with no match,
                        // the caller's credentials are left unchanged.
                        credentials = new CredentialsAsSpecifiedUser
                                            {
                                                Domain = netData.Domain,
                                                User = netData.Username,
                                                Password = netData.Password
                                            };
                    }
                }
                finally
                {
                    // Release the handle on the object we pinned
                    pinnedArray.Free();
                }
            }
        }

        /// <summary>
        /// This function gets the OEM email notification settings.
        /// </summary>
        public OemEmailNotificationSettings GetOemEmailNotificationSettings()
        {
            // Retrieve our OEM mail settings
            BackupClientEngineControlLib.NS_OEM_INFO outOemMailSettings;
            // The OEM information structure holds the mail settings plus the report logo and
            // company address fields read below.
            this.engine.Ctl_GetOEMInfo(out outOemMailSettings);

            // Native character buffers are converted with BackupClientService.GetString, and the
            // password is turned into a SecureString. SSL and authentication are true only when
            // the native value is exactly 1.
            return new OemEmailNotificationSettings
            {
                SmtpServerAddress = BackupClientService.GetString(outOemMailSettings.oemMailSettings.strServer),
                SmtpServerPort = outOemMailSettings.oemMailSettings.iPort,
                SmtpServerUseSsl = outOemMailSettings.oemMailSettings.iUseSsl == 1,
                SmtpServerRequiresAuthentication = outOemMailSettings.oemMailSettings.iAuthState == 1,
                SmtpServerUsername = BackupClientService.GetString(outOemMailSettings.oemMailSettings.strUserName),
                SmtpServerPassword = BackupClientService.GetString(outOemMailSettings.oemMailSettings.strPasswd).ToSecureString(),
                Retries = outOemMailSettings.oemMailSettings.iRetry,
                TimeoutIntervalSeconds = outOemMailSettings.oemMailSettings.iTimeInt,
                SenderName = BackupClientService.GetString(outOemMailSettings.oemMailSettings.strSender),
                SenderEmailAddress = BackupClientService.GetString(outOemMailSettings.oemMailSettings.strSenderAddr),
                Subject = BackupClientService.GetString(outOemMailSettings.oemMailSettings.strSubject),
                SendTo = BackupClientService.GetString(outOemMailSettings.oemMailSettings.strRecipAddr),
                SendCc = BackupClientService.GetString(outOemMailSettings.oemMailSettings.strRecipCC),
                Body = BackupClientService.GetString(outOemMailSettings.oemMailSettings.strBody),
                BodyHeaderLogoUrl = BackupClientService.GetString(outOemMailSettings.reportEmailHeaderLogoUrl),
                BodyFooterLogoUrl = BackupClientService.GetString(outOemMailSettings.reportEmailFooterLogoUrl),
                BodyFooterCompanyAddress = BackupClientService.GetString(outOemMailSettings.reportEmailFooterCompanyAddress)
            };
        }

        /// <summary>
        /// This function gets the default email notification settings.
        /// </summary>
        public EmailNotificationSettings GetDefaultEmailNotificationSettings()
        {
            // A new settings object is created on each call, and the values are read from it.
            BackupClientEngineControlLib.ISettings settings = this.settingsFactory.CreateSettings();

            // Each integer flag counts as true only when it equals 1; the password is converted to
            // a SecureString, and the notification condition is copied as is.
            return new EmailNotificationSettings
            {
                SendEmailNotifications = settings.Settings_EmailLog == 1,
                UseAutomaticEmailNotificationService = settings.Settings_UseDefaultSmtp == 1,
                SmtpServerAddress = settings.Settings_SMTP_host,
                SmtpServerPort = settings.Settings_iPort,
                SmtpServerUseSsl = settings.Settings_iUseSSL == 1,
                SmtpServerRequiresAuthentication = settings.Settings_iAuth == 1,
                SendEmailNotificationCondition = settings.Settings_LogNotifyOpt,
                SmtpServerUsername = settings.Settings_username,
                SmtpServerPassword = settings.Settings_passwd.ToSecureString(),
                Retries = settings.Settings_iRetry,
                TimeoutIntervalSeconds = settings.Settings_iTimeInt,
                SenderName = settings.Settings_send_name,
                SenderEmailAddress = settings.Settings_send_from,
                Subject = settings.Settings_send_subject,
                SendTo = settings.Settings_send_to,
                SendCc = settings.Settings_send_cc,
                AttachLog = settings.Settings_EmailLogAttachment == 1
            };
        }

        /// <summary>
        /// This function tests the email settings for email notifications.
        /// </summary>
        public bool TestEmail(string senderName, string senderEmailAddress, string sendTo, string sendCc, string smtpServerAddress,
            bool smtpServerRequiresAuthentication, int smtpPort, string smtpUsername, string smtpPassword, int retries, int timeout, bool useSsl)
        {
            bool result;
            try
            {
                int outEmailResult = 0;
                // Boolean options are sent as 1 or 0, and the engine writes the outcome into
                // outEmailResult, which starts at 0.
                this.engine.cmc_TestEmail(senderName, senderEmailAddress, sendTo, sendCc, smtpServerAddress,
                    smtpServerRequiresAuthentication ? 1 : 0, smtpPort, smtpUsername, smtpPassword, retries, timeout, useSsl ? 1 : 0, ref outEmailResult);

                // Only 1 counts as a successful test email.
                result = outEmailResult == 1;
            }
            catch (COMException e)
            {

                Support.HandleComException(e);
                // A handled COMException reports the test as failed.
                return false;
            }
            catch (Exception e)
            {
                throw new AlvonoException(Strings.AnErrorOccurredWhileTestingTheEmailSettings, e);
            }

            return result;
        }

        #endregion
    }
}
