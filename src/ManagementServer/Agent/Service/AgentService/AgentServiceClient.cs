namespace ManagementServer.Agent.Service.AgentService
{
    using System.Diagnostics;
    using LogFileType = ManagementServer.Common.LogFileType;

    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AgentServiceClient : System.ServiceModel.DuplexClientBase<IAgentService>, IAgentService
    {
        public AgentServiceClient(System.ServiceModel.InstanceContext callbackInstance) : 
                base(callbackInstance)
        {
        }

        public AgentServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName)
        {
        }

        public AgentServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress)
        {
        }

        public AgentServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress)
        {
        }

        public AgentServiceClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress)
        {
        }

        public void SendMessage(System.Guid agentGuid, string message)
        {
            base.Channel.SendMessage(agentGuid, message);
        }

        public System.Guid Subscribe(System.Guid agentGuid, string machineName, string defaultGroupHierarchy)
        {
            return base.Channel.Subscribe(agentGuid, machineName, defaultGroupHierarchy);
        }

        public void Unsubscribe(System.Guid agentGuid)
        {
            base.Channel.Unsubscribe(agentGuid);
        }

        public void KeepConnection(System.Guid agentGuid)
        {
            base.Channel.KeepConnection(agentGuid);
        }

        public void ReportNsServiceStatus(System.Guid agentGuid, bool nsServiceIsAvailable)
        {
            base.Channel.ReportNsServiceStatus(agentGuid, nsServiceIsAvailable);
        }

        public long ReportNewJobHistory(System.Guid agentGuid, JobType jobType, string jobName, System.DateTime startDateTime)
        {
            return base.Channel.ReportNewJobHistory(agentGuid, jobType, jobName, startDateTime);
        }

        public void UpdateJobHistory(System.Guid agentGuid, long jobID, JobStatus jobStatus, System.DateTime endDateTime)
        {
            base.Channel.UpdateJobHistory(agentGuid, jobID, jobStatus, endDateTime);
        }

        public void UpdateJobHistory2(System.Guid agentGuid, long jobID, byte jobStatus, System.DateTime endDateTime)
        {
            base.Channel.UpdateJobHistory2(agentGuid, jobID, jobStatus, endDateTime);
        }

        public job_history GetLastJobHistory(System.Guid agentGuid)
        {
            return base.Channel.GetLastJobHistory(agentGuid);
        }

        public System.Nullable<System.DateTime> GetLastReportedJobHistoryDateTime(System.Guid agentGuid)
        {
            return base.Channel.GetLastReportedJobHistoryDateTime(agentGuid);
        }

        public void UpdateBackupLog(System.Guid agentGuid, long jobID, byte[] jobLog, LogFileType logFileType)
        {
            base.Channel.UpdateBackupLog(agentGuid, jobID, jobLog, logFileType);
        }

        public BackupPolicyBasicData[] GetBackupPolicies(System.Guid agentGuid)
        {
            return base.Channel.GetBackupPolicies(agentGuid);
        }

        public BackupPolicy GetBackupPolicy(System.Guid agentGuid, long policyID)
        {
            return base.Channel.GetBackupPolicy(agentGuid, policyID);
        }

        public custom_selection_paths[] GetCustomSelectionPaths(System.Guid agentGuid, long customSelectionId)
        {
            return base.Channel.GetCustomSelectionPaths(agentGuid, customSelectionId);
        }

        public void ReportBackupClientDetails(System.Guid agentGuid, int osPlatformId, string osName, string osEdition, string osServicePack, int osArchitecture, string osVersion, string backupClientType, string backupClientVersionNumber, string backupClientLicenseType, string backupClientLicense, int backupClientOemId)
        {
            base.Channel.ReportBackupClientDetails(agentGuid, osPlatformId, osName, osEdition, osServicePack, osArchitecture, osVersion, backupClientType, backupClientVersionNumber, backupClientLicenseType, backupClientLicense, backupClientOemId);
        }

        public void ReportBackupClientXSPAccount(System.Guid agentGuid, string backupClientXSPAccount)
        {
            base.Channel.ReportBackupClientXSPAccount(agentGuid, backupClientXSPAccount);
        }

        public void ActivateBackupPolicy(System.Guid agentGuid, BackupPolicy clientBackupPolicy, string userName)
        {
            base.Channel.ActivateBackupPolicy(agentGuid, clientBackupPolicy, userName);
        }

        public void AddAgentDevice(System.Guid agentGuid, AgentDevice newAgentDevice)
        {
            base.Channel.AddAgentDevice(agentGuid, newAgentDevice);
        }

        public void UpdateDeviceStatus(System.Guid agentGuid, int deviceType, long deviceIdOnManagementServer, string deviceStatusType, string deviceStatus)
        {
            base.Channel.UpdateDeviceStatus(agentGuid, deviceType, deviceIdOnManagementServer, deviceStatusType, deviceStatus);
        }

        public AgentSettings SendReceiveAgentSettings(System.Guid agentGuid, AgentSettings agentSettings)
        {
            return base.Channel.SendReceiveAgentSettings(agentGuid, agentSettings);
        }
    }
}
