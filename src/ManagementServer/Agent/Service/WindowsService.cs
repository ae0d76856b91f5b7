/*
 * Hosts the backup client agent as a Windows service. OnStart returns quickly and leaves setup to
 * a background thread, which builds the component graph, hands the key parts to
 * AgentServiceClientSingleton, creates its connection and subscribes to network changes. Stop,
 * shutdown and suspend disconnect the singleton and resume recreates it. A network change
 * reinitializes the singleton when it reports the agent service unavailable. Most handlers log
 * exceptions and swallow them so the service keeps running.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.ServiceProcess;
using System.Net.NetworkInformation;
using ALVONO;
using BackupClientEngineControlLib;
using ManagementServer.Agent.Service.AgentService;
using ManagementServer.Agent.Service.Client;
using Monitor = ManagementServer.Agent.Service.Client.Monitor;

namespace ManagementServer.Agent.Service
{
    public class WindowsService : ServiceBase
    {
        /// <summary>
        /// Created in the constructor, so it exists before any other member runs, unlike the rest
        /// of the dependencies.
        /// </summary>
        private readonly ILogger logger;
        /// <summary>
        /// Set only on the worker thread in DoWork; each stays null if setup fails before reaching
        /// it.
        /// </summary>
        private IDeviceManager deviceManager;
        private ICallbackSupport callbackSupport;
        private IMonitor monitor;
        private IBackupClientService backupClientService;
        private IAgentServiceCallback agentServiceCallback;
        private IRawCalls rawCalls;
        private Thread serviceThread;
        private IContainer components;

        #region Constructors
        public WindowsService()
        {
            InitializeComponent();
            this.logger = new Log4NetLogger();
            // Configures log4net from the application configuration file before OnStart logs its
            // first message.
            log4net.Config.XmlConfigurator.Configure();
        }
        #endregion

        #region Protected Methods
        protected override void OnStart(string[] args)
        {
            this.logger.Information(string.Format("Starting {0}...", ServiceName));
            try
            {
                // Gives the service controller 30 seconds more before it treats the start as hung.
                // Mono's ServiceBase does not implement it; there the start goes on without it.
                try { RequestAdditionalTime(30000); } catch (NotImplementedException) { }

                // The setup runs on its own thread so OnStart returns to the service controller
                // promptly; as a background thread it does not keep the process alive on its own.
                this.serviceThread = new Thread(DoWork);
                this.serviceThread.IsBackground = true;
                this.serviceThread.Start();
            }
            catch (Exception ex)
            {
                this.logger.Error(ex);
                throw;
            }
        }

        protected void DoWork()
        {
            try
            {
                this.logger.Information("Starting Service...");

                // Set on the class itself before the first instance is created.
                BackupClientService.Logger = this.logger;
                this.backupClientService = new BackupClientService();
                
                IXspDevice xspDevice = new XspDevice(this.logger);
                
                this.deviceManager = new DeviceManager(this.logger, xspDevice);

                IPolicyManager policyManager = new PolicyManager(this.logger);
                
                this.monitor = new Monitor(this.logger, policyManager);
                
                IDirectoryInfoFactory directoryInfoFactory = new DirectoryInfoFactory();
                
                IPathFinder pathFinder = new PathFinder(this.logger, directoryInfoFactory);

                this.rawCalls = new RawCalls(this.logger, this.backupClientService);

                // One control object is shared by the virtual machine, job and hypervisor
                // factories and the configuration, and one policyManager by the monitor, callback
                // support and callback, so they all work on the same instances.
                IControl control = new BControlClass();
                
                ISettingsFactory settingsFactory = new SettingsFactory();
                
                INsMachineFactory nsMachineFactory = new NsMachineFactory();
                
                IVirtualMachineFactory virtualMachineFactory = new VirtualMachineFactory(control, nsMachineFactory);
                
                IJobFactory jobFactory = new JobFactory(control);
                
                INsHypervisorFactory nsHypervisorFactory = new NsHypervisorFactory();
                
                IHypervisorFactory hypervisorFactory = new HypervisorFactory(control, virtualMachineFactory, nsHypervisorFactory, nsMachineFactory);
                
                IConfiguration configuration = new Configuration(hypervisorFactory, virtualMachineFactory, jobFactory, settingsFactory, control, nsHypervisorFactory);

                this.callbackSupport = new CallbackSupport(this.logger, this.deviceManager, policyManager, this.backupClientService, configuration, this.rawCalls);
                
                this.agentServiceCallback = new AgentServiceCallback(this.logger, this.callbackSupport, this.deviceManager, policyManager, this.monitor, xspDevice, pathFinder, configuration, hypervisorFactory, virtualMachineFactory, jobFactory, settingsFactory);


                // All of the singleton's inputs are static properties assigned before
                // Instance.Create; the later Disconnect, Create and ReInitialize calls from the
                // other handlers reuse this same singleton.
                AgentServiceClientSingleton.Logger = this.logger;
                AgentServiceClientSingleton.DeviceManager = this.deviceManager;
                AgentServiceClientSingleton.CallbackSupport = this.callbackSupport;
                AgentServiceClientSingleton.Monitor = this.monitor;
                AgentServiceClientSingleton.BackupClientService = this.backupClientService;
                AgentServiceClientSingleton.AgentServiceCallback = this.agentServiceCallback;
                AgentServiceClientSingleton.RawCalls = this.rawCalls;
                AgentServiceClientSingleton.Instance.Create();

                var networkInterfaceOperationalStatusInformation = new NetworkInterfaceOperationalStatusInformation(this.logger);
                // These subscriptions come last, so a network event cannot reach the singleton
                // before Create has been called.
                networkInterfaceOperationalStatusInformation.NetworkInterfaceOperational += this.NetworkInterfaceOperational;
                NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(OnNetworkAvailabilityChanged);
            }
            catch (Exception ex)
            {
                // A failure anywhere in setup is only logged. The service keeps running without
                // the parts not yet built, and the message below is still written.
                this.logger.Error(ex);
            }

            this.logger.Information("Service started.");
        }

        protected override void OnStop()
        {
            try
            {
                this.logger.Information(string.Format("Stopping {0}.", ServiceName));
                // Disconnect runs before base.OnStop; an exception is logged and not rethrown, so
                // the stop still completes as far as the controller is concerned.
                AgentServiceClientSingleton.Instance.Disconnect();
                base.OnStop();
            }
            catch (Exception ex)
            {
                this.logger.Error(ex);
            }
        }

        protected override void OnShutdown()
        {
            // Unlike OnStop, nothing here catches exceptions.
            this.logger.Information("Detecting System Shutdown.");
            AgentServiceClientSingleton.Instance.Disconnect();
            base.OnShutdown();
        }

        // Also see: http://msdn.microsoft.com/en-us/library/windows/desktop/aa373231.aspx
        protected override bool OnPowerEvent(PowerBroadcastStatus powerStatus)
        {
            try
            {
                // Also see: http://msdn.microsoft.com/en-us/library/windows/desktop/aa372721.aspx
                this.logger.Information("Detecting Power Event.  Power Status: " + powerStatus.ToString());

                // A suspend query or suspend closes the connection before the machine sleeps; a
                // failed suspend query or any resume reopens it with Create. Other statuses are
                // only logged.
                switch (powerStatus)
                {
                    case PowerBroadcastStatus.QuerySuspend:
                    case PowerBroadcastStatus.Suspend:
                        AgentServiceClientSingleton.Instance.Disconnect();
                        break;
                    case PowerBroadcastStatus.QuerySuspendFailed:
                    case PowerBroadcastStatus.ResumeCritical:
                    case PowerBroadcastStatus.ResumeSuspend:
                    case PowerBroadcastStatus.ResumeAutomatic:
                        AgentServiceClientSingleton.Instance.Create();
                        break;
                }

                return base.OnPowerEvent(powerStatus);
            }
            catch (Exception ex)
            {
                this.logger.Error(ex);
                // Returning true after an error still grants a suspend query, so a failure here
                // does not block the machine from sleeping.
                return true;
            }
        }

        private void NetworkInterfaceOperational(object sender, EventArgs e)
        {
            try
            {
                // Reinitializes only when the singleton reports the agent service unreachable, so
                // a working connection is left as it is.
                if(!AgentServiceClientSingleton.Instance.GetServiceAvailability())
                {
                    this.logger.Information("Agent Service is not available after network interface changes, reinitialize.");
                    AgentServiceClientSingleton.Instance.ReInitialize();
                }
                else
                {
                    this.logger.Information("Agent Service is available after network interface changes.");
                }
            }
            catch (Exception ex)
            {
                this.logger.Error(ex);
            }
        }

        private void OnNetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            try
            {
                this.logger.Information(string.Format("Detecting network availability changed.  Network is {0}.", e.IsAvailable ? "available" : "unavailable"));

                // A network that became unavailable is only logged; any recovery waits for a later
                // availability event.
                if (e.IsAvailable)
                {
                    var serviceAvailability = AgentServiceClientSingleton.Instance.GetServiceAvailability();
                    this.logger.Information(string.Format("Agent Service is {0} after network availability changed.", serviceAvailability ? "available" : "unavailable"));
                    if (!serviceAvailability)
                    {
                        AgentServiceClientSingleton.Instance.ReInitialize();
                    }
                }
            }
            catch (Exception ex)
            {
                this.logger.Error(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Private Methods
        private void InitializeComponent()
        {
            this.CanHandlePowerEvent = true;
            this.CanShutdown = true;
            // 
            // WindowsService
            // 
            this.ServiceName = "Backup Client Agent Service";

        }
        #endregion
    }
}
