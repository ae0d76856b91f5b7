namespace ManagementServer.Agent.Service.Client
{
    using System;
    using System.Configuration;
    using System.Collections.Generic;
    using System.IO;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Configuration;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Timers;

    using ALVONO;

    using ManagementServer.Agent.Service.AgentService;
    using LogFileType = ManagementServer.Common.LogFileType;
    using Configuration = System.Configuration.Configuration;

    /// <summary>
    /// The agent service client singleton.
    /// </summary>
    public class AgentServiceClientSingleton
    {
        /// <summary>
        /// The instance.
        /// </summary>
        private static volatile AgentServiceClientSingleton instance;

        /// <summary>
        /// The logger.
        /// </summary>
        private readonly ILogger logger;

        /// <summary>
        /// The device manager.
        /// </summary>
        private readonly IDeviceManager deviceManager;

        /// <summary>
        /// The callback support.
        /// </summary>
        private readonly ICallbackSupport callbackSupport;

        /// <summary>
        /// The monitor.
        /// </summary>
        private readonly IMonitor monitor;

        /// <summary>
        /// The backup service.
        /// </summary>
        private readonly IBackupClientService backupClientService;

        /// <summary>
        /// The agent service callback.
        /// </summary>
        private readonly IAgentServiceCallback agentServiceCallback;

        /// <summary>
        /// The raw calls.
        /// </summary>
        private readonly IRawCalls rawCalls;

        /// <summary>
        /// The lock object.
        /// </summary>
        private static readonly object ThisLock = new object();

        /// <summary>
        /// The agent service client.
        /// </summary>
        private AgentServiceClient agentServiceClient;

        /// <summary>
        /// The instance context.
        /// </summary>
        private InstanceContext instanceContext;

        /// <summary>
        /// The timer.
        /// </summary>
        private System.Timers.Timer timer;

        /// <summary>
        /// The timer pass.
        /// </summary>
        private int timerPass;

        /// <summary>
        /// The ping pass.
        /// </summary>
        private int pingPass;

        /// <summary>
        /// The ping rate.
        /// </summary>
        private int pingRate;

        /// <summary>
        /// The latest detected.
        /// </summary>
        private int latestDetected;

        /// <summary>
        /// The active job id.
        /// </summary>
        private int activeJobId;

        /// <summary>
        /// The current job history id.
        /// </summary>
        private long currentJobHistoryId;

        /// <summary>
        /// The is backup client service available.
        /// </summary>
        private bool isBackupClientServiceAvailable;

        /// <summary>
        /// Initializes a new instance of the <see cref="AgentServiceClientSingleton"/> class.
        /// </summary>
        /// <param name="logger">
        /// The logger.
        /// </param>
        /// <param name="deviceManager">
        /// The device manager.
        /// </param>
        /// <param name="callbackSupport">
        /// The callback support.
        /// </param>
        /// <param name="monitor">
        /// The monitor.
        /// </param>
        /// <param name="backupClientService">
        /// The backup service.
        /// </param>
        /// <param name="agentServiceCallback">
        /// The agent service callback.
        /// </param>
        /// <param name="rawCalls">
        /// The raw calls.
        /// </param>    
        private AgentServiceClientSingleton(
            ILogger logger, IDeviceManager deviceManager,
            ICallbackSupport callbackSupport, IMonitor monitor,
            IBackupClientService backupClientService, IAgentServiceCallback agentServiceCallback,
            IRawCalls rawCalls)
        {
            this.monitor = monitor;
            this.logger = logger;
            // Guid.Empty stands for "not subscribed yet". GetAgentId replaces it with the value
            // returned by Subscribe.
            this.AgentGuid = Guid.Empty;
            this.deviceManager = deviceManager;
            this.callbackSupport = callbackSupport;
            this.backupClientService = backupClientService;
            this.agentServiceCallback = agentServiceCallback;
            this.rawCalls = rawCalls;
        }

        /// <summary>
        /// Gets or sets the logger.
        /// 
        /// </summary>
        public static ILogger Logger { get; set; }

        /// <summary>
        /// Gets or sets the device manager.
        /// 
        /// </summary>
        public static IDeviceManager DeviceManager { get; set; }

        /// <summary>
        /// Gets or sets the callback service.
        /// 
        /// </summary>
        public static ICallbackSupport CallbackSupport { get; set; }

        /// <summary>
        /// Gets or sets the monitoring service.
        /// 
        /// </summary>
        public static IMonitor Monitor { get; set; }

        /// <summary>
        /// Gets or sets the backup service.
        /// 
        /// </summary>
        public static IBackupClientService BackupClientService { get; set; }

        /// <summary>
        /// Gets or sets the agent service callback.
        /// 
        /// </summary>
        public static IAgentServiceCallback AgentServiceCallback { get; set; }

        /// <summary>
        /// Gets or sets RawCalls
        /// </summary>
        public static IRawCalls RawCalls { get; set; }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        public static AgentServiceClientSingleton Instance
        {
            // Double-checked creation: the static properties are read only the first time an
            // instance is built. Set all of them before the first access to Instance; setting them
            // later has no effect on the existing instance. The field is volatile so that other
            // threads never see a half-built object.
            get
            {
                if (instance == null)
                {
                    lock (ThisLock)
                    {
                        if (instance == null)
                        {
                            // ThisLock is also the lock that Create, Disconnect and OnElapsedTime
                            // take. It is static, so every instance-level lock shares it with this
                            // construction lock.
                            instance = new AgentServiceClientSingleton(
                                Logger, DeviceManager,
                                CallbackSupport, Monitor,
                                BackupClientService, AgentServiceCallback,
                                RawCalls);
                        }
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Gets or sets the agent guid.
        /// 
        /// </summary>
        public Guid AgentGuid { get; set; }

        /// <summary>
        /// Gets or sets the active map id.
        /// 
        /// </summary>
        public long ActiveMapId { get; set; }

        /// <summary>
        /// Gets or sets the log diagnostics.
        /// 
        /// </summary>
        public bool LogDiagnostics { get; set; }

        /// <summary>
        /// Reinitialize the agent service client which causes a resubscribe to the CMC server.   Should
        /// only be used by the client if the server has been restarted AFTER the Agent Service has 
        /// started to cause a resubscribe.   
        /// </summary>
        public void ReInitialize()
        {
            // Disconnect aborts the client, so the Create that follows finds it Faulted or Closed.
            // That takes the init path, which subscribes again and re-reports status.
            this.logger.Information("Reinitialize connection to Management Service.");

            this.Disconnect();
            this.Create();
        }

        /// <summary>
        /// Disconnect the agent service from the Management Service (CMC).  The unsubscribe message will cause the 
        /// CMC WCF Connection Info table to remove this agent from the list of connections.
        /// 
        /// </summary>
        public void Disconnect()
        {
            this.logger.Information("Disconnect from Management Service.");

            // Stopping the timer here keeps heartbeats and status passes from running on a client
            // that is being torn down. Create starts the timer again.
            lock (ThisLock)
            {
                if (this.timer != null)
                {
                    this.timer.Stop();
                }
                    
                if (this.agentServiceClient != null)
                {
                    try
                    {
                        // A faulted channel cannot carry the Unsubscribe call, so it is skipped.
                        // The client is still aborted in the finally block.
                        if (this.agentServiceClient.State != CommunicationState.Faulted)
                        {
                            this.logger.Information("Unsubscribe from Management Service.");
                            this.agentServiceClient.Unsubscribe(this.AgentGuid);
                        }
                    }
                    catch (Exception e)
                    {
                        this.logger.Error(e);
                    }
                    finally
                    {
                        // Abort is used rather than Close because it never throws and never
                        // blocks, whatever state the channel is in.
                        this.agentServiceClient.Abort();
                    }
                }
            }
        }

        /// <summary>
        /// The create.
        /// </summary>
        /// <returns>
        /// The <see cref="AgentServiceClient"/>.
        /// </returns>
        public AgentServiceClient Create()
        {
            if (this.LogDiagnostics)
            {
                this.logger.Information("Create the AgentServiceClient object and check Management Server access.");
            }

            // The config is read on every Create so that edits to PingRateInMinutes and
            // LogDiagnostics take effect without a restart. It runs outside the lock because it
            // touches only configuration.
            this.ReadConfigSettings();
            lock (ThisLock)
            {
                bool init = false;
                // The instance context is rebuilt independently of the client. A faulted or closed
                // context cannot host the duplex callback again.
                if (this.instanceContext == null || 
                    this.instanceContext.State == CommunicationState.Faulted || 
                    this.instanceContext.State == CommunicationState.Closed)
                {
                    if (this.instanceContext != null)
                    {
                        this.instanceContext.Abort();
                    }

                    this.instanceContext =
                        new InstanceContext(this.agentServiceCallback);
                    this.instanceContext.Faulted += this.OnInstanceContextFaulted;
                }

                // init is true only when a new client object is built. Only then are the subscribe
                // and full status report sent. Otherwise Create just sends a KeepConnection.
                if (this.agentServiceClient == null ||
                    this.agentServiceClient.State == CommunicationState.Faulted || 
                    this.agentServiceClient.State == CommunicationState.Closed)
                {
                    init = true;
                    if (this.agentServiceClient != null)
                    {
                        this.agentServiceClient.Abort();
                    }

                    // When a mapped exe config file is named in appSettings, the endpoint and
                    // binding are built by hand from that file. Otherwise the client falls back to
                    // this process's own configuration.
                    Configuration configuration = this.GetCommonAgentServiceExeConfig();
                    if (configuration != null)
                    {
                        ServiceModelSectionGroup sectionGroup =
                            configuration.GetSectionGroup("system.serviceModel") as ServiceModelSectionGroup;
                        if (sectionGroup == null)
                        {
                            throw new Exception(
                                string.Format(
                                "Failed to get section group name: '{0}'",
                                    "system.serviceModel"));
                        }

                        Binding binding = null;
                        EndpointAddress endpointAddress = null;
                        string bindingConfigurationName = null;

                        // Only the client endpoint named "AgentService" is used. The loop stops at
                        // the first match.
                        foreach (ChannelEndpointElement endpoint in sectionGroup.Client.Endpoints)
                        {
                            if (endpoint.Name == "AgentService")
                            {
                                endpointAddress =
                                    new EndpointAddress(
                                        endpoint.Address, this.GetIdentity(endpoint.Identity), endpoint.Headers.Headers);
                                bindingConfigurationName = endpoint.BindingConfiguration;
                                break;
                            }
                        }

                        // Only the first configured binding of each binding kind is compared with
                        // the endpoint's bindingConfiguration name. A match creates the binding
                        // type by reflection and applies the configured settings to it.
                        foreach (BindingCollectionElement bindingCollectionElement in sectionGroup.Bindings.BindingCollections)
                        {
                            if (bindingCollectionElement.ConfiguredBindings.Count > 0 &&
                                bindingCollectionElement.ConfiguredBindings[0].Name == bindingConfigurationName)
                            {
                                IBindingConfigurationElement bindingConfiguration =
                                    bindingCollectionElement.ConfiguredBindings[0];
                                binding = (Binding)Activator.CreateInstance(bindingCollectionElement.BindingType);
                                binding.Name = bindingConfiguration.Name;
                                bindingConfiguration.ApplyConfiguration(binding);
                                break;
                            }
                        }

                        this.agentServiceClient = new AgentServiceClient(this.instanceContext, binding, endpointAddress);
                    }
                    else
                    {
                        this.agentServiceClient = new AgentServiceClient(this.instanceContext);
                    }

                    // The Faulted handlers here and on the instance context only log. Recovery
                    // happens when a later Create sees the Faulted state and rebuilds.
                    this.agentServiceClient.InnerChannel.Faulted += this.OnChannelFaulted;
                }

                // The finally block starts the timer even when subscribing or KeepConnection
                // throws. Failed connections are therefore retried on the next heartbeat.
                try
                {
                    if (init)
                    {
                        this.logger.Information("(Re-)Initialized WebService.");
                        // GetAgentId must run before the status report, because every later server
                        // call carries AgentGuid.
                        this.GetAgentId();
                        this.ReportBackupClientServiceStatus(true);
                        this.monitor.MonitorBackupPolicies();
                        this.callbackSupport.SetEvalStarted();
                    }
                    else
                    {
                        this.agentServiceClient.KeepConnection(this.AgentGuid);
                    }
                }
                finally
                {
                    if (this.timer == null)
                    {
                        this.timer = new System.Timers.Timer();
                        this.timer.Elapsed += this.OnElapsedTime;
                        // Ticks are 3 seconds apart and AutoReset is off, so each tick is rearmed
                        // explicitly. A slow pass can then never overlap the next one.
                        this.timer.Interval = 3000; // (3 seconds)
                        this.timer.AutoReset = false;
                    }

                    this.timer.Start();
                }
            }

            return this.agentServiceClient;
        }

        /// <summary>
        /// The get service availability.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool GetServiceAvailability()
        {
            // Any exception from KeepConnection counts as unavailable. Success only means the call
            // went through at this moment.
            var available = false;
            try
            {
                //Try to get an exception thrown so we can set ServiceState to
                //NON-functioning.   This doesn't mean that the client socket
                //isn't established...in fact the data will be returned once
                //the socket is functioning again...so we don't have to
                //handle the reConnect...we simply want to know that 
                //WCF communications is currently NF
                this.agentServiceClient.KeepConnection(this.AgentGuid);
                available = true;
            }
            catch
            {
            }

            return available;
        }

        /// <summary>
        /// Report the job as stopped when a back up operation ends abnormally.
        /// 
        /// </summary>
        /// <param name="stoppedDateTime">
        /// The stopped date time.
        /// </param>
        public void ReportJobStopped(DateTime stoppedDateTime)
        {
            try
            {
                // ActiveMapId holds the server-side job history id of the job being tracked. It is
                // 0 when no job is active.
                this.agentServiceClient.UpdateJobHistory2(this.AgentGuid, this.ActiveMapId, (byte)JobStatus.Stopped, stoppedDateTime.ToUniversalTime());
            }
            catch (Exception e)
            {
                this.logger.Error($"Exception running ReportJobStopped: {e}");
            }
        }

        /// <summary>
        /// The report device status.
        /// 
        /// </summary>
        /// <param name="deviceIdFromCmc">
        /// The device id from cmc.
        /// </param>
        /// <param name="deviceType">
        /// The device type.
        /// </param>
        /// <param name="result">
        /// The result.
        /// </param>
        public void ReportDeviceStatus(long deviceIdFromCmc, int deviceType, DeviceActionResult result)
        {
            try
            {
                this.agentServiceClient.UpdateDeviceStatus(this.AgentGuid, deviceType, deviceIdFromCmc, result.DeviceStatusType, result.DeviceStatus);
            }
            catch (Exception e)
            {
                this.logger.Error($"Exception running ReportDeviceStatus: {e}");
            }
        }

        /// <summary>
        /// The timer elapsed event.   Used to ensure that the agent service is still connected to 
        /// the CMS (Management Server).
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="e">
        /// The event arguments.
        /// </param>
        public void OnElapsedTime(object source, ElapsedEventArgs e)
        {
            lock (ThisLock)
            {
                // Ten 3-second ticks make one pass of about 30 seconds. The backup engine status
                // is checked on every such pass.
                this.timerPass++;
                if (this.timerPass >= 10)
                {
                    this.timerPass = 0;
                    this.ReportBackupClientServiceStatus(false);
                    // A pingRate of 0 or less turns the heartbeat off. Engine status passes still
                    // run.
                    if (this.pingRate > 0)
                    {
                        // pingRate counts 30-second passes (minutes × 2). The test uses
                        // post-increment, so with PingRateInMinutes = 5 the heartbeat is sent on
                        // the eleventh 30-second pass after the last one, about every 5.5 minutes.
                        if (this.pingPass++ >= this.pingRate)
                        {
                            try
                            {
                                this.pingPass = 0;
                                // Create runs while ThisLock is held. This is allowed because C#
                                // lock is reentrant on the same thread. Create rebuilds the client
                                // if it has faulted before the heartbeat is sent.
                                this.Create();
                                this.agentServiceClient.ReportNsServiceStatus(
                                    this.AgentGuid, this.isBackupClientServiceAvailable);

                                if (this.LogDiagnostics) this.logger.Information(
                                        $"Sent a heartbeat to the Management Server at {DateTime.Now.ToShortTimeString()}");
                            }
                            catch (Exception ex)
                            {
                                this.logger.Error(
                                    $"Exception sending a heartbeat to the Management Server at {DateTime.Now.ToShortTimeString()} Error = {ex}");
                            }
                        }
                    }
                }
            }

            // This rearms the timer outside the lock. Without it the non-repeating timer would
            // fire only once.
            this.timer.Start();
        }

        /// <summary>
        /// Read the ping rate and diagnostic settings from the config file.
        /// </summary>
        private void ReadConfigSettings()
        {
            // This is localized to this function, but the name corresponds
            // to that used in the app.config file and GUI.

            // *** PING RATE ***
            int saveRate = this.pingRate;
            
            bool saveLogDiagnostics = this.LogDiagnostics;
            try
            {
                // A missing or unparsable value leaves the ping rate at 0, which disables
                // heartbeats.
                this.pingRate = 0;
                string pingRateAsString = ConfigurationManager.AppSettings["PingRateInMinutes"];
                if (!string.IsNullOrEmpty(pingRateAsString))
                {
                    int pingRateAsInt;
                    if (int.TryParse(pingRateAsString, out pingRateAsInt))
                    {
                        this.pingRate = pingRateAsInt;
                    }
                    else
                    {
                        this.logger.Information($"PingRateInMinutes not proper format, need digits but found {pingRateAsString}");
                    }
                }
            }
            catch (ConfigurationErrorsException e)
            {
                this.logger.Error($"Exception getting value for PingRateInMinutes: {e}");
            }
            finally
            {
                // The saved value is already doubled, so the new value is doubled before
                // comparing. For example, 5 minutes was stored as 10, and 10 == 5 × 2, so no log
                // line is written when the setting has not changed.
                if (saveRate != this.pingRate * 2)
                {
                    this.logger.Information($"PingRate interval set to {this.pingRate} minutes");
                }

                // We're using a 30 second timer, so we need to translate the incoming
                // value which is in minutes, into a value that works effectively in
                // seconds (i.e. 30 second ticks).
                this.pingRate *= 2;
            }

            // Check the diagnostic logging setting
            try
            {
                // LogDiagnostics is reset first, so a missing or malformed setting means off, not
                // the previous value.
                this.LogDiagnostics = false;
                string setting = ConfigurationManager.AppSettings["LogDiagnostics"];
                if (!string.IsNullOrEmpty(setting))
                {
                    bool logSetting;
                    if (!bool.TryParse(setting, out logSetting))
                    {
                        this.logger.Information(
                            $"LogDiagnostics value does not have proper format, need \"true\" or \"false\", but found {setting}");
                    }
                    else
                    {
                        this.LogDiagnostics = logSetting;
                    }
                }
            }
            catch (ConfigurationErrorsException e)
            {
                this.logger.Error($"Exception getting value for LogDiagnostics: {e}");
            }
            finally
            {
                if (saveLogDiagnostics != this.LogDiagnostics)
                {
                    string onOrOff = this.LogDiagnostics ? "on" : "off";
                    this.logger.Information($"LogDiagnostics turned {onOrOff} ");
                }
            }
        }

        /// <summary>
        /// The get common agent service exe configuration.
        /// </summary>
        /// <returns>
        /// The <see cref="Configuration"/>.
        /// </returns>
        private Configuration GetCommonAgentServiceExeConfig()
        {
            Configuration configuration = null;
            // The appSettings key holds the path of another exe config file. An empty or missing
            // key yields null, and callers then use the default configuration.
            var configFileName = ConfigurationManager.AppSettings["ManagementServer.Agent.Service.exe.config"];
            if (!string.IsNullOrEmpty(configFileName))
            {
                var fileMap = new ExeConfigurationFileMap { ExeConfigFilename = configFileName };
                configuration = ConfigurationManager.OpenMappedExeConfiguration(
                    fileMap, ConfigurationUserLevel.None);
            }

            return configuration;
        }

        /// <summary>
        /// The on instance context faulted.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The event arguments.
        /// </param>
        private void OnInstanceContextFaulted(object sender, EventArgs e)
        {
            this.logger.Information("Instance context faulted.");
        }

        /// <summary>
        /// The on channel faulted.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The event arguments.
        /// </param>
        private void OnChannelFaulted(object sender, EventArgs e)
        {
            this.logger.Information("Connection to Management Service has been terminated.  Inner channel faulted.");
        }

        /// <summary>
        /// The get identity.
        /// </summary>
        /// <param name="element">
        /// The element.
        /// </param>
        /// <returns>
        /// The <see cref="EndpointIdentity"/>.
        /// </returns>
        private EndpointIdentity GetIdentity(System.ServiceModel.Configuration.IdentityElement element)
        {
            // The checks run in a fixed order: UPN, SPN, DNS, RSA, certificate. Only a value set
            // explicitly in config counts, and the first one found wins. With none set, null is
            // returned and the endpoint carries no identity.
            var properties = element.ElementInformation.Properties;

            var upnProperty = properties["userPrincipalName"];
            if (upnProperty != null && upnProperty.ValueOrigin != PropertyValueOrigin.Default)
            {
                return EndpointIdentity.CreateUpnIdentity(element.UserPrincipalName.Value);
            }

            var spnProperty = properties["servicePrincipalName"];
            if (spnProperty != null && spnProperty.ValueOrigin != PropertyValueOrigin.Default)
            {
                return EndpointIdentity.CreateSpnIdentity(element.ServicePrincipalName.Value);
            }

            var dnsProperty = properties["dns"];
            if (dnsProperty != null && dnsProperty.ValueOrigin != PropertyValueOrigin.Default)
            {
                return EndpointIdentity.CreateDnsIdentity(element.Dns.Value);
            }

            var rsaProperty = properties["rsa"];
            if (rsaProperty != null && rsaProperty.ValueOrigin != PropertyValueOrigin.Default)
            {
                return EndpointIdentity.CreateRsaIdentity(element.Rsa.Value);
            }

            var certificateProperty = properties["certificate"];
            if (certificateProperty != null && certificateProperty.ValueOrigin != PropertyValueOrigin.Default)
            {
                var supportingCertificates = new X509Certificate2Collection();
                // The first certificate in the base64 blob becomes the primary identity. The rest
                // are passed as supporting certificates. An empty blob is an error.
                supportingCertificates.Import(Convert.FromBase64String(element.Certificate.EncodedValue));
                if (supportingCertificates.Count == 0)
                {
                    throw new InvalidOperationException("UnableToLoadCertificateIdentity");
                }

                var primaryCertificate = supportingCertificates[0];
                supportingCertificates.RemoveAt(0);
                return EndpointIdentity.CreateX509CertificateIdentity(primaryCertificate, supportingCertificates);
            }

            return null;
        }

        /// <summary>
        /// The subscribe to get a valid agent guid.
        /// </summary>
        private void GetAgentId()
        {
            this.logger.Information("Entering GetAgentId().");
            try
            {
                RegistryHelper registry = new RegistryHelper(this.logger);
                string agentId = registry.RegReadValue("Identity");
                // An empty registry value is sent as Guid.Empty, and the server is then expected
                // to assign a new id.
                Guid currentAgentGuid = string.IsNullOrEmpty(agentId) ? Guid.Empty : new Guid(agentId);
                string defaultGroup = string.Empty;
                try
                {
                    Configuration config = this.GetCommonAgentServiceExeConfig();

                    if (config != null)
                    {
                        var groupSetting = config.AppSettings.Settings["DefaultSubscriptionGroup"];
                        if (groupSetting != null)
                        {
                            defaultGroup = groupSetting.Value;
                        }
                    }
                }
                catch (ConfigurationErrorsException e)
                {
                    this.logger.Warning($"Exception getting value for DefaultSubscriptionGroup: {e}");
                }

                this.logger.Information("Subscribe to Management Service.");
                this.AgentGuid = this.agentServiceClient.Subscribe(currentAgentGuid, Environment.MachineName, defaultGroup);

                // An empty Guid is never persisted, so the next subscribe still sends the old
                // stored id.
                if (this.AgentGuid == Guid.Empty)
                {
                    this.logger.Information("ALERT: Guid assigned as empty, so no write to registry performed.");
                }
                else if (string.IsNullOrEmpty(agentId) || currentAgentGuid != this.AgentGuid)
                {
                    registry.RegWriteValue("Identity", this.AgentGuid.ToString());
                }
            }
            catch (Exception e)
            {
                this.logger.Error($"Exception calling ManageID().\r\nError: {e.Message}");
                this.logger.Information($" _agentGuid = {this.AgentGuid}");

                // The exception is rethrown so that the init in Create fails. The timer is still
                // started there, and a later heartbeat retries.
                throw;
            }
            finally
            {
                this.logger.Information("Leaving GetAgentId().");
            }
        }

        /// <summary>
        /// The report backup client service status.
        /// </summary>
        /// <param name="isFirstRun">
        /// The is first run.
        /// </param>
        private void ReportBackupClientServiceStatus(bool isFirstRun)
        {
            // InitObjects runs on every pass, so the engine is reached again after it restarts.
            bool isAvailable = this.InitCore();
            try
            {
                if (isAvailable)
                {
                    this.backupClientService.Engine.Ctl_Ping();
                }
            }
            catch
            {
                this.isBackupClientServiceAvailable = false;
                this.logger.Information(@">>>Ping detected the engine has shut down<<<");
                this.backupClientService.InvalidateObjects();
                return;
            }

            try
            {
                // The status is sent only on the first run or when it changes, which keeps
                // repeated passes from resending device and OS settings.
                if (isFirstRun || isAvailable != this.isBackupClientServiceAvailable)
                {
                    this.isBackupClientServiceAvailable = isAvailable;
                    this.logger.Information(
                        $"Reporting new or changed backup engine service status to the server: value = {this.isBackupClientServiceAvailable}");
                    this.agentServiceClient.ReportNsServiceStatus(this.AgentGuid, this.isBackupClientServiceAvailable);
                    if (this.isBackupClientServiceAvailable)
                    {
                        var devices = new List<AgentService.AgentDevice>();
                        this.callbackSupport.GetDeviceListEx(ref devices);
                        WindowsAPI.OSInfo osInfo = new WindowsAPI.OSInfo();
                        AgentService.AgentSettings agentSettings = new AgentService.AgentSettings
                            {
                                ApplicationInformation = this.callbackSupport.GetApplicationInformation(),
                                OperatingSystemInformation = new OperatingSystemInformation
                                    {
                                        PlatformId = osInfo.PlatformId,
                                        Name = osInfo.Name,
                                        Edition = osInfo.Edition,
                                        ServicePack = osInfo.ServicePack,
                                        Architecture = osInfo.Architecture,
                                        Version = osInfo.Version.ToString()
                                    },
                                Devices = devices.ToArray()
                            };

                        AgentService.AgentSettings serverAgentSettings =
                               this.agentServiceClient.SendReceiveAgentSettings(this.AgentGuid, agentSettings);
                        // When device settings are read-only on this client, the server's device
                        // list is received but not applied.
                        if (!agentSettings.ApplicationInformation.DeviceSettingsAreReadOnly)
                        {
                            this.deviceManager.ProcessDeviceList(serverAgentSettings);
                        }
                    }
                }

                ////Always check for updates to jobs
                ////because they warrant shorter pulls than
                ////checking for changes in engine status or restarts.
                if (this.isBackupClientServiceAvailable)
                {
                    this.SendUpdatedReports(isFirstRun);
                }
            }
            catch (FaultException<ValidationFault> faultException)
            {
                StringBuilder sb = new StringBuilder();
                foreach (ValidationDetail detail in faultException.Detail.Details)
                {
                    sb.AppendLine(string.Format("{0}: {1}", detail.Key, detail.Message));
                }

                this.logger.Error($"Validation fault occurred while calling ReportBackupClientServiceStatus() : {sb}");
            }
            catch (Exception e)
            {
                this.logger.Error($"Error calling ReportBackupClientServiceStatus() : {e}");
            }
        }

        /// <summary>
        /// The init core.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool InitCore()
        {
            bool isAvailable = false;
            string message;
            try
            {
                if (!this.backupClientService.InitObjects())
                {
                    message = "Error running NsCore:InitObjects()";
                    this.logger.Error(message);
                }
                else
                {
                    isAvailable = true;
                }
            }
            catch (Exception e)
            {
                message = $"Error calling NsCore:InitObjects() : {e}";
                this.logger.Error(message);
            }

            return isAvailable;
        }

        /// <summary>
        /// The send updated reports.
        /// </summary>
        /// <param name="isFirstRun">
        /// The is first run.
        /// </param>
        private void SendUpdatedReports(bool isFirstRun)
        {
            // The two recorded markers are compared with each other and with latestDetected, so
            // engine job queries are skipped when nothing new has been recorded.
            int logFlagPath = this.rawCalls.GetLatestRecorded(false);
            int logFlagStatus = this.rawCalls.GetLatestRecorded(true);

            // While a job is marked active, only its completion is tracked. New jobs wait until
            // HandlePendingCompleted clears activeJobId.
            if (this.activeJobId != 0)
            {
                ////Manage jobs pending clean up
                this.HandlePendingCompleted(logFlagStatus);
                return;
            }
            else if (logFlagStatus == logFlagPath && this.latestDetected == logFlagPath)
            {
                return; ////No updates needed, so skip more engine calls.
            }

            try
            {
                // This is the server's last reported job time in seconds since 1970-01-01; for
                // example, a time one day after that epoch gives 86400. With no value it stays 0,
                // and the engine is asked for jobs from the start.
                int nextMinTSeconds = 0;
                DateTime epoch = new DateTime(1970, 1, 1);
                DateTime? lastReportedHistoryDateTime = this.GetLastReportedJobHistoryDateTime();
                if (lastReportedHistoryDateTime.HasValue)
                {
                    nextMinTSeconds = (int)(lastReportedHistoryDateTime.Value - epoch).TotalSeconds;
                }

                List<JobStates> jobStates = new List<JobStates>();
                ////Next call loads list with new data, or else returns false
                if (!this.rawCalls.GetJobStatus(nextMinTSeconds, ref jobStates, isFirstRun))
                {
                    return;
                }

                foreach (JobStates js in jobStates)
                {
                    DateTime localTime = ALVONO.BackupClientService.LongToDateTime(js.StartTime);
                    string jobName = string.Empty;
                    if (!string.IsNullOrEmpty(js.JobName))
                    {
                        jobName = js.JobName.Trim();
                    }

                    // Unrecognised job type strings are reported as Backup.
                    JobType jt = JobType.Backup;
                    switch (js.JobTypeStr)
                    {
                        case "Backup":
                            jt = JobType.Backup;
                            break;

                        case "Restore":
                            jt = JobType.Restore;
                            break;

                        case "DR Backup":
                            jt = JobType.DisasterRecovery;
                            break;

                        case "VMReplication":
                            jt = JobType.VirtualMachineReplicationBackup;
                            break;
                        case "VMBackupSFRB":
                            jt = JobType.VirtualMachineFileLevelBackup;
                            break;
                        case "VMRestoreSFRB":
                            jt = JobType.VirtualMachineFileLevelRestore;
                            break;
                    }

                    this.logger.Information($"Calling ReportNewJobStatus using jobName {jobName} with dt = {localTime}");
                    // ReportNewJobStatus rethrows on failure. The catch below then skips updating
                    // latestDetected, so the same jobs are tried again on the next pass.
                    this.ReportNewJobStatus(localTime, jobName, jt);
                    // A started job with no end time is reported as new and then tracked by its
                    // start time. Entries after it in this list are not processed on this pass.
                    if (js.EndTime == 0 && this.currentJobHistoryId != 0)
                    {
                        /* This case, though unusual can occur, when the job
                         * starttime has been stamped, but the endtime hasn't.
                         * This could happen if we hit the ping right as the
                         * job is starting.  If so, the job is remembered as
                         * active and its completion is handled on a later pass.
                         * */
                        this.activeJobId = js.StartTime;
                        this.ActiveMapId = this.currentJobHistoryId;
                        this.logger.Information(
                            $"ACTIVE JOB DETECT: Handling startime with zero endtime  (WCF-jobID: {this.currentJobHistoryId}) with dt = {localTime}");
                        break;  //// we can go no further
                    }

                    localTime = ALVONO.BackupClientService.LongToDateTime(js.EndTime);
                    if (js.Succeeded && js.EndTime > 0)
                    {
                        this.logger.Information(
                            $"Calling ReportCompletedJobStatus (WCF-jobID: {this.currentJobHistoryId}) with dt = {localTime}");
                        this.ReportCompletedJobStatus(localTime, js.Warnings);
                    }
                    else
                    {
                        this.logger.Information(
                            $"Calling ReportFailedJobStatus (WCF-jobID: {this.currentJobHistoryId}) with dt = {localTime}");
                        this.ReportFailedJobStatus(localTime);
                    }

                    ////Send Log Handler
                    var logpathBase = $"{js.LogPath}\\{js.JobIdHex}";
                    this.PrepSendLog(logpathBase);
                }

                // latestDetected is also set after the active-job break, so the unchanged-markers
                // test above can skip the next pass.
                this.latestDetected = logFlagPath;
            }
            catch (Exception e)
            {
                this.logger.Error($"Exception running GetJobStatus: {e}");
            }
        }

        /// <summary>
        /// Send the log if it exists
        /// </summary>
        /// <param name="logPath">The log path.</param>
        /// <param name="logType">The type of log being sent.</param>
        /// <returns>The <see cref="bool"/> true = data sent.</returns>
        private bool SendQualifiedLogIfExists(string logPath, LogFileType logType)
        {
            if (File.Exists(logPath))
            {
                this.SendQualifiedLog(logPath, logType);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Prepare the logs for transmission
        /// </summary>
        /// <param name="logpathBase">The logs path.</param>
        private void PrepSendLog(string logpathBase)
        {
            // Get the Summary and Detail files if they exist
            if (this.SendQualifiedLogIfExists(logpathBase + ".summary.xml", LogFileType.Summary))
            {
                this.SendQualifiedLogIfExists(logpathBase + ".files.xml", LogFileType.Details);
            }
            else if (!this.SendQualifiedLogIfExists(logpathBase + ".txt", LogFileType.PlainText))
            {
                this.logger.Information(
                    $"No logs sent because none exist using all qualifying extensions combined with this base path: {logpathBase}");
            }
        }

        /// <summary>
        /// Return the maximum allowed log size in bytes that can be sent to the management server/database
        /// </summary>
        /// <returns>the maximum log size in bytes</returns>
        private long GetMaximumAllowedLogSizeInBytes()
        {
            // 32,500,000 bytes, logged as about 31.0 MB (32500000 / 1048576). Larger logs are
            // skipped with a warning and never sent.
            return 32500000;
        }

        /// <summary>
        /// Send the log if qualifies to be sent
        /// </summary>
        /// <param name="logPath">The log path name.</param>
        /// <param name="logType">The log type.</param>
        private void SendQualifiedLog(string logPath, LogFileType logType)
        {
            long imposedMaxSize = this.GetMaximumAllowedLogSizeInBytes();
            FileInfo file = new System.IO.FileInfo(logPath);
            // The size is checked before reading, so a log over the limit is never loaded into
            // memory.
            long bytes = file.Length;

            if (bytes <= imposedMaxSize)
            {
                byte[] logContents = System.IO.File.ReadAllBytes(logPath);
                this.logger.Information($"Calling SendBackupLog (WCF-jobID: {this.currentJobHistoryId}) using file: {logPath}");
                this.SendBackupLog(logContents, logType);
            }
            else
            {
                string filesizeMB = string.Format("{0:F1}", bytes / (1024f * 1024f));
                string filesizeLimitMB = string.Format("{0:F1}", imposedMaxSize / (1024f * 1024f));
                string logInfo = $"'{logPath}' not sent because its size of {filesizeMB}MB ({bytes} bytes) exceeds the limit of {filesizeLimitMB}MB ({imposedMaxSize} bytes).";

                this.logger.Warning(logInfo);
            }
        }

        /// <summary>
        /// The handle pending completed.
        /// </summary>
        /// <param name="latestKnown">
        /// The latest known.
        /// </param>
        private void HandlePendingCompleted(int latestKnown)
        {
            /* Find current status and report */
            bool setInactiveStateAfter = false;
            bool sendLogs = false;
            int epochTime = 0;
            int jobId = this.activeJobId;
            int subIndexNotUsed = 0;
            string keyName = "endtime";
            string dummy, entryValue;
            // The active job is looked up by its start time. An empty end time means the engine
            // has no record for it, and the job is closed as failed without logs.
            this.backupClientService.Engine.cmc_GetLogDbxEntry(ref jobId, ref subIndexNotUsed, keyName, out dummy, out entryValue);

            if (entryValue.Length == 0)
            {
                ////this jobid is no longer valid
                setInactiveStateAfter = true;
                this.currentJobHistoryId = this.ActiveMapId;
                DateTime localTime = ALVONO.BackupClientService.LongToDateTime(this.activeJobId);
                this.logger.Information(
                    $"PendingCompleted() No corresponding jobId record found, reporting job completed as failed: -Handler1-  (WCF-jobID: {this.currentJobHistoryId}) with dt = {localTime}");

                this.ReportFailedJobStatus(localTime);
            }
            else 
            {
                // A failed parse leaves epochTime at 0, and the job is treated as still running
                // unless a newer job has been recorded.
                int.TryParse(entryValue, out epochTime);
            }

            if (epochTime > 0)
            {
                setInactiveStateAfter = true;
                keyName = "errors";
                // entryValue is reused to hold the error count. "0" below means the job succeeded,
                // and any warning count other than "0" marks it finished with warnings.
                this.backupClientService.Engine.cmc_GetLogDbxEntry(ref jobId, ref subIndexNotUsed, keyName, out dummy, out entryValue);
                keyName = "warnings";
                string warnings;
                this.backupClientService.Engine.cmc_GetLogDbxEntry(ref jobId, ref subIndexNotUsed, keyName, out dummy, out warnings);
                bool hasWarnings = warnings != "0";
                // currentJobHistoryId is restored from ActiveMapId because the Report methods and
                // SendBackupLog send to that id and skip when it is 0.
                this.currentJobHistoryId = this.ActiveMapId;
                DateTime localTime = ALVONO.BackupClientService.LongToDateTime(epochTime);

                if (entryValue == "0")
                {
                    this.logger.Information(
                        $"PendingCompleted() Reporting job completed as successfully: -Handler2A- (WCF-jobID: {this.currentJobHistoryId}) with dt = {localTime}");

                    this.ReportCompletedJobStatus(localTime, hasWarnings);
                }
                else
                {
                    this.logger.Information(
                        $"PendingCompleted() Reporting job completed as failed: -Handler2B-  (WCF-jobID: {this.currentJobHistoryId}) with dt = {localTime}");
                    this.ReportFailedJobStatus(localTime);
                }

                ////Send Log Handler 
                sendLogs = true;
            }

            // A recorded job newer than the active one, while the active job still has no end
            // time, means that job will never finish. It is reported as failed and its logs are
            // sent.
            if (!setInactiveStateAfter && latestKnown > this.activeJobId)
            {
                setInactiveStateAfter = true;
                this.currentJobHistoryId = this.ActiveMapId;
                DateTime localTime = ALVONO.BackupClientService.LongToDateTime(this.activeJobId);

                this.logger.Information(
                    $"PendingCompleted() Newer job detected, so reporting job completed as failed: -Handler3-  (WCF-jobID: {this.currentJobHistoryId}) with dt = {localTime}");

                this.ReportFailedJobStatus(localTime);
                sendLogs = true;
            }

            if (sendLogs)
            {
                ////Create the log path again
                keyName = "logpath";
                // The log base is rebuilt from the engine's entry as logpath\starttimehex, because
                // the JobStates entry is no longer at hand.
                this.backupClientService.Engine.cmc_GetLogDbxEntry(ref jobId, ref subIndexNotUsed, keyName, out dummy, out entryValue);
                string logPath = entryValue;
                keyName = "starttimehex";
                this.backupClientService.Engine.cmc_GetLogDbxEntry(ref jobId, ref subIndexNotUsed, keyName, out dummy, out entryValue);
                string startTimeHex = entryValue;
                var logpathBase = $"{logPath}\\{startTimeHex}";
                this.PrepSendLog(logpathBase);
            }

            if (setInactiveStateAfter)
            {
                // All three ids are cleared together. That ends active tracking, and the next pass
                // scans for new jobs again.
                this.activeJobId = 0;
                this.ActiveMapId = 0;
                this.currentJobHistoryId = 0;
            }
        }

        /// <summary>
        /// The report new job status.
        /// </summary>
        /// <param name="startDateTime">
        /// The start date time.
        /// </param>
        /// <param name="jobName">
        /// The job name.
        /// </param>
        /// <param name="jobType">
        /// The job type.
        /// </param>
        private void ReportNewJobStatus(DateTime startDateTime, string jobName, JobType jobType)
        {
            try
            {
                // Create runs first so that a dropped connection is rebuilt before the job is
                // registered.
                this.Create();
                this.currentJobHistoryId = this.agentServiceClient.ReportNewJobHistory(
                    this.AgentGuid, jobType, jobName, startDateTime.ToUniversalTime());
            }
            catch (Exception e)
            {
                // A zero id makes the later completed, failed and log calls skip this job instead
                // of updating another one.
                this.currentJobHistoryId = 0;
                this.logger.Error(
                    $"Exception running ReportNewJobStatus (jobName = {jobName}, startDateTimeUTC = {startDateTime.ToUniversalTime()}) : {e}");

                throw;
            }

            this.logger.Information(
                $"Leaving ReportNewJobStatus using jobName {jobName} with WCF-jobID set to {this.currentJobHistoryId}");
        }

        /// <summary>
        /// The report completed job status.
        /// </summary>
        /// <param name="completedDateTime">
        /// The completed date time.
        /// </param>
        /// <param name="hasWarnings">
        /// The has warnings.
        /// </param>
        private void ReportCompletedJobStatus(DateTime completedDateTime, bool hasWarnings = false)
        {
            var jobStatus = JobStatus.Finished;
            if (hasWarnings)
            {
                jobStatus = JobStatus.FinishedWithWarnings;
            }

            // Without a server job history id there is nothing to update. A zero id comes from a
            // failed ReportNewJobStatus or from a cleared active job.
            if (this.currentJobHistoryId == 0)
            {
                this.logger.Information("Not executing ReportCompletedJobStatus() because _currentJobHistoryID is '0'");
                return;
            }

            try
            {
                this.agentServiceClient.UpdateJobHistory2(this.AgentGuid, this.currentJobHistoryId, (byte)jobStatus, completedDateTime.ToUniversalTime());
            }
            catch (Exception e)
            {
                this.logger.Error($"Exception running ReportCompletedJobStatus: {e}");
            }
        }

        /// <summary>
        /// The report failed job status.
        /// </summary>
        /// <param name="failedDateTime">
        /// The failed date time.
        /// </param>
        private void ReportFailedJobStatus(DateTime failedDateTime)
        {
            if (this.currentJobHistoryId == 0)
            {
                this.logger.Information("Not executing ReportFailedJobStatus() because _currentJobHistoryID is '0'");
                return;
            }

            try
            {
                this.agentServiceClient.UpdateJobHistory2(this.AgentGuid, this.currentJobHistoryId, (byte)JobStatus.Failed, failedDateTime.ToUniversalTime());
            }
            catch (Exception e)
            {
                this.logger.Error($"Exception running ReportFailedJobStatus: {e}");
            }
        }

        /// <summary>
        /// The send backup log.
        /// </summary>
        /// <param name="backupLog">
        /// The backup log.
        /// </param>
        /// <param name="logType">
        /// The type of log being sent.
        /// </param>
        private void SendBackupLog(byte[] backupLog, LogFileType logType)
        {
            try
            {
                if (this.currentJobHistoryId == 0)
                {
                    this.logger.Information("Not executing SendBackupLog() because _currentJobHistoryID is '0'");
                    return;
                }

                this.agentServiceClient.UpdateBackupLog(this.AgentGuid, this.currentJobHistoryId, backupLog, logType);
            }
            catch (Exception e)
            {
                this.logger.Error($"Exception running SendBackupLog: {e}");
            }
        }

        /// <summary>
        /// The get last reported job history date time.
        /// </summary>
        /// <returns>
        /// The <see cref="DateTime?"/>.
        /// </returns>
        private DateTime? GetLastReportedJobHistoryDateTime()
        {
            try
            {
                return this.agentServiceClient.GetLastReportedJobHistoryDateTime(this.AgentGuid);
            }
            catch (Exception e)
            {
                this.logger.Error($"Exception running GetLastReportedJobHistory: {e}");

                // On failure null is returned, and jobs are then queried from time 0.
                return null;
            }
        }
    }
}
