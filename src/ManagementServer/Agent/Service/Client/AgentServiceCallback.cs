using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using AutoMapper;
using ALVONO;
using LicenseServer.Common.Extensions;
using ManagementServer.Agent.Service.AgentService;
using ManagementServer.Agent.Service.Client.Exceptions;
using ManagementServer.Common;
using SFRBException = ALVONO.Exceptions.ComBackupFilesNotFoundException;
using AgentSFRBException = ManagementServer.Agent.Service.AgentService.BackupFilesNotFoundFault;
using ConnectionFailedException = ALVONO.Exceptions.ComConnectionFailedException;
using AgentConnectionFailedException = ManagementServer.Agent.Service.AgentService.ConnectionFailedFault;
using EngineConnectionFailedException = ALVONO.Exceptions.ComEngineConnectionFailedException;
using AgentEngineConnectionFailedException = ManagementServer.Agent.Service.AgentService.BackupClientServiceConnectionFailedFault;
using ReplicationInvalidReplicationStateChangeException = ALVONO.Exceptions.ComInvalidReplicationStateChangeException;
using AgentInvalidReplicationStateChangeException = ManagementServer.Agent.Service.AgentService.InvalidReplicationStateChangeFault;
using JobIsNotRunningException = ALVONO.Exceptions.ComJobIsNotRunningException;
using AgentJobIsNotRunningException = ManagementServer.Agent.Service.AgentService.JobIsNotRunningFault;
using MissingParameterException = ALVONO.Exceptions.ComMissingParameterException;
using AgentMissingParameterException = ManagementServer.Agent.Service.AgentService.MissingParameterFault;
using MountFailedException = ALVONO.Exceptions.ComMountOperationFailedException;
using AgentMountFailedException = ManagementServer.Agent.Service.AgentService.MountOperationFailedFault;
using ApplicationUpdateException = ALVONO.Exceptions.ComNelApplicationUpdateException;
using AgentApplicationUpdateException = ManagementServer.Agent.Service.AgentService.ApplicationUpdateFault;
using EmptyMachineIdException = ALVONO.Exceptions.ComNelEmptyMachineIdException;
using AgentEmptyMachineIdException = ManagementServer.Agent.Service.AgentService.EmptyMachineIdFault;
using FunctionFailureException = ALVONO.Exceptions.ComNelFunctionFailureException;
using AgentFunctionFailureException = ManagementServer.Agent.Service.AgentService.FunctionFailureFault;
using HypervisorAlreadyExistsException = ALVONO.Exceptions.ComNelHyperVisorExistsException;
using AgentHypervisorAlreadyExistsException = ManagementServer.Agent.Service.AgentService.HypervisorAlreadyExistsFault;
using AlvonoHypervisorNotFoundException = ALVONO.Exceptions.ComNelHyperVisorNotFoundException;
using AgentAlvonoHypervisorNotFoundException = ManagementServer.Agent.Service.AgentService.HypervisorNotFoundFault;
using InvalidServiceUrlException = ALVONO.Exceptions.ComNelInvalidServiceUrlException;
using AgentInvalidServiceUrlException = ManagementServer.Agent.Service.AgentService.InvalidServiceUrlFault;
using JobfileFromIdNotFoundException = ALVONO.Exceptions.ComNelJobfileFromIdNotFoundException;
using AgentJobfileFromIdNotFoundException = ManagementServer.Agent.Service.AgentService.JobFileFromIdNotFoundFault;
using JobInProgressException = ALVONO.Exceptions.ComNelJobInProgressException;
using AgentJobInProgressException = ManagementServer.Agent.Service.AgentService.JobInProgressFault;
using NelJobIsRunningException = ALVONO.Exceptions.ComNelJobIsRunningException;
using AgentNelJobIsRunningException = ManagementServer.Agent.Service.AgentService.JobIsRunningFault;
using VirtualMachineExistsException = ALVONO.Exceptions.ComNelMachineExistsException;
using AgentVirtualMachineExistsException = ManagementServer.Agent.Service.AgentService.VirtualMachineExistsFault;
using VirtualMachineNotFoundException = ALVONO.Exceptions.ComNelMachineNotFoundException;
using AgentVirtualMachineNotFoundException = ManagementServer.Agent.Service.AgentService.VirtualMachineNotFoundFault;
using VirtualMachineReassignedException = ALVONO.Exceptions.ComNelMachineReassignedException;
using AgentVirtualMachineReassignedException = ManagementServer.Agent.Service.AgentService.VirtualMachineReassignedFault;
using ProcessFailedException = ALVONO.Exceptions.ComNelProcessFailedException;
using AgentProcessFailedException = ManagementServer.Agent.Service.AgentService.ProcessFailedFault;
using SnapshotFailedException = ALVONO.Exceptions.ComNelSnapshotFailedException;
using AgentSnapshotFailedException = ManagementServer.Agent.Service.AgentService.SnapshotFailedFault;
using UnmappedPathException = ALVONO.Exceptions.ComNelUnmappedPathException;
using AgentUnmappedPathException = ManagementServer.Agent.Service.AgentService.UnmappedPathFault;
using UpdateServiceException = ALVONO.Exceptions.ComNelUpdateServiceFailureException;
using AgentUpdateServiceException = ManagementServer.Agent.Service.AgentService.UpdateServiceFailureFault;
using HypervisorException = ALVONO.Exceptions.ComNelVMException;
using AgentHypervisorException = ManagementServer.Agent.Service.AgentService.VirtualMachineFault;
using NoSuchVirtualMachineException = ALVONO.Exceptions.ComNoSuchMachineException;
using AgentNoSuchVirtualMachineException = ManagementServer.Agent.Service.AgentService.NoSuchVirtualMachineFault;
using OperationNotSupportedException = ALVONO.Exceptions.ComOperationNotSupportedException;
using AgentOperationNotSupportedException = ManagementServer.Agent.Service.AgentService.OperationNotSupportedFault;
using RestoreOperationFailedException = ALVONO.Exceptions.ComRestoreOperationFailedException;
using AgentRestoreOperationFailedException = ManagementServer.Agent.Service.AgentService.RestoreOperationFailedFault;
using SourceEqualsTargetException = ALVONO.Exceptions.ComSourceEqualsTargetException;
using AgentSourceEqualsTargetException = ManagementServer.Agent.Service.AgentService.SourceEqualsTargetFault;
using TargetMismatchException = ALVONO.Exceptions.ComTargetMismatchException;
using AgentTargetMismatchException = ManagementServer.Agent.Service.AgentService.TargetMismatchFault;
using ToolsNotRunningException = ALVONO.Exceptions.ComToolsNotRunningException;
using AgentToolsNotRunningException = ManagementServer.Agent.Service.AgentService.VMwareToolsNotRunningFault;
using UnexpectedException = ALVONO.Exceptions.ComUnexpectedException;
using AgentUnexpectedException = ManagementServer.Agent.Service.AgentService.UnexpectedFault;
using VirtualDiskInUseException = ALVONO.Exceptions.ComVirtualDiskInUseException;
using AgentVirtualDiskInUseException = ManagementServer.Agent.Service.AgentService.VirtualDiskInUseFault;
using ComException = ALVONO.Exceptions.ComException;
using AgentComException = ManagementServer.Agent.Service.AgentService.BackupClientServiceComFault;
using AgentHypervisorDoesNotExistException = ManagementServer.Agent.Service.AgentService.HypervisorDoesNotExistFault;
using AgentJobNotFoundException = ManagementServer.Agent.Service.AgentService.JobNotFoundFault;
using AgentPingException = ManagementServer.Agent.Service.AgentService.FailedToConnectToHypervisorFault;
using AgentPreconditionException = ManagementServer.Agent.Service.AgentService.PreconditionFault;
using AgentScheduleAlreadyExistsException = ManagementServer.Agent.Service.AgentService.ScheduleAlreadyExistsFault;
using AgentUnknownHypervisorTypeException = ManagementServer.Agent.Service.AgentService.UnknownHypervisorTypeFault;
using AgentVirtualizationAssertionException = ManagementServer.Agent.Service.AgentService.VirtualizationAssertionFault;
using AgentAlvonoException = ManagementServer.Agent.Service.AgentService.VirtualizationFault;
using DataStore = ALVONO.DataStore;
using Folder = ALVONO.Folder;
using Machine = ALVONO.Machine;

namespace ManagementServer.Agent.Service.Client
{
   /// <summary>
   /// ConcurrencyMode.Multiple lets WCF dispatch several callbacks on this one instance at the same
   /// time. Handlers therefore keep their working state in locals. The only instance state is the
   /// readonly fields set in the constructor.
   /// </summary>
   [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple)]
   public class AgentServiceCallback : AgentService.IAgentServiceCallback
   {
        #region Constructor
        
      /// <summary>
      /// Stores the injected services, then builds the mapper used by the hypervisor and
      /// virtual-object handlers. Hypervisors are mapped in both directions (engine to contract and
      /// contract to engine). Datastores, folders and machines are mapped only from engine to
      /// contract, because job conversion is written by hand further down.
      /// </summary>
      public AgentServiceCallback(ALVONO.ILogger logger, ICallbackSupport callbackSupport,IDeviceManager deviceManager,IPolicyManager policyManager,IMonitor monitor, IXspDevice xspDevice,IPathFinder pathFinder,ALVONO.IConfiguration configuration,ALVONO.IHypervisorFactory hypervisorFactory,ALVONO.IVirtualMachineFactory virtualMachineFactory,ALVONO.IJobFactory jobFactory, ALVONO.ISettingsFactory settingsFactory)
        {
           this.logger = logger;
           this.callbackSupport = callbackSupport;
           this.deviceManager = deviceManager;
           this.policyManager = policyManager;
           this.monitor = monitor;
           this.xspDevice = xspDevice;
           this.pathFinder = pathFinder;
           this.configuration = configuration;
           this.hypervisorFactory = hypervisorFactory;
           this.virtualMachineFactory = virtualMachineFactory;
           this.jobFactory = jobFactory;
           this.settingsFactory = settingsFactory;

           // These maps go into this instance's own configuration (AutoMapper 8 allows the static
           // one to be initialized only once per process), and calls below map with its mapper.
           var mapperConfiguration = new MapperConfiguration(cfg => {
           // Engine-to-contract hypervisor map. Include sends HyperV and VMware engine instances
           // to their derived maps, so mapping a List<IHypervisor> in GetHypervisors yields the
           // matching contract subtype for each element rather than the base type.
           cfg.CreateMap<IHypervisor, Hypervisor>()
                 .ApplyHypervisorMapping()
                 .Include<HyperVHyperVisor, HyperVHypervisor>()
                 .Include<VMwareHyperVisor, VMwareHypervisor>();

           cfg.CreateMap<HyperVHyperVisor, HyperVHypervisor>()
              .ApplyHypervisorMapping();

           cfg.CreateMap<VMwareHyperVisor, VMwareHypervisor>()
              .ApplyHypervisorMapping();

           // Contract-to-engine direction, used by AddHypervisor and UpdateHypervisor.
           // IgnoreHyperVisorIsLocal is applied to this base map and to the VMware map, but not to
           // the HyperV derived map.
           cfg.CreateMap<Hypervisor, HyperVisor>()
               .ApplyHyperVisorMapping()
               .IgnoreHyperVisorIsLocal()
               .Include<HyperVHypervisor, HyperVHyperVisor>()
               .Include<VMwareHypervisor, VMwareHyperVisor>();

           // Engine hypervisor objects are not built with new. ConstructUsing asks
           // hypervisorFactory for one bound to configuration, and the mapping then copies members
           // onto that instance.
           cfg.CreateMap<HyperVHypervisor, HyperVHyperVisor>()
               .ConstructUsing(x => 
                   hypervisorFactory.CreateHyperV(configuration))
               .ApplyHyperVisorMapping();

           // Same factory construction for VMware, so the mapped object always comes from
           // hypervisorFactory.CreateVMware with the shared configuration.
           cfg.CreateMap<VMwareHypervisor, VMwareHyperVisor>()
               .ApplyHyperVisorMapping()
               .IgnoreHyperVisorIsLocal()
               .ConstructUsing(x => 
                   hypervisorFactory.CreateVMware(configuration));

           // Used by GetVirtualObjects to turn VMware datastores into contract datastores.
           // IgnoreAllNonExisting is applied so that destination members without a source
           // counterpart do not fail validation.
           cfg.CreateMap<DataStore, VirtualDatastore>()
                 .IgnoreAllNonExisting();

           // Base virtual-object map with an Include for each concrete type. When
           // GetVirtualObjects maps a mixed sequence through this base map, each element comes out
           // as VirtualFolder, VMwareVirtualMachine or HyperVVirtualMachine, so a later OfType
           // filter can tell them apart.
           cfg.CreateMap<ALVONO.VirtualObject,AgentService.VirtualObject>()
               .ApplyVirtualObjectMapping()
               .Include<Folder, VirtualFolder>()
               .Include<VMwareMachine, VMwareVirtualMachine>()
               .Include<HyperVMachine, HyperVVirtualMachine>();

           cfg.CreateMap<Folder, VirtualFolder>()
               .ApplyVirtualObjectMapping();

           // EnableChangeBlockTracking is left out of the mapping;
           // ConvertAlvonoJobToVirtualMachineBackupJob reads it from the machine itself when a single
           // job is fetched.
           cfg.CreateMap<VMwareMachine, VMwareVirtualMachine>()
              .ApplyVirtualMachineMapping()
              .ForMember(
                  destinationMember => destinationMember.EnableChangeBlockTracking,
                  memberOptions =>
                     {
                        // Ignoring the member also keeps AssertConfigurationIsValid from rejecting
                        // the map for an unmapped destination member.
                        memberOptions.Ignore();
                     });

           cfg.CreateMap<HyperVMachine, HyperVVirtualMachine>()
               .ApplyVirtualMachineMapping();
           });

           // AssertConfigurationIsValid throws here if any destination member is neither mapped
           // nor ignored. Adding a member to a contract type therefore needs a matching map rule
           // or Ignore, or the constructor fails.
           mapperConfiguration.AssertConfigurationIsValid();
           // All later Map calls in this class go through this mapper, not the static AutoMapper
           // entry point.
           this.mapper = mapperConfiguration.CreateMapper();
      }

     #endregion
     
     #region IAgentServiceCallback Implementation

     /// <summary>
     /// Moves a client-side policy to the server. policyManager fills backupPolicy and jobID by
     /// ref, the server activates the policy under this agent's GUID, the local client policy is
     /// purged, and policy monitoring is refreshed. The purge comes after the server call, so a
     /// server fault leaves the client policy untouched. This handler does not use ProcessCallBack;
     /// each failure becomes an AgentFault with its own wording.
     /// </summary>
     void AgentService.IAgentServiceCallback.HandleActivateClientBackupPolicy(string userName, string clientPolicyName)
     {
         BackupPolicy backupPolicy = new BackupPolicy();
         string      jobID = string.Empty;
         // agentGuid stays Guid.Empty in the fault if ActivatePolicy throws before the singleton's
         // GUID is read.
         Guid        agentGuid = Guid.Empty;

      try
      {
           policyManager.ActivatePolicy(clientPolicyName, userName, ref backupPolicy, ref jobID);

           // The service client comes from the process-wide singleton, which also supplies the
           // GUID identifying this agent to the server.
           AgentServiceClient client = AgentServiceClientSingleton.Instance.Create();
                 
           agentGuid = AgentServiceClientSingleton.Instance.AgentGuid;
           
           client.ActivateBackupPolicy(agentGuid, backupPolicy, userName);
           
           // jobID, filled by ActivatePolicy, is passed to PurgePolicy along with the policy name.
           policyManager.PurgePolicy(clientPolicyName, jobID);

           // Monitoring is refreshed last, so it sees the policy set as it is after the purge.
           monitor.MonitorBackupPolicies();
         
      }
      catch (FaultException<ManagementServer.Agent.Service.AgentService.ServiceFault> exception)
      {
         // A ServiceFault raised by the server's ActivateBackupPolicy is reported as an AgentFault
         // that names the policy and carries only the server's message.
         throw new FaultException<ManagementServer.Agent.Service.AgentService.AgentFault>(
             new ManagementServer.Agent.Service.AgentService.AgentFault
                {
                    AgentGuid = agentGuid, Message = string.Format("An error occurred while activating backup policy \"{0}\" on the server: \n{1}", clientPolicyName, exception.Message)
                });
      }
      catch (FaultException<ValidationFault> exception)
      {
         // For a validation fault only the first entry of Detail.Details supplies the reported
         // message.
         throw new FaultException<ManagementServer.Agent.Service.AgentService.AgentFault>(
            new ManagementServer.Agent.Service.AgentService.AgentFault
                {
                    AgentGuid = agentGuid, Message = string.Format("A validation error occurred while activating backup policy \"{0}\" on the server: \n{1}", clientPolicyName, exception.Detail.Details[0].Message)
                });
      }
      catch (Exception exception)
      {
         // Any other failure is logged in full. The fault sent back embeds the exception object
         // itself, so the server sees its full ToString text, stack included, not just the
         // message.
         logger.Error(string.Format("Error getting policy item data from client: {0}", exception.ToString()));
         throw new FaultException<ManagementServer.Agent.Service.AgentService.AgentFault>( 
             new ManagementServer.Agent.Service.AgentService.AgentFault
                {
                    AgentGuid = agentGuid, Message = string.Format("An error occurred while getting backup policy \"{0}\" on the client: \n{1}", clientPolicyName, exception)
                });
      }
     }

     /// <summary>
     /// Result starts as AddDeviceFailed. Only XSP and network devices reach
     /// deviceManager.CreateDevice, whose result replaces it. The other known device types keep the
     /// failure status with a reason in DeviceStatus, and an unrecognized type gets "Unknown device
     /// type.".
     /// </summary>
     ManagementServer.Agent.Service.AgentService.DeviceActionResult AgentService.IAgentServiceCallback.HandleAddNewDevice(ManagementServer.Agent.Service.AgentService.AgentDevice newDevice)
     {
         return ProcessCallBack(
            delegate()
               {
                  var retVal = new ManagementServer.Agent.Service.AgentService.DeviceActionResult
                                  {
                                      DeviceStatusType = ManagementServer.Common.DeviceStatusType.AddDeviceFailed
                                  };

                  // The is-checks run in order and the first match wins, so a type deriving from
                  // more than one checked class is handled by the earliest branch.
                  if (newDevice is ManagementServer.Agent.Service.AgentService.AgentXspDevice)
                  {
                      retVal = deviceManager.CreateDevice(ManagementServer.Common.Device.TypeEnum.SM_XSP_DEVICE, newDevice);
                  }
                  else if (newDevice is ManagementServer.Agent.Service.AgentService.AgentNetworkDevice)
                  {
                      retVal = deviceManager.CreateDevice(ManagementServer.Common.Device.TypeEnum.SM_NETWORK_DEVICE, newDevice);
                  }
                  else if (newDevice is ManagementServer.Agent.Service.AgentService.AgentAmazonS3Device)
                  {
                      retVal.DeviceStatus = "Agent does not support adding new Amazon S3 device.";
                  }
                  else if (newDevice is ManagementServer.Agent.Service.AgentService.AgentFtpDevice)
                  {
                      retVal.DeviceStatus = "Agent does not support adding new FTP device.";
                  }
                  else if (newDevice is ManagementServer.Agent.Service.AgentService.AgentSystemDevice)
                  {
                      retVal.DeviceStatus = "Agent does not support adding new system device.";
                  }
                  else
                  {
                      retVal.DeviceStatus = "Unknown device type.";
                  }

                  return retVal;
               });
     }

     /// <summary>
     /// The void handlers return Unit.Value only because ProcessCallBack needs a result type; the
     /// value is thrown away.
     /// </summary>
     void AgentService.IAgentServiceCallback.HandleBackupPoliciesChanged()
     {
         ProcessCallBack(
             delegate()
             {
                monitor.MonitorBackupPolicies();
                return Unit.Value;
             });
     }

     /// <summary>
     /// ThrowIfBusy runs before ProcessCallBack, so its BackupClientBusyFault goes straight to the
     /// caller and is not logged by the wrapper's FaultException branch.
     /// </summary>
     CheckCredentialResult AgentService.IAgentServiceCallback.HandleCheckDeviceCredential(ManagementServer.Agent.Service.AgentService.AgentDevice device)
     {
        ThrowIfBusy();

        return
            ProcessCallBack(
               delegate
               {
                   // IsValid starts false. Only the XSP branch calls TestDeviceConnection, which
                   // receives retVal by ref and is the only place it can become true.
                   var retVal = new CheckCredentialResult
                                  {
                                      IsValid = false
                                  };

                   if (device is AgentXspDevice)
                   {
                       deviceManager.TestDeviceConnection(ManagementServer.Common.Device.TypeEnum.SM_XSP_DEVICE, device, ref retVal);
                   }
                   else if (device is AgentNetworkDevice)
                   {
                       retVal.Message = "Agent does not support testing of Network device.";
                   }
                   else if (device is AgentAmazonS3Device)
                   {
                       retVal.Message = "Agent does not support testing of Amazon S3 device.";
                   }
                   else if (device is AgentFtpDevice)
                   {
                       retVal.Message = "Agent does not support testing of FTP device.";
                   }
                   else if (device is AgentSystemDevice)
                   {
                       retVal.Message = "Agent does not support testing of system device.";
                   }
                   else
                   {
                       retVal.Message = "Unknown device type.";
                   }

                   return retVal;
               });
     }

     /// <summary>
     /// Refused while a job runs. Inside, deletion is refused again when AreDevicesReadOnly returns
     /// true, in which case its message is returned with status Failure.
     /// </summary>
     ManagementServer.Agent.Service.AgentService.DeviceActionResult AgentService.IAgentServiceCallback.HandleDeleteDevice(ManagementServer.Agent.Service.AgentService.AgentDevice deviceToDelete)
     {
        ThrowIfBusy();
       
        return
            ProcessCallBack(
               delegate()
               {
                  var retVal = new ManagementServer.Agent.Service.AgentService.DeviceActionResult
                                  {
		                                DeviceStatusType = ManagementServer.Common.DeviceStatusType.Failure
                                  };
                  string readonlyErrorMessage = string.Empty;
                  // AreDevicesReadOnly writes its explanation into readonlyErrorMessage by ref.
                  // That text becomes DeviceStatus, and no device type check follows.
                  if(callbackSupport.AreDevicesReadOnly(ref readonlyErrorMessage))
                  {
                      retVal.DeviceStatus = readonlyErrorMessage;
                      return retVal;
                  }
                  if (deviceToDelete is ManagementServer.Agent.Service.AgentService.AgentXspDevice)
                  {
                     // Only XSP and network devices are deleted by deviceManager. The remaining
                     // branches only set a reason and keep the Failure status.
                     retVal = deviceManager.DeleteDevice(ManagementServer.Common.Device.TypeEnum.SM_XSP_DEVICE, deviceToDelete);
                  }
                  else if (deviceToDelete is ManagementServer.Agent.Service.AgentService.AgentNetworkDevice)
                  {
                     retVal = deviceManager.DeleteDevice(ManagementServer.Common.Device.TypeEnum.SM_NETWORK_DEVICE, deviceToDelete);
                  }
                  else if (deviceToDelete is ManagementServer.Agent.Service.AgentService.AgentAmazonS3Device)
                  {
                      retVal.DeviceStatus = "Agent does not support deletion of Amazon S3 device.";
                  }
                  else if (deviceToDelete is ManagementServer.Agent.Service.AgentService.AgentFtpDevice)
                  {
                      retVal.DeviceStatus = "Agent does not support deletion of FTP device.";
                  }
                  else if (deviceToDelete is ManagementServer.Agent.Service.AgentService.AgentSystemDevice)
                  {
                      retVal.DeviceStatus = "Agent does not support deletion of system device.";
                  }
                  else
                  {
                      retVal.DeviceStatus = "Unknown device type.";
                  }

                  return retVal;
               });
     }

     /// <summary>
     /// Bypasses ProcessCallBack. Any exception, engine ones included, becomes a generic AgentFault
     /// carrying the full exception text, after being logged.
     /// </summary>
     CallbackActionResult AgentService.IAgentServiceCallback.HandleEmptyAgentXspDeviceTemporaryFolder(ManagementServer.Agent.Service.AgentService.AgentXspDevice agentXspDevice)
     {
        ThrowIfBusy();

        try
        {
            // The work is done by the injected xspDevice, and its result is returned unchanged.
            return xspDevice.EmptyTemporaryFolderXsp();
        }
        catch (Exception exception)
        { 

            string errorMessage = string.Format("An error occurred while attempting to empty the xSP temp folder.\n{0}", exception);
         
            logger.Error(errorMessage);
       
            throw new FaultException<ManagementServer.Agent.Service.AgentService.AgentFault>(new ManagementServer.Agent.Service.AgentService.AgentFault
			{
			    AgentGuid = AgentServiceClientSingleton.Instance.AgentGuid, Message = errorMessage
			});
        }
     }

     /// <summary>
     /// GetDeviceListEx fills the list by ref. When it adds nothing, the caller gets an empty array
     /// rather than null.
     /// </summary>
     ManagementServer.Agent.Service.AgentService.AgentDevice[] AgentService.IAgentServiceCallback.HandleGetAgentDevices()
     {
        return ProcessCallBack(
            delegate()
               {
                  var devices = new List<ManagementServer.Agent.Service.AgentService.AgentDevice>();

                  callbackSupport.GetDeviceListEx(ref devices);

                  return devices.ToArray();
               });
     }

     /// <summary>
     /// With no path, the devices themselves are returned as roots. With a path, folders and .nbd
     /// files under it are listed and each becomes a destination node. Folders can be expanded;
     /// files are named without their extension and have no children.
     /// </summary>
     ManagementServer.Agent.Service.AgentService.BackupDestinationObject[] AgentService.IAgentServiceCallback.HandleGetBackupDestinationObjects(string path, int backupDestinationObjectFlags)
     {
        return ProcessCallBack(
            delegate()
               {
                  var backupDestinationObjects = new List<ManagementServer.Agent.Service.AgentService.BackupDestinationObject>();

                  if (String.IsNullOrEmpty(path))
                  {
                      // filesOnly is true only when the flags equal BDOPF_FilesOnly exactly. Any
                      // value that combines it with other bits counts as false.
                      bool filesOnly = (backupDestinationObjectFlags == (int)ManagementServer.Common.BackupDestinationObject.ParameterFlags.BDOPF_FilesOnly);
                      callbackSupport.GetDeviceList(ref backupDestinationObjects, filesOnly);
                  }
                  else
                  {
                      var backupSourceObjects = new List<ManagementServer.Agent.Service.AgentService.BackupSourceObject>();

                      // The full flags value is handed to FindSubPaths, so any filtering below a
                      // path is up to the finder; only the *.nbd pattern is fixed here.
                      pathFinder.FindSubPaths(path, "*.nbd", ref backupSourceObjects, backupDestinationObjectFlags);

                      foreach (BackupSourceObject backupSourceObject in backupSourceObjects)
                      {
                          var backupDestinationObject = new BackupDestinationObject
                          {
                              Path = backupSourceObject.Path
                          };

                          if (backupSourceObject.Type == BackupSourceObjectType.Folder)
                          {
                              backupDestinationObject.Name = backupSourceObject.Name;
                              backupDestinationObject.HasChildren = true;
                          }
                          else
                          {
                              // For example, a file named Daily.nbd is shown as Daily, with
                              // HasChildren false and its full path kept in Path.
                              backupDestinationObject.Name = System.IO.Path.GetFileNameWithoutExtension(backupSourceObject.Name);
                              backupDestinationObject.HasChildren = false;
                          }
                          
                          backupDestinationObjects.Add(backupDestinationObject);
                      }
                  }

                  return backupDestinationObjects.ToArray();
               
               });
     }

     [Obsolete("This method is deprecated.  Use GetBackupJobs instead.", true)]
     string[] AgentService.IAgentServiceCallback.HandleGetBackupJobs()
     {
        // Any call that reaches this body gets NotImplementedException; GetBackupJobs is the
        // method that returns the job list.
        throw new NotImplementedException();
     }

     /// <summary>
     /// Unlike the destination listing, this uses the all-files pattern and returns the finder's
     /// objects as they are, folders and files alike.
     /// </summary>
     ManagementServer.Agent.Service.AgentService.BackupSourceObject[] AgentService.IAgentServiceCallback.HandleGetBackupSourceObjects(string path, int backupSourceObjectFlags)
     {
        return ProcessCallBack(
             delegate()
               {
                  var backupObjects = new List<ManagementServer.Agent.Service.AgentService.BackupSourceObject>();
               
                  pathFinder.FindSubPaths(path, "*.*", ref backupObjects, backupSourceObjectFlags);

                  return backupObjects.ToArray();
               });
     }

     string[] AgentService.IAgentServiceCallback.HandleGetClientBackupPolicies()
     {
        return ProcessCallBack(
          delegate()
             {
                var backupPolicies = new List<string>();

                // Returns the names of policies defined on the client; GetBackupJobs lists the
                // same names as convertible entries.
                policyManager.GetClientBackupPolicies(ref backupPolicies);

                return backupPolicies.ToArray();
                 
             });
     }

     ManagementServer.Agent.Service.AgentService.RestoreMedia[] AgentService.IAgentServiceCallback.HandleGetRestoreMediaList(ManagementServer.Agent.Service.AgentService.RestoreMedia restoreMedia)
     {
        return ProcessCallBack(
              delegate()
                 {
                    var restoreMediaList = new List<ManagementServer.Agent.Service.AgentService.RestoreMedia>();
                    // The given media item is passed along with the list to fill; the result is
                    // whatever GetRestoreMediaList adds.
                    callbackSupport.GetRestoreMediaList(ref restoreMediaList, restoreMedia);
                    return restoreMediaList.ToArray();
                 });
     }

     ManagementServer.Agent.Service.AgentService.BackupSourceObject[] AgentService.IAgentServiceCallback.HandleGetRestoreObjects(ManagementServer.Agent.Service.AgentService.RestoreMedia media, string sessionName, string path, string secretKey)
     {
        // Same busy test as ThrowIfBusy, but the BackupClientBusyFault raised here has no Message
        // set.
        if(callbackSupport.IsAgentBusy())
        {
            throw new FaultException<ManagementServer.Agent.Service.AgentService.BackupClientBusyFault>(new ManagementServer.Agent.Service.AgentService.BackupClientBusyFault());  
        }

        return
            ProcessCallBack(
               delegate()
                  {
                     var backupSourceObjects = new List<ManagementServer.Agent.Service.AgentService.BackupSourceObject>();
                     // The key arrives encrypted and is decrypted before being handed to
                     // GetRestoreObjects as the session password.
                     string encodingPassword = ManagementServer.Encryption.EncryptionUtility.Decrypt(secretKey);
                     callbackSupport.GetRestoreObjects(ref backupSourceObjects, media,sessionName, path, encodingPassword);
                     return backupSourceObjects.ToArray();
                  });
     }

     void AgentService.IAgentServiceCallback.HandleMessage(string message)
     {
     
     }

     /// <summary>
     /// The busy check comes first, so the backup service cannot be restarted while a job is in
     /// progress.
     /// </summary>
     bool AgentService.IAgentServiceCallback.HandleRestartBackupService()
     {
         ThrowIfBusy();
     
         try
         {
            return callbackSupport.RestartBackupService();
         }
         catch (Exception exception)
         {
            // Failures are logged and then reported as an AgentFault with the full exception text,
            // not through ProcessCallBack.
            logger.Error("Error restarting the backup service\n" + exception);

            throw new FaultException<ManagementServer.Agent.Service.AgentService.AgentFault>(new ManagementServer.Agent.Service.AgentService.AgentFault
			                  {
			                     AgentGuid = AgentServiceClientSingleton.Instance.AgentGuid, 
                                 Message = string.Format("An error occurred while attempting to restart the backup service.\n{0}", exception)
			                  });
         }
     }

     void AgentService.IAgentServiceCallback.HandleStartBackupJob(string jobName)
     {
      
       // Policy monitoring is refreshed before JobStart is called for the named job. This handler
       // makes no busy check.
       ProcessCallBack(
             delegate()
             {
                monitor.MonitorBackupPolicies();
                callbackSupport.JobStart(jobName);
                return Unit.Value;
             });
     }

     StartJobStatus AgentService.IAgentServiceCallback.HandleStartRestoreJob(RestorePolicy restorePolicy)
     {
        return
            ProcessCallBack(
              delegate()
                 {
                    // The restore policy goes straight to the backup client support object, and
                    // its StartJobStatus is returned as is.
                    return callbackSupport.StartRestoreJob(restorePolicy);
                 }); ;
     }

     [Obsolete("This method is deprecated.  Use StopJob instead.", true)]
     void AgentService.IAgentServiceCallback.HandleStopJob(long jobId)
     {
        throw new NotImplementedException();
     }

     bool AgentService.IAgentServiceCallback.HandleTestCredentials(string domainName, string userName, string encryptedPassword)
     {
        return
            ProcessCallBack(
               delegate()
                  {
                     // The password is decrypted only inside the delegate, so a decryption failure
                     // is also converted by ProcessCallBack.
                     string passwordToTest = ManagementServer.Encryption.EncryptionUtility.Decrypt(encryptedPassword);
                     return callbackSupport.TestCredentials(domainName, userName, passwordToTest);
                  });
     }

     bool AgentService.IAgentServiceCallback.HandleTestEmailSettings(BasePolicySettings settings)
     {
        return
            ProcessCallBack(
               delegate()
                  {
                     // Only the SMTP password is decrypted and passed separately. The settings
                     // object passed with it still holds the encrypted value.
                     string password = ManagementServer.Encryption.EncryptionUtility.Decrypt(settings.EmailSMTPPassword);
                     return callbackSupport.TestEmailSettings(settings, password);
                  });
     }

     ApplicationInformation AgentService.IAgentServiceCallback.HandleUpdateBackupClientLicense(string licenseKey)
     {
      try
      {
            // Only the license update is guarded. GetApplicationInformation runs after the try, so
            // a failure there is not converted into an AgentFault. The fault raised here carries
            // only the exception message.
            callbackSupport.UpdateClientLicense(licenseKey);
      }
      catch(Exception exception)
      {
        logger.Error("Error updating the client license.\n"+exception);
       
         throw new FaultException<ManagementServer.Agent.Service.AgentService.AgentFault>(new ManagementServer.Agent.Service.AgentService.AgentFault
                           {
                               AgentGuid = AgentServiceClientSingleton.Instance.AgentGuid, Message = string.Format("An error occurred while attempting to update the backup client license.\n{0}", exception.Message) 
                           });
      }
      return callbackSupport.GetApplicationInformation();
     
     }

     /// <summary>
     /// Mirrors HandleDeleteDevice: refused while busy, refused when devices are read-only, and
     /// only XSP and network devices are changed by deviceManager.
     /// </summary>
     ManagementServer.Agent.Service.AgentService.DeviceActionResult AgentService.IAgentServiceCallback.HandleUpdateDevice(ManagementServer.Agent.Service.AgentService.AgentDevice updatedDevice)
     {
        ThrowIfBusy();

         return
            ProcessCallBack(
               delegate()
               {
                  var retVal = new ManagementServer.Agent.Service.AgentService.DeviceActionResult
                                  {
		                                DeviceStatusType = ManagementServer.Common.DeviceStatusType.UpdateDeviceFailed
                                  };
                  
                  string readonlyErrorMessage = string.Empty;
                  
                  if(callbackSupport.AreDevicesReadOnly(ref readonlyErrorMessage))
                  {
                      retVal.DeviceStatus = readonlyErrorMessage;
                      return retVal;
                  }
                   
                  if (updatedDevice is AgentXspDevice)
                  {
                      retVal = deviceManager.UpdateDevice(ManagementServer.Common.Device.TypeEnum.SM_XSP_DEVICE, updatedDevice);
                  }
                  else if (updatedDevice is AgentNetworkDevice)
                  {
                     retVal = deviceManager.UpdateDevice(ManagementServer.Common.Device.TypeEnum.SM_NETWORK_DEVICE, updatedDevice);
                  }
                  else if (updatedDevice is AgentAmazonS3Device)
                  {
                      retVal.DeviceStatus = "Agent does not support modification of Amazon S3 device settings.";
                  }
                  else if (updatedDevice is AgentFtpDevice)
                  {
                      retVal.DeviceStatus = "Agent does not support modification of FTP device settings.";
                  }
                  else if (updatedDevice is AgentSystemDevice)
                  {
                      retVal.DeviceStatus = "Agent does not support modification of system device settings.";
                  }
                  else
                  {
                      retVal.DeviceStatus = "Unknown device type.";
                  }

                  return retVal;
               });
     }

     void AgentService.IAgentServiceCallback.Ping()
     {
        ProcessCallBack(
            delegate()
            {
               // Logs only when diagnostics are enabled on the singleton, with the local time in
               // short format. A ping otherwise has no effect beyond returning.
               if (AgentServiceClientSingleton.Instance.LogDiagnostics == true)
               {
                  logger.Information(string.Format("Ping was called from the Management Server at {0}", DateTime.Now.ToShortTimeString()));
               }
               
               return Unit.Value;
            });
     }

     Guid AgentService.IAgentServiceCallback.AddHypervisor(Hypervisor hypervisor, bool testConnection)
     {
        return
            ProcessCallBack(
               delegate()
                  {
                     // The map builds the engine object through hypervisorFactory.CreateHyperV or
                     // CreateVMware, depending on the contract subtype picked by Include.
                     HyperVisor alvonoHypervisor = mapper.Map<AgentService.Hypervisor, HyperVisor>(hypervisor);
                     // The password is decrypted on the mapped engine copy, so the contract object
                     // passed in keeps the encrypted value. UpdateHypervisor instead decrypts on
                     // the incoming object before mapping.
                     alvonoHypervisor.Password = ManagementServer.Encryption.EncryptionUtility.Decrypt(alvonoHypervisor.Password);
                     configuration.AddHypervisor(alvonoHypervisor, testConnection);
                     // The ID must hold a Guid string once AddHypervisor returns. Otherwise new
                     // Guid throws FormatException, which ProcessCallBack reports as a plain
                     // AgentFault.
                     return new Guid(alvonoHypervisor.ID);
                  });
     }

     ManagementServer.Agent.Service.AgentService.RestoreJob AgentService.IAgentServiceCallback.GetActiveRestoreJob()
     {
        return
            ProcessCallBack(
               delegate()
                  {
                     // GetRunningJobInfo fills the name and numeric id by ref. An empty name means
                     // nothing is running, and null is returned.
                     int runningJobId = 0;
                     string runningJobName = string.Empty;

                     callbackSupport.GetRunningJobInfo(ref runningJobName, ref runningJobId);

                     if(string.IsNullOrEmpty(runningJobName))
                     {
                         return null;
                     }

                     // Only two running job names are treated as restore jobs. The avdrestore case
                     // fills JobId, while the cmcrestore case below fills RunningJobId instead;
                     // every other running name returns null.
                     if (runningJobName == "avdrestore")
                     {
                        return new VMwareVirtualMachineFileLevelRestoreJob
                                  {
                                     JobId = runningJobId,
                                     Name = string.Empty,
                                     IsRunning = true,
                                     CanStop = true,
                                     CanDelete = false
                                  };
                     }
                    
                     if (runningJobName == "cmcrestore")
                     {
                       return new FileLevelRestoreJob
                            {
                                RunningJobId = runningJobId,
                                Name = string.Empty,
                                IsRunning = true,
                                CanStop = true,
                                CanDelete = false
                            };
                     }

                     return null;
               });
     }

     long AgentService.IAgentServiceCallback.AddJob(AgentService.Job job)
     {
      return
         ProcessCallBack(
            delegate
                {
                    // Adding and updating share AddOrUpdateJob. The true flag makes it add a new
                    // engine job and return the ID the engine assigned.
                    return AddOrUpdateJob(job,true);
                });

     }

     void AgentService.IAgentServiceCallback.DeleteHypervisor(Guid hypervisorId)
     {
      ProcessCallBack(
            delegate
            {
                // The object passed to RemoveHypervisor is always created as a HyperV hypervisor
                // and carries only the requested ID, whatever the type of the stored hypervisor.
                var alvonoHypervisor =  hypervisorFactory.CreateHyperV(configuration);
                alvonoHypervisor.ID = hypervisorId.ToString();

                configuration.RemoveHypervisor(alvonoHypervisor);
               return Unit.Value;
            });
     }

     void AgentService.IAgentServiceCallback.DeleteJob(long jobId)
     {
      ProcessCallBack(
       delegate()
        {
            // Matches on the hex form of jobId. SingleOrDefault throws InvalidOperationException
            // if two engine jobs match, and ProcessCallBack reports that as a plain AgentFault.
            IJob  alvonoJob = configuration.GetJobs()
                .SingleOrDefault(item => item.ID == jobId.ToHexString());

            if (alvonoJob == null)
            {
                throw new JobNotFoundException(jobId);
            }

            // The job is removed through the machine it belongs to, not through the configuration.
            alvonoJob.Machine.RemoveJob(alvonoJob);
            return Unit.Value;
        });
        
     }

     Hypervisor[] AgentService.IAgentServiceCallback.GetHypervisors()
     {
     return
        ProcessCallBack(
           delegate()
              {
                 // When virtualization is not enabled, nothing is read from the configuration and
                 // the request fails with VirtualizationNotPermittedException.
                 if (!configuration.IsVirtualizationEnabled)
                 {
                    throw new VirtualizationNotPermittedException();
                 }
                 // Each engine hypervisor comes out as its contract subtype through the Include
                 // rules set up in the constructor.
                 return mapper.Map < List < IHypervisor >, List < Hypervisor >>(configuration.GetHyperVisors()).ToArray();
              });
     }

     /// <summary>
     /// virtualObjectTypes is a flags set. Datastores are added only for VMware hypervisors. When
     /// VirtualMachine is requested, GetLiveMachines supplies the items, all kept if Folder is also
     /// requested and otherwise only machines. When only Folder is requested, GetFolders supplies
     /// them. For example, Datastore|VirtualMachine on a VMware host returns datastores followed by
     /// machines.
     /// </summary>
     AgentService.VirtualObject[] AgentService.IAgentServiceCallback.GetVirtualObjects(Guid hypervisorId, AgentService.VirtualObject parent, VirtualObjectTypes virtualObjectTypes)
     {
         return
             ProcessCallBack(
                delegate()
                   {
                       var retVal = new List<AgentService.VirtualObject>();
                       // The configuration supplies the hypervisor by string ID. It is then given
                       // the configuration before any query runs on it.
                       IHypervisor hypervisor = configuration.GetHypervisor(hypervisorId.ToString());
                       hypervisor.Configuration = configuration;

                       if ((virtualObjectTypes & VirtualObjectTypes.Datastore) == VirtualObjectTypes.Datastore && hypervisor is IVMwareHyperVisor)
                       {
                           List<DataStore> dataStores = ((IVMwareHyperVisor)hypervisor).GetDataStores();
                           retVal.AddRange(mapper.Map<List<DataStore>, List<VirtualDatastore>>(dataStores).Select(x => (AgentService.VirtualObject)x));
                       }

                       // parent becomes a backslash path through GetPath, such as DC1\VMs for a
                       // VMs folder under DC1. A null parent gives an empty string, meaning the
                       // top level.
                       var path = GetPath(parent);

                       if ((virtualObjectTypes & VirtualObjectTypes.VirtualMachine) == VirtualObjectTypes.VirtualMachine)
                       {
                           // Each engine object is cast to the base VirtualObject so the base map
                           // applies, and Include then yields the concrete contract type per
                           // element.
                           IEnumerable<AgentService.VirtualObject> virtualMachines = mapper.Map<IEnumerable<ALVONO.VirtualObject>, IEnumerable<AgentService.VirtualObject>>(hypervisor.GetLiveMachines(path).Select(x => x as ALVONO.VirtualObject));

                           if ((virtualObjectTypes & VirtualObjectTypes.Folder) == VirtualObjectTypes.Folder)
                           {
                               retVal.AddRange(virtualMachines);
                           }
                           else
                           {
                               // OfType keeps only contract VirtualMachine instances, so any
                               // non-machine item in the mapped sequence is dropped.
                               retVal.AddRange(virtualMachines.OfType<AgentService.VirtualMachine>().Select(x => (AgentService.VirtualObject)x));
                           }
                       }
                       else if ((virtualObjectTypes & VirtualObjectTypes.Folder) == VirtualObjectTypes.Folder)
                       {
                           List<Folder> folders = hypervisor.GetFolders(path);
                           // Reached only when Folder is requested without VirtualMachine.
                           retVal.AddRange(mapper.Map<List<Folder>, List<AgentService.VirtualObject>>(folders));
                       }

                       return retVal.ToArray();
                   });

     }

     ManagementServer.Agent.Service.AgentService.Job AgentService.IAgentServiceCallback.GetJob(long jobId)
     {
        return ProcessCallBack(
            delegate()
               {
                  // Each engine job's hex ID is parsed to a long and compared with jobId.
                  // DeleteJob compares in the other direction, by formatting jobId as hex.
                  IJob alvonoJob = configuration.GetJobs()
                     .SingleOrDefault(item => item.ID.HexToLong() == jobId);

                  if (alvonoJob == null)
                  {
                     throw new JobNotFoundException(jobId);
                  }

                  // LoadSettings runs before conversion. With isGetJobEnabled true, conversion
                  // reads run-as, schedule, retention and destination details from the job.
                  alvonoJob.LoadSettings();

                  var status = configuration.GetJobStatuses()
                     .SingleOrDefault(item => item.Key == alvonoJob.ID);

                  // SingleOrDefault over the dictionary returns a default pair with a null Key
                  // when no status exists. That case is mapped to None, which converts to a job
                  // that can start and cannot stop.
                  var statusSummary = status.Key == null ? ALVONO.Job.StatusSummaryEnum.None : status.Value;

                  return ConvertAlvonoJobToVirtualMachineBackupJob(alvonoJob, statusSummary, true);
               });
     }

     ManagementServer.Agent.Service.AgentService.BackupJob[] AgentService.IAgentServiceCallback.GetBackupJobs()
     {
      return ProcessCallBack(
       delegate()
       {
            // One running job is reported by the client, by name and number. Each entry below is
            // compared against that name to set its running state.
            int runningJobId = 0;

            string runningJobName = string.Empty;

            callbackSupport.GetRunningJobInfo(ref runningJobName, ref runningJobId);
        
            var backupJobs = new List<ManagementServer.Agent.Service.AgentService.BackupJob>();

            // Statuses are read once and looked up per job, instead of asking the configuration
            // for each job.
            Dictionary<string, ALVONO.Job.StatusSummaryEnum> alvonoJobStatuses = configuration.GetJobStatuses();

            foreach (IJob localAlvonoJob in configuration.GetJobs())
            {
                KeyValuePair<string, ALVONO.Job.StatusSummaryEnum> status =
                    alvonoJobStatuses.SingleOrDefault(item => item.Key == localAlvonoJob.ID);

                ALVONO.Job.StatusSummaryEnum statusSummary = status.Key == null
                                                            ? ALVONO.Job.StatusSummaryEnum.None
                                                            : status.Value;

                // false skips the schedule, run-as and destination details that only GetJob needs.
                ManagementServer.Agent.Service.AgentService.VirtualMachineBackupJob localBackupJob =
                    ConvertAlvonoJobToVirtualMachineBackupJob(localAlvonoJob, statusSummary, false);

                // An engine job counts as running when the running name equals
                // JobId.ToHexString(). In that case the flags set below override those derived
                // from the status summary.
                if (runningJobName == localBackupJob.JobId.ToHexString())
                {
                    localBackupJob.RunningJobId = runningJobId;
                    localBackupJob.IsRunning = true;
                    localBackupJob.CanStart = false;
                    localBackupJob.CanStop = true;
                }

                backupJobs.Add(localBackupJob);
            }
            
            // Server-managed policies keep their own Id, can be deleted, and are running only when
            // the running job name equals the policy name.
            foreach (var policyState in policyManager.GetPolicyStateList())
            {
                bool isRunning = (runningJobName == policyState.PolicyName);

                backupJobs.Add(new ManagementServer.Agent.Service.AgentService.BackupPolicy
                                {
                                    JobId = policyState.Id,
                                    RunningJobId = isRunning ? runningJobId : 0,
                                    Name = policyState.PolicyName,
                                    IsRunning = isRunning,
                                    CanStart = !isRunning,
                                    CanStop = isRunning,
                                    CanDelete = true
                                });

            }
            
            var clientPolicies = new List<string>();
            
            policyManager.GetClientBackupPolicies(ref clientPolicies);
            
            // Client-only policies have no server id, so JobId is 0. They are marked convertible
            // to a policy and not deletable.
            foreach (var clientPolicyName in clientPolicies)
            {
                var isRunning = (runningJobName == clientPolicyName);

                backupJobs.Add(new ManagementServer.Agent.Service.AgentService.BackupPolicy
                                {
                                    JobId = 0,
                                    RunningJobId = isRunning ? runningJobId : 0,
                                    Name = clientPolicyName,
                                    IsRunning = isRunning,
                                    CanStart = !isRunning,
                                    CanStop = isRunning,
                                    CanConvertToPolicy = true,
                                    CanDelete = false
                                });
            }
            
            return backupJobs.ToArray();
       });
    }

     void AgentService.IAgentServiceCallback.StartBackupJob(long backupJobId)
     {
        ProcessCallBack(
          delegate()
             {
                 // Looked up the same way as in GetJob. A missing id raises the not-found
                 // exception, which ProcessCallBack converts.
                 IJob alvonoJob = configuration.GetJobs()
                    .SingleOrDefault(item => item.ID.HexToLong() == backupJobId);

                 if (alvonoJob == null)
                 {
                    throw new JobNotFoundException(backupJobId);
                 }

                 alvonoJob.Start();

                return Unit.Value;
             });

     }

     /// <summary>
     /// Builds a single-file restore engine job from the contract restore job and starts it through
     /// Restore. It then polls for a running job for up to 3000 ms and checks that job's ID against
     /// the one Restore returned. The running job's name, parsed from hex, is the value returned.
     /// </summary>
     long AgentService.IAgentServiceCallback.StartRestoreJob(ManagementServer.Agent.Service.AgentService.RestoreJob restoreJob)
     {
        return
            ProcessCallBack(
               delegate()
                  {
                      ISingleFileRestorableBackupJob job = null;
                      string destinationDcName = string.Empty;
                      string destinationFolder = string.Empty;
                      // destinationStore has no initial value. Each supported branch assigns it,
                      // and the unsupported branch throws, so the compiler accepts its use later.
                      string destinationStore;

                     if (restoreJob is HyperVVirtualMachineFileLevelRestoreJob)
                     {
                        var destination = (HyperVVirtualMachineFileLevelRestoreDestination)((HyperVVirtualMachineFileLevelRestoreJob)restoreJob).Destination;

                        VirtualMachineFileLevelRestoreSource sourceSnapshot = ((HyperVVirtualMachineFileLevelRestoreJob) restoreJob).Source;

                        // The source job is the engine job whose history has an entry with DataId
                        // equal to the backup job id without braces. SingleOrDefault throws if two
                        // jobs share that entry.
                        IJob alvonoJob = configuration.GetJobs().SingleOrDefault(x => x.GetHistory().Any(p => p.DataId == sourceSnapshot.BackupJobId.ToStringWithoutCurlyBraces()));
                        if (alvonoJob == null)
                        {
                            // This is the engine JobNotFoundException, which ProcessCallBack maps
                            // to a JobNotFoundFault. The id it carries has neither braces nor
                            // hyphens.
                            throw new ALVONO.Exceptions.JobNotFoundException(sourceSnapshot.BackupJobId.ToStringWithoutCurlyBracesAndHyphens());
                        }                        
                         
                        // Job id, source path and machine id must be obtained from the existing list of jobs.
                        job = jobFactory.CreateHyperVSFRB(settingsFactory.CreateSettings());
                        // The new job takes the backup job id as its ID. Only the machine ID and
                        // name come from the existing job; the path comes from the snapshot.
                        job.ID = sourceSnapshot.BackupJobId.ToStringWithoutCurlyBraces();
                        HyperVMachine machine = virtualMachineFactory.CreateHyperVMachine(configuration);
                        machine.ID = alvonoJob.Machine.ID; 
                        machine.Path = sourceSnapshot.Path.Path;
                        machine.Name = alvonoJob.Name;
                        // The target hypervisor is described by the request's address, user and
                        // password, not looked up in the configuration. It is marked as not local.
                        HyperVisor hypervisor = hypervisorFactory.CreateHyperV(configuration);
                        hypervisor.ID = destination.Hypervisor.HypervisorId.ToStringWithoutCurlyBraces();
                        hypervisor.Address = destination.Hypervisor.Address;
                        hypervisor.User = destination.Hypervisor.UserName;
                        hypervisor.Password = destination.Hypervisor.Password;
                        hypervisor.IsLocal = false;
                        machine.HyperVisor = hypervisor;
                        job.Machine = machine;
                        // Destination on the engine job holds the snapshot path, while the VHD
                        // folder of the request goes into destinationStore for Restore.
                        job.Destination = sourceSnapshot.Path.Path;
                        destinationStore = destination.VhdFolderPath;
                     }
                     else if (restoreJob is VMwareVirtualMachineFileLevelRestoreJob)
                     {
                        // With as, a destination of another type leaves destination null. The job
                        // is then never created, and the method later throws "Restore job was not
                        // created".
                        var destination = ((VMwareVirtualMachineFileLevelRestoreJob)restoreJob).Destination as VMwareVirtualMachineFileLevelRestoreDestination;
                         VirtualMachineFileLevelRestoreSource sourceSnapshot = ((VMwareVirtualMachineFileLevelRestoreJob) restoreJob).Source;

                        if (destination != null)
                        {
                            // The datacenter is the first path segment, and only when the path has
                            // a backslash. For example, DC1\VMs\Prod gives DC1 as the datacenter
                            // and VMs\Prod as the folder, while a bare DC1 leaves both empty.
                            string folderPath = GetPath(destination.VirtualDatacenterFolderPath);
                            char[] slashSeparator = new char[] {'\\'};
                            if (folderPath.IndexOf(new string(slashSeparator), StringComparison.Ordinal) != -1)
                            {
                                destinationDcName =
                                    folderPath.Split(slashSeparator).ToList().First();
                            }

                            // With ignoreParent, GetPath drops the outermost ancestor, which is
                            // the datacenter just taken from the front.
                            destinationFolder = GetPath(destination.VirtualDatacenterFolderPath, true);
                        }
                        
                        IJob alvonoJob = configuration.GetJobs().SingleOrDefault(x => x.GetHistory().Any(p => p.DataId == sourceSnapshot.BackupJobId.ToStringWithoutCurlyBraces())); 
                        if (alvonoJob == null)
                        {
                            throw new ALVONO.Exceptions.JobNotFoundException(sourceSnapshot.BackupJobId.ToStringWithoutCurlyBracesAndHyphens());
                        }                        

                        if (destination != null)
                        {
                            // As in the HyperV branch, the machine ID comes from the job found by
                            // history, and the target hypervisor's details come from the request.
                            job = jobFactory.CreateVMwareSFRB(settingsFactory.CreateSettings());
                            job.ID = sourceSnapshot.BackupJobId.ToStringWithoutCurlyBraces();

                            // Source path and machine id must be obtained from the existing list of jobs.
                            VMwareMachine machine = virtualMachineFactory.CreateVMwareMachine(configuration);
                            machine.ID = alvonoJob.Machine.ID; 
                            VMwareHyperVisor hypervisor = hypervisorFactory.CreateVMware(configuration);
                            hypervisor.ID = destination.Hypervisor.HypervisorId.ToStringWithoutCurlyBraces();
                            hypervisor.Address = destination.Hypervisor.Address;
                            hypervisor.User = destination.Hypervisor.UserName;
                            hypervisor.Password = destination.Hypervisor.Password;
                            machine.HyperVisor = hypervisor;
                            job.Machine = machine;
                            job.Destination = sourceSnapshot.Path.Path;
                        }
                        destinationStore = ((VMwareVirtualMachineFileLevelRestoreDestination)((VMwareVirtualMachineFileLevelRestoreJob)restoreJob).Destination).VirtualDatastoreName; 
                     }
                     else
                     {
                         throw new NotSupportedException(string.Format("Restore Job type: {0}", restoreJob.GetType()));
                     }

                     // Both supported job types derive from VirtualMachineFileLevelRestoreJob; any
                     // other type has already been rejected above.
                     var vmRestorejob = restoreJob as VirtualMachineFileLevelRestoreJob;

                     ALVONO.Credentials runAs;

                     // RunAsCurrentUser becomes CredentialsAsLoggedIn. RunAsSpecifiedUser becomes
                     // specified-user credentials whose user part is applied through
                     // FromDomainAndUserFormat. Any other type is rejected with
                     // NotSupportedException.
                     if(vmRestorejob.RunAs is RunAsCurrentUser)
                     {
                        runAs = new CredentialsAsLoggedIn();
                     }
                     else if (vmRestorejob.RunAs is RunAsSpecifiedUser)
                     {
                        runAs = new ALVONO.CredentialsAsSpecifiedUser
                        {

                            Password = ((RunAsSpecifiedUser) vmRestorejob.RunAs).Password,
                        };
                        
                        ((ALVONO.CredentialsAsSpecifiedUser)runAs).FromDomainAndUserFormat(((RunAsSpecifiedUser)vmRestorejob.RunAs).UserName);
                     }
                     else
                     {
                         throw new NotSupportedException(string.Format("RunAs type: {0}", vmRestorejob.RunAs.GetType()));
                     }

                     // A blank CredentialsAsSpecifiedUser is passed to Restore as the act-as
                     // credentials.
                     ALVONO.Credentials actAsSpecifiedUser = new ALVONO.CredentialsAsSpecifiedUser();
                     
                     if (job == null)
                     {
                      throw new Exception("Restore job was not created");
                     }

                     // Restore receives the datastore, datacenter and folder computed above, and
                     // returns the ID the engine expects the new running job to have.
                     string expectedJobId = job.Restore(job.Machine.HyperVisor, vmRestorejob.Source.BackupJobId.ToStringWithoutCurlyBraces(),
                         runAs, actAsSpecifiedUser, vmRestorejob.Destination.VirtualMachineName,
                         restoreJob.Name, destinationStore, destinationDcName, destinationFolder);
                     // UtcNow keeps the elapsed time free of daylight-saving jumps in local time.
                     DateTime startTime = DateTime.UtcNow;

                     string jobId;
                     string name;
                     do
                     {
                         // Polls until GetRunningJob reports a name. Once 3000 ms have passed
                         // since the start, RestoreJobIdDeterminationTimeoutException ends the
                         // wait.
                         configuration.GetRunningJob(out name, out jobId);
                         DateTime currentTime = DateTime.UtcNow;
                         TimeSpan diff = currentTime.Subtract(startTime);
                         double diffInMilliseconds = diff.TotalMilliseconds;

                         if (diffInMilliseconds >= 3000)
                         {
                             throw new RestoreJobIdDeterminationTimeoutException();
                         }

                     } while (name == null);

                     // The IDs are compared ordinally and ignoring case, so the hex strings ab12
                     // and AB12 count as equal.
                     if (string.Compare(expectedJobId, jobId, StringComparison.OrdinalIgnoreCase) != 0)
                     {
                         throw new RestoreJobIdMismatchException(expectedJobId, jobId);
                     }
                    
                     // The running job's name is the hex job id. For example, a name of 1f comes
                     // back to the server as 31.
                     return name.HexToLong();
                  });
     }

     void AgentService.IAgentServiceCallback.StopJob(long runningBackupJobId)
     {
      ProcessCallBack(
         delegate()
            {
                var runningJobName = string.Empty;
                var runningBackupJobIdActual = 0;

                // The running name and numeric id come from the client and are compared against
                // the requested id below.
                callbackSupport.GetRunningJobInfo(ref runningJobName, ref runningBackupJobIdActual);

                // If the id maps to a policy name, only a running name equal to that name counts
                // as a match. Otherwise a running name equal to the id's hex form, or a running
                // numeric id equal to it, counts. For example, with no policy name, a running id
                // of 42 and a request for 42, the third branch matches.
                var membershipJobPolicyName = callbackSupport.JobIdToName(runningBackupJobId);

                var actualJobStopped = false;

                if (!string.IsNullOrEmpty(membershipJobPolicyName))
                {
                    if (runningJobName == membershipJobPolicyName)
                    {
                        actualJobStopped = true;
                    }
                }
                else if (runningJobName == runningBackupJobId.ToHexString())
                {
                    actualJobStopped = true;
                }
                else if (runningBackupJobIdActual == runningBackupJobId)
                {
                    actualJobStopped = true;
                }

                if (actualJobStopped)
                {
                    callbackSupport.JobStop();

                    // The stop is reported to the server, stamped with local time, only while the
                    // singleton has a positive ActiveMapId.
                    if (AgentServiceClientSingleton.Instance.ActiveMapId > 0)
                    {
                        AgentServiceClientSingleton.Instance.ReportJobStopped(DateTime.Now);
                    }
                }
                else
                {
                    // Nothing is stopped when the id does not match the running job; the not-found
                    // exception is raised instead.
                    throw new JobNotFoundException(runningBackupJobId);
                }

                return Unit.Value;
            });
     }

     void AgentService.IAgentServiceCallback.UpdateHypervisor(Hypervisor hypervisor)
     {
        ProcessCallBack(
            delegate()
               {
                  // The password is decrypted on the parameter object itself before mapping, so
                  // the engine copy made by the map receives the plain value.
                  hypervisor.Password = ManagementServer.Encryption.EncryptionUtility.Decrypt(hypervisor.Password);
                  HyperVisor alvonoHypervisor = mapper.Map<AgentService.Hypervisor, HyperVisor>(hypervisor);
                  configuration.UpdateHypervisor(alvonoHypervisor);
                   return Unit.Value;
               });

     }

     void AgentService.IAgentServiceCallback.UpdateJob(ManagementServer.Agent.Service.AgentService.Job job)
     {
        ProcessCallBack(
         delegate()
            {
               // Passing false makes AddOrUpdateJob use job.JobId as the engine ID and update the
               // existing job. The returned id is discarded.
               AddOrUpdateJob(job,false);
               return Unit.Value;
            });

     }
        #endregion

     #region Private Method

     /// <summary>
     /// Picks the contract job class from the engine job's runtime type and sets identity and state
     /// flags from the status. It then builds the source machine. When isGetJobEnabled is true, it
     /// adds run-as, trigger and, for file-level jobs, retention, destination and backup mode.
     /// Replication jobs always get a destination hypervisor id and a snapshot count. GetBackupJobs
     /// passes false and GetJob passes true.
     /// </summary>
     private VirtualMachineBackupJob ConvertAlvonoJobToVirtualMachineBackupJob(IJob alvonoJob, ALVONO.Job.StatusSummaryEnum status, bool isGetJobEnabled)
     {
         char[] slashSeparator = new char[] {'\\'};
         ALVONO.VMwareMachine vmMachine = null;
         bool changeBlockTracking = false;
         VirtualMachineBackupJob localBackupJob;

         // The checks run in order, and a job type not listed is rejected with
         // NotSupportedException before any field is set.
         if (alvonoJob is IHyperVReplication)
         {
             localBackupJob = new HyperVVirtualMachineReplicationBackupJob();
         }
         else if (alvonoJob is ALVONO.VMwareReplication)
         {
             localBackupJob = new VMwareVirtualMachineReplicationBackupJob();
             if (isGetJobEnabled)
             {
                 // The VMware machine is kept only for full-detail reads. Change block tracking is
                 // therefore queried only when a single job is fetched, and stays false in list
                 // results.
                 vmMachine = alvonoJob.Machine as ALVONO.VMwareMachine;
             }
         }
         else if (alvonoJob is HyperVSFRB)
         {
             localBackupJob = new HyperVVirtualMachineFileLevelBackupJob();
         }
         else if (alvonoJob is ALVONO.VMwareSFRB)
         {
             localBackupJob = new VMwareVirtualMachineFileLevelBackupJob();
             if (isGetJobEnabled)
             {
                 vmMachine = alvonoJob.Machine as ALVONO.VMwareMachine;
             }
         }
         else
         {
            throw new NotSupportedException(string.Format("Job type = {0}", alvonoJob.GetType()));
         }

         if(vmMachine != null)
         {
             changeBlockTracking = vmMachine.GetChangeBlockTracking();
         }
            
         // Engine IDs are hex strings; for example, an ID of ff becomes JobId 255.
         localBackupJob.JobId = alvonoJob.ID.HexToLong();
         localBackupJob.Name = alvonoJob.Name;
         localBackupJob.CanConvertToPolicy = false;
         // The three flags follow from a single test. Running gives IsRunning true, CanStart false
         // and CanStop true, and every other status gives the reverse. CanDelete is always true
         // here.
         localBackupJob.IsRunning = (status == ALVONO.Job.StatusSummaryEnum.Running);
         localBackupJob.CanStart = !(status == ALVONO.Job.StatusSummaryEnum.Running);
         localBackupJob.CanDelete = true;
         localBackupJob.CanStop = (status == ALVONO.Job.StatusSummaryEnum.Running);

         // Both machine and hypervisor IDs must be Guid strings, or new Guid throws
         // FormatException. Only the VMware source carries the change block tracking value.
         if (alvonoJob is ALVONO.VMwareReplication || alvonoJob is ALVONO.VMwareSFRB)
         {
             localBackupJob.Source = new VMwareVirtualMachine
                                         {
                                             HypervisorId = new Guid(alvonoJob.Machine.HyperVisor.ID),
                                             VirtualMachineId = new Guid(alvonoJob.Machine.ID),
                                             Name = alvonoJob.Machine.Name,
                                             EnableChangeBlockTracking = changeBlockTracking
                                         };
         }
         else
         {
             localBackupJob.Source = new HyperVVirtualMachine
                                         {
                                             HypervisorId = new Guid(alvonoJob.Machine.HyperVisor.ID),
                                             VirtualMachineId = new Guid(alvonoJob.Machine.ID),
                                             Name = alvonoJob.Machine.Name
                                         };
         }

         if (isGetJobEnabled)
         {
             // A null RunAs leaves the contract RunAs unset. An unknown credential type also
             // leaves it unset, because no else branch exists.
             if (alvonoJob.RunAs != null)
             {
                 if (alvonoJob.RunAs is ALVONO.CredentialsAsLoggedIn)
                 {
                     localBackupJob.RunAs = new RunAsCurrentUser();
                 }
                 else if (alvonoJob.RunAs is ALVONO.CredentialsAsSpecifiedUser)
                 {
                     ALVONO.CredentialsAsSpecifiedUser runAsUser = ((ALVONO.CredentialsAsSpecifiedUser) alvonoJob.RunAs);

                     var domainAndUser = runAsUser.DomainAndUser;

                     string domainName = string.Empty;
                     // Splits at the first backslash. For example, CORP\backup gives Domain CORP
                     // and UserName backup, while a value with no backslash gives an empty Domain
                     // and the whole value as the user.
                     int    domainPos = domainAndUser.IndexOf("\\", StringComparison.Ordinal);

                     string userName;
                     if (domainPos == -1)
                     {
                         userName = domainAndUser;
                     }
                     else
                     {
                         domainName = domainAndUser.Substring(0, domainPos);
                         userName = domainAndUser.Substring(domainPos + 1);
                     }

                     localBackupJob.RunAs = new RunAsSpecifiedUser
                                                {
                                                    Domain = domainName,
                                                    UserName = userName,
                                                    Password = runAsUser.Password
                                                };
                 }
             }

             Schedule alvonoTrigger = alvonoJob.GetSchedule();

             if (alvonoTrigger == null)
             {
                 // No schedule becomes NoTrigger. AddOrUpdateJob reads NoTrigger as "remove any
                 // existing schedule", so a read followed by a write keeps the job unscheduled.
                 localBackupJob.Trigger = new NoTrigger();
             }
             else
             {
                 switch (alvonoTrigger.RepeatType)
                 {
                     // Run-once and run-now both become OneTimeTrigger. AddOrUpdateJob writes
                     // OneTimeTrigger back as SM_RUN_ONCE, so a run-now schedule comes back as
                     // run-once after a round trip.
                     case Schedule.RepeatTypeEnum.SM_RUN_ONCE:
                     case Schedule.RepeatTypeEnum.SM_RUN_NOW:
                         localBackupJob.Trigger = new OneTimeTrigger
                                                      {
                                                          StartDateTime = alvonoTrigger.StartDateTime
                                                      };
                         break;
                     case Schedule.RepeatTypeEnum.SM_RUN_MINUTE:
                         localBackupJob.Trigger = new MinutesAndSecondsTrigger
                                                      {
                                                          StartDateTime = alvonoTrigger.StartDateTime,
                                                          Seconds = alvonoTrigger.IntervalSeconds,
                                                          Minutes = alvonoTrigger.IntervalMinutes
                                                      };
                         break;
                     case Schedule.RepeatTypeEnum.SM_RUN_HOURLY:
                         localBackupJob.Trigger = new HourlyTrigger
                                                      {
                                                          StartDateTime = alvonoTrigger.StartDateTime,
                                                          Hours = alvonoTrigger.IntervalHours
                                                      };
                         break;
                     case Schedule.RepeatTypeEnum.SM_RUN_DAILY:

                         // Packs the seven-entry mask, with index 0 first, into bits 1 through 64.
                         // For example, a mask that is non-zero only at indexes 1 and 5 gives 2|32
                         // = 34. AddOrUpdateJob unpacks the bits in the same order, Sunday first.
                         var dayOfWeek =
                             (byte)
                             (((alvonoTrigger.DayOfWeekMask[0] == 0) ? 0 : 1) |
                              ((alvonoTrigger.DayOfWeekMask[1] == 0) ? 0 : 2) |
                              ((alvonoTrigger.DayOfWeekMask[2] == 0) ? 0 : 4) |
                              ((alvonoTrigger.DayOfWeekMask[3] == 0) ? 0 : 8) |
                              ((alvonoTrigger.DayOfWeekMask[4] == 0) ? 0 : 16) |
                              ((alvonoTrigger.DayOfWeekMask[5] == 0) ? 0 : 32) |
                              ((alvonoTrigger.DayOfWeekMask[6] == 0) ? 0 : 64));

                         // The packed byte is cast straight to DaysOfWeek, so its bit values must
                         // match that enum's Sunday-to-Saturday flags.
                         localBackupJob.Trigger = new DailyTrigger
                                                      {
                                                          StartDateTime = alvonoTrigger.StartDateTime,
                                                          Days = alvonoTrigger.IntervalDays,
                                                          DaysOfWeek = (DaysOfWeek) dayOfWeek
                                                      };
                         break;
                     case Schedule.RepeatTypeEnum.SM_RUN_WEEKLY:
                         localBackupJob.Trigger = new WeeklyTrigger
                                                      {
                                                          StartDateTime = alvonoTrigger.StartDateTime,
                                                          Weeks = alvonoTrigger.IntervalWeeks
                                                      };
                         break;
                     case Schedule.RepeatTypeEnum.SM_RUN_MONTHLY:
                         localBackupJob.Trigger = new MonthlyTrigger
                                                      {
                                                          StartDateTime = alvonoTrigger.StartDateTime,
                                                          DayOfMonth = (byte) alvonoTrigger.IntervalMonthDays,
                                                          Months = alvonoTrigger.IntervalMonths
                                                      };
                         break;
                     default:
                         // A repeat type not listed here fails the whole GetJob call instead of
                         // returning the job without a trigger.
                         throw new NotSupportedException(string.Format("schedule's repeat type = {0}", alvonoTrigger.RepeatType));
                 }
             }
         }

         if (localBackupJob is VirtualMachineReplicationBackupJob)
         {
             var localReplicationBackupJob =
                 localBackupJob as VirtualMachineReplicationBackupJob;
             var replication = alvonoJob as IReplication;
             // Every replication job gets a destination with only the hypervisor id. Guid.Parse
             // throws if the stored ID is not a Guid string.
             localReplicationBackupJob.Destination = new VirtualMachineReplicationBackupDestination
                                                         {
                                                             HypervisorId = Guid.Parse(replication.Destination.ID)
                                                         };

             if (alvonoJob is ALVONO.VMwareReplication & isGetJobEnabled)
             {
                 ALVONO.VMwareReplication replicationJob =  alvonoJob as ALVONO.VMwareReplication;

                 if (replicationJob != null)
                 {

                     var destination = new VMwareVirtualMachineReplicationBackupDestination
                                           {
                                               HypervisorId = new Guid(replicationJob.Destination.ID)
                                           };

                     VirtualFolder path = null;
                     // The target path is rebuilt as datacenter, backslash, folder, and written
                     // back into the engine job's TargetFolder. For example, DC1 and VMs\Prod give
                     // DC1\VMs\Prod.
                     replicationJob.TargetFolder = String.Format("{0}{1}{2}", replicationJob.TargetDataCenter,new string( slashSeparator), replicationJob.TargetFolder);

                     if (replicationJob.TargetFolder != null)
                     {
                         // The segments are reversed so the leaf comes first. For example,
                         // DC1\VMs\Prod becomes [Prod, VMs, DC1], and
                         // BuildVirtualObjectFromStringPath makes Prod the node, with DC1 as its
                         // outermost parent.
                         path = BuildVirtualObjectFromStringPath(replicationJob.TargetFolder.Split(slashSeparator).Reverse().ToList());
                     }

                     replication.Destination = hypervisorFactory.CreateVMware(configuration);
                     replication.Destination.ID = destination.HypervisorId.ToStringWithoutCurlyBraces();
                     replication = replicationJob;

                     // This replaces the plain destination set above with the VMware form, adding
                     // the folder path, target name and datastore.
                     localBackupJob.Destination = new VMwareVirtualMachineReplicationBackupDestination
                                                      {
                                                          VirtualDatacenterFolderPath = path,
                                                          VirtualMachineName = ((ALVONO.VMwareReplication) alvonoJob).TargetName,
                                                          VirtualDatastoreName = ((ALVONO.VMwareReplication) alvonoJob).TargetDatastore,
                                                          HypervisorId = destination.HypervisorId
                                                      };
                 }
             }

             // The snapshot count is set for every replication job, whatever the detail level.
             localReplicationBackupJob.KeepNumberOfRecoverySnapshots = replication.SnapshotsKept;
         }
         else if (isGetJobEnabled)
         {
             // File-level details are read only on full-detail calls. The retention, destination
             // and mode below stay unset in list results.
             VirtualMachineFileLevelBackupJob localFileLevelBackupJob = localBackupJob as VirtualMachineFileLevelBackupJob;

             var itemAlvonoJob = alvonoJob as ALVONO.SFRB;

             if (itemAlvonoJob != null)
             {
                 switch (itemAlvonoJob.RetentionType)
                 {
                     case ALVONO.SFRB.RetentionTypeEnum.None:
                         // Each engine retention kind maps to one policy class: None keeps all,
                         // Days deletes older backups, and Generations keeps a fixed number of
                         // recent backups.
                         localFileLevelBackupJob.RetentionPolicy = new KeepAllBackups();
                         break;
                     case ALVONO.SFRB.RetentionTypeEnum.Days:
                         localFileLevelBackupJob.RetentionPolicy = new DeleteOlderBackups
                                                                       {
                                                                           TimeSpan =
                                                                               TimeSpan.FromDays(itemAlvonoJob.DaysKept)
                                                                       };
                         break;
                     case ALVONO.SFRB.RetentionTypeEnum.Generations:
                         localFileLevelBackupJob.RetentionPolicy = new KeepTheMostRecentNumberOfBackups
                                                                       {
                                                                           NumberOfBackups =
                                                                               itemAlvonoJob.GenerationsKept
                                                                       };
                         break;
                     default:
                         throw new NotSupportedException(string.Format("retention type = {0}", itemAlvonoJob.RetentionType));
                 }
                  
                 var destination = new VirtualMachineFileLevelBackupDestination();

                 string destinationSummary = itemAlvonoJob.Destination;

                 // When Destination is null, DestinationSummary is used instead; the null test is
                 // on the engine property, not on the local copy.
                 if (itemAlvonoJob.Destination == null)
                 {
                     destinationSummary = itemAlvonoJob.DestinationSummary;
                 }


                 // A path starting with two backslashes is a UNC share and is paired with the
                 // device credentials; for example, \\server\share becomes a NetworkPath, while
                 // D:\Backups becomes a LocalPath with no credentials.
                 if (destinationSummary.StartsWith("\\\\"))
                 {
                     destination.Path = new NetworkPath
                                            {
                                                Path = destinationSummary,
                                                UserName = itemAlvonoJob.DeviceCredentials.DomainAndUser,
                                                Password = itemAlvonoJob.DeviceCredentials.Password
                                            };
                 }
                 else
                 {
                     destination.Path = new LocalPath
                                            {
                                                Path = destinationSummary
                                            };
                 }

                 localFileLevelBackupJob.Destination = destination;

                 // A backup mode not listed here fails the call with NotSupportedException, as
                 // with retention.
                 switch (itemAlvonoJob.BackupMode)
                 {
                     case ALVONO.SFRB.BackupModeEnum.Full:
                         localFileLevelBackupJob.Type = VirtualMachineFileLevelBackupType.Full;
                         break;
                     case ALVONO.SFRB.BackupModeEnum.Differential:
                         localFileLevelBackupJob.Type = VirtualMachineFileLevelBackupType.Differential;
                         break;
                     case ALVONO.SFRB.BackupModeEnum.Incremental:
                         localFileLevelBackupJob.Type = VirtualMachineFileLevelBackupType.Incremental;
                         break;
                     default:
                         throw new NotSupportedException(string.Format("backup mode = {0}", itemAlvonoJob.BackupMode));
                 }
             }
         }

         return localBackupJob;
      }

     /// <summary>
     /// Builds a new engine job and machine matching the contract job type and fills in the
     /// machine, hypervisor, run-as, and the replication or file-level settings. It then adds the
     /// job to the machine (isAdd) or updates the existing one under JobId, and finally creates,
     /// updates or removes the schedule. Hypervisor connection details come from the configured
     /// hypervisor with the same ID, not from the request. The engine ID is written into job.JobId
     /// and returned.
     /// </summary>
     private long AddOrUpdateJob(AgentService.Job job, bool isAdd)
     {
        ALVONO.Job alvonoJob;
        Machine machine;

        // The contract type decides both the engine job kind and the machine kind; an unlisted
        // type is rejected before anything is stored.
        if (job is HyperVVirtualMachineReplicationBackupJob)
        {
            alvonoJob = jobFactory.CreateHyperVReplication(settingsFactory.CreateSettings());
            machine = virtualMachineFactory.CreateHyperVMachine(configuration);
        }
        else if (job is VMwareVirtualMachineReplicationBackupJob)
        {
            alvonoJob = jobFactory.CreateVMwareReplication(settingsFactory.CreateSettings());
            machine = virtualMachineFactory.CreateVMwareMachine(configuration);
        }
        else if (job is HyperVVirtualMachineFileLevelBackupJob)
        {
            alvonoJob = jobFactory.CreateHyperVSFRB(settingsFactory.CreateSettings());
            machine = virtualMachineFactory.CreateHyperVMachine(configuration);
        }
         else if (job is VMwareVirtualMachineFileLevelBackupJob)
        {
            alvonoJob = jobFactory.CreateVMwareSFRB(settingsFactory.CreateSettings());
            machine = virtualMachineFactory.CreateVMwareMachine(configuration);
        }
        else
        {
            throw new NotSupportedException(string.Format("Job type: {0}", job.GetType()));
        }

        // The cast is valid for all four accepted types, which all derive from
        // VirtualMachineBackupJob.
        var vmJob = (VirtualMachineBackupJob) job;

        // The hypervisor kind follows the source machine's contract type. VMware machine IDs keep
        // the case of the incoming Guid text, while HyperV IDs are upper-cased.
        if (vmJob.Source is ManagementServer.Agent.Service.AgentService.VMwareVirtualMachine)
        {
            machine.HyperVisor = hypervisorFactory.CreateVMware(configuration);
            machine.ID = vmJob.Source.VirtualMachineId.ToStringWithoutCurlyBraces();
        }
        else
        {
            // Use upper case here is because the string will not be converted to upper case. 
            machine.HyperVisor = hypervisorFactory.CreateHyperV(configuration);
            machine.ID = vmJob.Source.VirtualMachineId.ToStringWithoutCurlyBraces().ToUpper();
        }

        machine.Name = vmJob.Source.Name;

        machine.HyperVisor.Configuration = configuration;
        // Braces are removed from the hypervisor Guid so the ID matches the form the configuration
        // stores.
        machine.HyperVisor.ID = vmJob.Source.HypervisorId.ToStringWithoutCurlyBraces();

        // The configured hypervisor with this ID supplies the address, name, user and password, so
        // the request cannot override them.
        IHypervisor hypervisor = configuration.GetHypervisor(machine.HyperVisor.ID);

        machine.HyperVisor.Address = hypervisor.Address;

        machine.HyperVisor.Name = hypervisor.Name;
        
        machine.HyperVisor.User = hypervisor.User;
        
        machine.HyperVisor.Password = hypervisor.Password;

        // Any RunAs other than RunAsCurrentUser is cast to RunAsSpecifiedUser. Another type throws
        // InvalidCastException, which ProcessCallBack reports as a plain AgentFault.
        if (job.RunAs is RunAsCurrentUser)
        {
            alvonoJob.RunAs = new CredentialsAsLoggedIn();
        }
        else
        {
            var   runAsSpecifiedUser = (RunAsSpecifiedUser) vmJob.RunAs;
            // The run-as password arrives encrypted and is stored decrypted.
            // ConvertAlvonoJobToVirtualMachineBackupJob later hands the stored value back as is.
            alvonoJob.RunAs = new CredentialsAsSpecifiedUser
                               {
                                   Domain = runAsSpecifiedUser.Domain,
                                   Password =
                                       ManagementServer.Encryption.EncryptionUtility.Decrypt(runAsSpecifiedUser.Password)
                               };

            ((CredentialsAsSpecifiedUser) alvonoJob.RunAs).FromDomainAndUserFormat(runAsSpecifiedUser.UserName);
        }
        
        if (job is VirtualMachineReplicationBackupJob)
        {
            IReplication alvonoReplication = alvonoJob as IReplication;
           
            if (alvonoJob is ALVONO.VMwareReplication)
            {
                char[] slashSeparator = new char[] {'\\'};

                ALVONO.VMwareReplication alvonoVmwareReplication = alvonoJob as ALVONO.VMwareReplication;

                var jobDestination = (VMwareVirtualMachineReplicationBackupDestination)((VMwareVirtualMachineReplicationBackupJob) job).Destination;

                // Built without ignoreParent, so the first segment is the datacenter. For example,
                // DC1\VMs gives DC1.
                var folderPath = GetPath(jobDestination.VirtualDatacenterFolderPath);


                // If there's more than one entry in the string array, that means there
                // really is a 'Folder' specified.
                if (folderPath.IndexOf(new string(slashSeparator), StringComparison.Ordinal) != -1)
                {
                    // A path with no backslash, such as a bare DC1, leaves TargetDataCenter unset.
                    alvonoVmwareReplication.TargetDataCenter =
                        folderPath.Split(slashSeparator).ToList().First();
                }

                alvonoVmwareReplication.TargetName = jobDestination.VirtualMachineName;
                alvonoVmwareReplication.TargetDatastore = jobDestination.VirtualDatastoreName;
                // The folder is stored without its datacenter;
                // ConvertAlvonoJobToVirtualMachineBackupJob joins the two again when reading the
                // job back.
                alvonoVmwareReplication.TargetFolder = GetPath(jobDestination.VirtualDatacenterFolderPath, true); 

                // The destination is a new VMware hypervisor carrying only the ID from the
                // request; its connection details are filled from the configuration below.
                alvonoReplication.Destination = hypervisorFactory.CreateVMware(configuration);
                alvonoReplication.Destination.ID = jobDestination.HypervisorId.ToStringWithoutCurlyBraces();
                alvonoReplication = alvonoVmwareReplication;
            }
            else
            {
            // The HyperV destination is handled the same way: a new object with only the ID,
            // completed from the configuration below.
            alvonoReplication.Destination = hypervisorFactory.CreateHyperV(configuration);
            alvonoReplication.Destination.ID =
                    ((VirtualMachineReplicationBackupDestination) ((HyperVVirtualMachineReplicationBackupJob) job).Destination).
                    HypervisorId.ToStringWithoutCurlyBraces();
            }
            // Both branches end here: the destination's address, name, user and password are
            // copied from the configured hypervisor with the chosen ID.
            IHypervisor destinationHypervisor = configuration.GetHypervisor(alvonoReplication.Destination.ID);

            alvonoReplication.Destination.Address = destinationHypervisor.Address;

            alvonoReplication.Destination.Name = destinationHypervisor.Name;

            alvonoReplication.Destination.User = destinationHypervisor.User;

            alvonoReplication.Destination.Password = destinationHypervisor.Password;

            // The number of recovery snapshots kept comes straight from the request.
            alvonoReplication.SnapshotsKept = ((VirtualMachineReplicationBackupJob)job).KeepNumberOfRecoverySnapshots;
        }
        else
        {
            var alvonoFileLevelJob = alvonoJob as ALVONO.SFRB;

            var fileLevelBackupJob = job as VirtualMachineFileLevelBackupJob;

            // An unknown backup type raises NotImplementedException before any retention or
            // destination is applied.
            switch (fileLevelBackupJob.Type)
            {
                case VirtualMachineFileLevelBackupType.Full:
                    alvonoFileLevelJob.BackupMode = ALVONO.SFRB.BackupModeEnum.Full;
                    break;
                case VirtualMachineFileLevelBackupType.Differential:
                    alvonoFileLevelJob.BackupMode = ALVONO.SFRB.BackupModeEnum.Differential;
                    break;
                case VirtualMachineFileLevelBackupType.Incremental:
                    alvonoFileLevelJob.BackupMode = ALVONO.SFRB.BackupModeEnum.Incremental;
                    break;
                default:
                    throw new NotImplementedException(string.Format("Unknown job type"));
            }

            // The retention policy class selects the engine retention type, and the class's own
            // value supplies the count or the days.
            if (fileLevelBackupJob.RetentionPolicy is KeepAllBackups)
            {
                alvonoFileLevelJob.RetentionType = ALVONO.SFRB.RetentionTypeEnum.None;
            }
            else if (fileLevelBackupJob.RetentionPolicy is KeepTheMostRecentNumberOfBackups)
            {
                alvonoFileLevelJob.RetentionType = ALVONO.SFRB.RetentionTypeEnum.Generations;
                alvonoFileLevelJob.GenerationsKept =
                    ((KeepTheMostRecentNumberOfBackups) fileLevelBackupJob.RetentionPolicy).NumberOfBackups;
            }
            else if (fileLevelBackupJob.RetentionPolicy is DeleteOlderBackups)
            {
                alvonoFileLevelJob.RetentionType = ALVONO.SFRB.RetentionTypeEnum.Days;
                // The cast truncates; for example, a TimeSpan of 7.9 days stores 7.
                alvonoFileLevelJob.DaysKept =
                    (int) ((DeleteOlderBackups)fileLevelBackupJob.RetentionPolicy).TimeSpan.TotalDays;
            }
            else
            {
                throw new NotImplementedException(string.Format("Unknown retention policy"));
            }

            string domainName = string.Empty;
            string userName = string.Empty;
            string password = string.Empty;
            // The destination path string is stored whether it is a network or a local path. Only
            // a NetworkPath also supplies credentials.
            var    destination = ((VirtualMachineFileLevelBackupDestination) fileLevelBackupJob.Destination).Path;
            alvonoFileLevelJob.Destination = destination.Path;
            
            if (destination is NetworkPath)
            {
                var networkPath = destination as NetworkPath;

                // Same split as in the read path: text before the first backslash is the domain.
                // For example, CORP\svc gives CORP and svc.
                int       domainPos = networkPath.UserName.IndexOf("\\", StringComparison.Ordinal);
                

                if (domainPos == -1)
                {
                    userName = networkPath.UserName;
                }
                else
                {
                    domainName = networkPath.UserName.Substring(0, domainPos);
                    userName = networkPath.UserName.Substring(domainPos + 1);
                }

                password = networkPath.Password;
            }

            // The device credentials are always set. For a local path, the domain, user and
            // password stay the empty strings they were given.
            alvonoFileLevelJob.DeviceCredentials = new ALVONO.CredentialsAsSpecifiedUser
                                                    {
                                                        Domain = domainName,
                                                        User = userName,
                                                        Password =
                                                            ManagementServer.Encryption.EncryptionUtility.Decrypt(
                                                                password)
                                                    };
        }

        alvonoJob.Machine = machine;
        alvonoJob.Name = job.Name;

        if (isAdd)
        {
            // Adding lets the machine assign the engine ID, which is read back below. Updating
            // uses the incoming JobId in hex to target the existing job.
            machine.AddJob(alvonoJob,settingsFactory.CreateSettings());
        }
        else
        {
            alvonoJob.ID = job.JobId.ToHexString();
            machine.UpdateJob(alvonoJob,settingsFactory.CreateSettings());
        }
        
        // The job is saved before its schedule. If any schedule step fails, the catch removes a
        // job that was just added; an updated job stays on the machine.
        try
        {
            // Defaults apply to every trigger type. Only the fields of the matching trigger are
            // overwritten, so a weekly schedule, for example, keeps an all-zero day mask and zero
            // day, hour and month intervals.
            var triggerType = Schedule.RepeatTypeEnum.SM_RUN_ONCE;
            var trigger = ((VirtualMachineBackupJob)job).Trigger;
            var startDateTime = default(DateTime);
            var dayOfWeek = new int[7];
            int intervalHours = 0;
            int intervalMinutes = 0;
            int intervalWeeks = 0;
            int intervalSeconds = 0;
            int intervalDays = 0;
            int intervalMonthDays = 0;
            int intervalMonths = 0;
            Schedule existingSchedule = null;

            if (!isAdd)
            {
                // The existing schedule is read only on update; it decides below whether to update
                // that schedule or add a new one.
                existingSchedule = alvonoJob.GetSchedule();
            }

            if (trigger is MinutesAndSecondsTrigger)
            {
                triggerType = Schedule.RepeatTypeEnum.SM_RUN_MINUTE;
                var itemTrigger = (MinutesAndSecondsTrigger)trigger;
                startDateTime = itemTrigger.StartDateTime;
                intervalMinutes = itemTrigger.Minutes;
                intervalSeconds = itemTrigger.Seconds;
            }
            else if (trigger is HourlyTrigger)
            {
                triggerType = Schedule.RepeatTypeEnum.SM_RUN_HOURLY;
                var itemTrigger = (HourlyTrigger) trigger;
                startDateTime = itemTrigger.StartDateTime;
                intervalHours = itemTrigger.Hours;
            }
            else if (trigger is DailyTrigger)
            {
                triggerType = Schedule.RepeatTypeEnum.SM_RUN_DAILY;
                startDateTime = ((DailyTrigger) trigger).StartDateTime;
                intervalDays = ((DailyTrigger) trigger).Days;
                DaysOfWeek days = ((DailyTrigger)trigger).DaysOfWeek;
                // Index 0 is Sunday through index 6 Saturday, matching the bit order read in
                // ConvertAlvonoJobToVirtualMachineBackupJob.
                dayOfWeek[0] = ((days & DaysOfWeek.Sunday) == 0) ? 0 : 1;
                dayOfWeek[1] = ((days & DaysOfWeek.Monday) == 0) ? 0 : 1;
                dayOfWeek[2] = ((days & DaysOfWeek.Tuesday) == 0) ? 0 : 1;
                dayOfWeek[3] = ((days & DaysOfWeek.Wednesday) == 0) ? 0 : 1;
                dayOfWeek[4] = ((days & DaysOfWeek.Thursday) == 0) ? 0 : 1;
                dayOfWeek[5] = ((days & DaysOfWeek.Friday) == 0) ? 0 : 1;
                dayOfWeek[6] = ((days & DaysOfWeek.Saturday) == 0) ? 0 : 1;
            }
            else if (trigger is WeeklyTrigger)
            {
                triggerType = Schedule.RepeatTypeEnum.SM_RUN_WEEKLY;
                var itemTrigger = (WeeklyTrigger)trigger;
                startDateTime = itemTrigger.StartDateTime;
                intervalWeeks = itemTrigger.Weeks;
            }
             else if (trigger is MonthlyTrigger)
            {
                triggerType = Schedule.RepeatTypeEnum.SM_RUN_MONTHLY;
                var itemTrigger = (MonthlyTrigger)trigger;
                startDateTime = itemTrigger.StartDateTime;
                intervalMonthDays = itemTrigger.DayOfMonth;
                intervalMonths = itemTrigger.Months;
                }
            else if (trigger is OneTimeTrigger)
            {
                triggerType = Schedule.RepeatTypeEnum.SM_RUN_ONCE;
                var itemTrigger = (OneTimeTrigger)trigger;
                startDateTime = itemTrigger.StartDateTime;
            }
            else if (trigger is NoTrigger)
            {
                // NoTrigger removes an existing schedule on update and does nothing when adding,
                // so a new job gets no schedule at all.
                if (!isAdd && existingSchedule != null)
                {
                    alvonoJob.RemoveSchedule(existingSchedule);
                }
            }
            else
            {
                // An unrecognized trigger throws inside the try, so a job just added is removed
                // again by the catch below.
                throw new NotImplementedException(string.Format("Unknown Trigger: {0}", trigger.GetType()));
            }

            if (!(trigger is NoTrigger))
            {
                var schedule = new Schedule
                                   {
                                       Job = alvonoJob,
                                       StartDateTime = startDateTime,
                                       RepeatType = triggerType,
                                       DayOfWeekMask = dayOfWeek,
                                       IntervalDays = intervalDays,
                                       IntervalHours = intervalHours,
                                       IntervalMinutes = intervalMinutes,
                                       IntervalMonthDays = intervalMonthDays,
                                       IntervalMonths = intervalMonths,
                                       IntervalSeconds = intervalSeconds,
                                       IntervalWeeks = intervalWeeks
                                   };

                if (isAdd == true)
                {
                    alvonoJob.AddSchedule(schedule);
                }
                else
                {
                    // On update, an existing schedule keeps its ID and is replaced in place. A job
                    // that had no schedule gets a new one added.
                    if (existingSchedule != null)
                    {
                        schedule.ID = existingSchedule.ID;
                        alvonoJob.UpdateSchedule(schedule);
                    }
                    else
                    {
                        alvonoJob.AddSchedule(schedule);
                    }
                }
            }

            // The ID is read after saving, so for an add it is the ID the engine assigned. For
            // example, an engine ID of 1a returns 26.
            job.JobId = alvonoJob.ID.HexToLong();

            return job.JobId;
        }
        catch (Exception exception)
        {
            // The failure is logged first, then a newly added job is removed so that no
            // half-configured job stays behind.
            logger.Error(exception);
            try
            {
                if (isAdd)
                {
                    machine.RemoveJob(alvonoJob);
                }
            }
            catch(Exception innerException)
            {
                // A failure while removing is only logged, so the original exception is the one
                // rethrown.
                logger.Error(innerException);
            }
            // throw; rethrows the original exception with its stack. ProcessCallBack in the
            // calling handler then converts it.
            throw;
        }
    }
      
      /// <summary>
      /// Turns engine exceptions into typed faults carrying the code and message. The catch order
      /// matters: each specific type must come before ComException and AlvonoException, or it would be
      /// reported as the general fault. Faults already raised pass through unchanged after logging.
      /// Anything else becomes an AgentFault carrying only its message.
      /// </summary>
      private TResult ProcessCallBack<TResult>(Func<TResult> action)
        {
            try
            {
                // Every exception from the delegate lands in exactly one of the clauses below. The
                // compiler rejects a catch clause for a type already covered by an earlier one, so
                // the order of these clauses compiles only while no listed type derives from one
                // caught before it.
                return action();
            }
            catch (SFRBException exception)
            {
                throw new FaultException<AgentSFRBException>(new AgentSFRBException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (ConnectionFailedException exception)
            {
                throw new FaultException<AgentConnectionFailedException>(new AgentConnectionFailedException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (EngineConnectionFailedException exception)
            {
                throw new FaultException<AgentEngineConnectionFailedException>(new AgentEngineConnectionFailedException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (ReplicationInvalidReplicationStateChangeException exception)
            {
                throw new FaultException<AgentInvalidReplicationStateChangeException>(new AgentInvalidReplicationStateChangeException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (JobIsNotRunningException exception)
            {
                throw new FaultException<AgentJobIsNotRunningException>(new AgentJobIsNotRunningException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (MissingParameterException exception)
            {
                throw new FaultException<AgentMissingParameterException>(new AgentMissingParameterException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (MountFailedException exception)
            {
                throw new FaultException<AgentMountFailedException>(new AgentMountFailedException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (ApplicationUpdateException exception)
            {
                throw new FaultException<AgentApplicationUpdateException>(new AgentApplicationUpdateException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (EmptyMachineIdException exception)
            {
                throw new FaultException<AgentEmptyMachineIdException>(new AgentEmptyMachineIdException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (FunctionFailureException exception)
            {
                throw new FaultException<AgentFunctionFailureException>(new AgentFunctionFailureException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (HypervisorAlreadyExistsException exception)
            {
                throw new FaultException<AgentHypervisorAlreadyExistsException>(new AgentHypervisorAlreadyExistsException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (AlvonoHypervisorNotFoundException exception)
            {
                throw new FaultException<AgentAlvonoHypervisorNotFoundException>(new AgentAlvonoHypervisorNotFoundException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (InvalidServiceUrlException exception)
            {
                throw new FaultException<AgentInvalidServiceUrlException>(new AgentInvalidServiceUrlException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (JobfileFromIdNotFoundException exception)
            {
                throw new FaultException<AgentJobfileFromIdNotFoundException>(new AgentJobfileFromIdNotFoundException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (JobInProgressException exception)
            {
                throw new FaultException<AgentJobInProgressException>(new AgentJobInProgressException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (NelJobIsRunningException exception)
            {
                throw new FaultException<AgentNelJobIsRunningException>(new AgentNelJobIsRunningException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (VirtualMachineExistsException exception)
            {
                throw new FaultException<AgentVirtualMachineExistsException>(new AgentVirtualMachineExistsException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (VirtualMachineNotFoundException exception)
            {
                throw new FaultException<AgentVirtualMachineNotFoundException>(new AgentVirtualMachineNotFoundException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (VirtualMachineReassignedException exception)
            {
                throw new FaultException<AgentVirtualMachineReassignedException>(new AgentVirtualMachineReassignedException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (ProcessFailedException exception)
            {
                throw new FaultException<AgentProcessFailedException>(new AgentProcessFailedException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (SnapshotFailedException exception)
            {
                throw new FaultException<AgentSnapshotFailedException>(new AgentSnapshotFailedException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (UnmappedPathException exception)
            {
                throw new FaultException<AgentUnmappedPathException>(new AgentUnmappedPathException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (UpdateServiceException exception)
            {
                throw new FaultException<AgentUpdateServiceException>(new AgentUpdateServiceException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (HypervisorException exception)
            {
                throw new FaultException<AgentHypervisorException>(new AgentHypervisorException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (NoSuchVirtualMachineException exception)
            {
                throw new FaultException<AgentNoSuchVirtualMachineException>(new AgentNoSuchVirtualMachineException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (OperationNotSupportedException exception)
            {
                throw new FaultException<AgentOperationNotSupportedException>(new AgentOperationNotSupportedException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (ALVONO.Exceptions.ComProcessFailedException exception)
            {
                throw new FaultException<AgentProcessFailedException>(new AgentProcessFailedException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (RestoreOperationFailedException exception)
            {
                throw new FaultException<AgentRestoreOperationFailedException>(new AgentRestoreOperationFailedException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (SourceEqualsTargetException exception)
            {
                throw new FaultException<AgentSourceEqualsTargetException>(new AgentSourceEqualsTargetException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (TargetMismatchException exception)
            {
                throw new FaultException<AgentTargetMismatchException>(new AgentTargetMismatchException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (ToolsNotRunningException exception)
            {
                throw new FaultException<AgentToolsNotRunningException>(new AgentToolsNotRunningException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (UnexpectedException exception)
            {
                throw new FaultException<AgentUnexpectedException>(new AgentUnexpectedException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (VirtualDiskInUseException exception)
            {
                throw new FaultException<AgentVirtualDiskInUseException>(new AgentVirtualDiskInUseException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });
            }
            catch (ComException exception)
            {
                throw new FaultException<AgentComException>(new AgentComException()
                                                                 {
                                                                     Code = exception.Code,
                                                                     Message = exception.Message
                                                                 });

            }
            catch (ALVONO.Exceptions.HypervisorDoesNotExistException exception)
            {
                // HypervisorId is parsed into a Guid while the fault is being built; a value that
                // is not Guid text throws FormatException from this catch block, which this method
                // then cannot convert.
                throw new FaultException<AgentHypervisorDoesNotExistException>(new AgentHypervisorDoesNotExistException()
                                                                                 {
                                                                                     Code = exception.Code,
                                                                                     Message = exception.Message,
                                                                                     HypervisorId = new Guid(exception.HypervisorId)
                                                                                 });

            }
            catch (ALVONO.Exceptions.JobNotFoundException exception)
            {
                throw new FaultException<AgentJobNotFoundException>(new AgentJobNotFoundException()
                                                                        {
                                                                            Code = exception.Code,
                                                                            Message = exception.Message
                                                                        });
            }
            catch (ALVONO.Exceptions.PingException exception)
            {
                throw new FaultException<AgentPingException>(new AgentPingException()
                                                                        {
                                                                            Code = exception.Code,
                                                                            Message = exception.Message
                                                                        });
            }

            catch (ALVONO.Exceptions.PreconditionException exception)
            {

                throw new FaultException<AgentPreconditionException>(new AgentPreconditionException()
                                                                         {
                                                                             Code = exception.Code,
                                                                             Message = exception.Message
                                                                         });
            }

            catch (ALVONO.Exceptions.ScheduleAlreadyExistsException exception)
            {
                throw new FaultException<AgentScheduleAlreadyExistsException>(new AgentScheduleAlreadyExistsException()
                                                                                  {
                                                                                      Code = exception.Code,
                                                                                      Message = exception.Message
                                                                                  });
            }

            catch (ALVONO.Exceptions.UnknownHypervisorTypeException exception)
            {
                throw new FaultException<AgentUnknownHypervisorTypeException>(new AgentUnknownHypervisorTypeException()
                                                                                  {
                                                                                      Code = exception.Code,
                                                                                      Message = exception.Message
                                                                                  });
            }

            catch (ALVONO.Exceptions.AssertionException exception)
            {
                throw new FaultException<AgentVirtualizationAssertionException>(new AgentVirtualizationAssertionException()
                                                                                    {
                                                                                        Code = exception.Code,
                                                                                        Message = exception.Message
                                                                                    });
            }

            catch (ALVONO.Exceptions.AlvonoException exception)
            {
                // General clause for engine exceptions of the AlvonoException family left after
                // the specific ones above.
                throw new FaultException<AgentAlvonoException>(new AgentAlvonoException()
                                                                {
                                                                    Code = exception.Code,
                                                                    Message = exception.Message
                                                                });
            }
            catch(FaultException exception)
            {
                // Faults already raised by handler code, such as the busy or not-found faults, are
                // logged and passed through with their typed detail intact.
                logger.Error(exception);
                throw;
            }
            catch (Exception exception)
            {
                logger.Error(exception);
                // Any remaining exception becomes an AgentFault that carries this agent's GUID and
                // only the exception message.
                throw new FaultException<ManagementServer.Agent.Service.AgentService.AgentFault>(new 
                    ManagementServer.Agent.Service.AgentService.AgentFault
                    {
                        AgentGuid = AgentServiceClientSingleton.Instance.AgentGuid, Message = exception.Message
                    });
            }
     }

      /// <summary>
      /// Used at the start of handlers that change or probe state. It runs outside ProcessCallBack,
      /// so the fault reaches the server directly with a message telling the user to wait for the
      /// job.
      /// </summary>
      private void ThrowIfBusy()
      {
            if(callbackSupport.IsAgentBusy())
            {
                throw new FaultException<ManagementServer.Agent.Service.AgentService.BackupClientBusyFault>(new ManagementServer.Agent.Service.AgentService.BackupClientBusyFault
                                                                                        {
                                                                                            Message = "A job is in progress in the Backup Client. Please wait until the job has completed to retry the operation"
                                                                                        });  
            }
      }

      /// <summary>
      /// Recursive: the first entry names the node and the rest build its parent chain. For
      /// example, [Prod, VMs, DC1] gives Prod, whose parent is VMs, whose parent is DC1, whose
      /// parent is null. An empty list gives null.
      /// </summary>
      private VirtualFolder BuildVirtualObjectFromStringPath(List<string> stringSplitArrayValue)
      {
          if (stringSplitArrayValue.Count == 0)
          {
              return null;   
          }

          return new VirtualFolder
              {
                  Name = stringSplitArrayValue[0],
                  Parent = (BuildVirtualObjectFromStringPath(stringSplitArrayValue.Skip(1).ToList()))
              };   
      }

      /// <summary>
      /// Joins names from the outermost ancestor down with Path.Combine. For example, Prod under
      /// VMs under DC1 gives DC1\VMs\Prod, or VMs\Prod with ignoreParent, which drops only the
      /// outermost ancestor. A null object gives an empty string, and a lone node gives its name,
      /// or an empty string with ignoreParent.
      /// </summary>
      private string GetPath(ManagementServer.Agent.Service.AgentService.VirtualObject virtualObject, bool ignoreParent = false)
      {
         if (virtualObject == null)
         {
            return string.Empty;
         }

         if(virtualObject.Parent == null && !ignoreParent)
         {
             return virtualObject.Name;
         }

         if (virtualObject.Parent == null & ignoreParent)
         {
             return string.Empty;
         }

         return System.IO.Path.Combine(GetPath(virtualObject.Parent, ignoreParent), virtualObject.Name);
     }

     #endregion

     #region Field

     /// <summary>
     /// Every field is readonly and assigned only in the constructor, which is what lets concurrent
     /// callbacks share this instance.
     /// </summary>
     private readonly ALVONO.ILogger logger;
     private readonly ICallbackSupport callbackSupport;
     private readonly IDeviceManager deviceManager;
     private readonly IPolicyManager policyManager;
     private readonly IMonitor monitor;
     private readonly IXspDevice xspDevice;
     private readonly IPathFinder  pathFinder;
     private readonly ALVONO.IConfiguration configuration;
     private readonly ALVONO.IHypervisorFactory hypervisorFactory;
     private readonly ALVONO.IVirtualMachineFactory virtualMachineFactory;
     private readonly ALVONO.ISettingsFactory settingsFactory;
     private readonly ALVONO.IJobFactory jobFactory;
     /// <summary>
     /// Used for hypervisor, datastore and virtual-object conversions only. Job conversion is done
     /// by hand in ConvertAlvonoJobToVirtualMachineBackupJob and AddOrUpdateJob.
     /// </summary>
     private readonly IMapper mapper;
     
     #endregion
   }
}
