// Stand-in for the management server, a server that commands other machines (the backup client
// agents). It hosts IAgentService for the agent, keeps and prints what the agent sends, answers the
// agent's questions from a data file, and calls IAgentServiceCallback operations typed as lines.

namespace ManagementServer.Stub
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Json;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Text;
    using System.Xml;
    using ManagementServer.Agent.Service.AgentService;
    using LogFileType = ManagementServer.Common.LogFileType;

    /// <summary>
    /// What the server answers the agent with: the data file, read and kept by DataContractSerializer.
    /// </summary>
    [DataContract(Namespace = "http://alsanix/managementserver/stub")]
    public class ServerData
    {
        [DataMember] public List<BackupPolicy> Policies = new List<BackupPolicy>();

        [DataMember] public List<CustomSelectionPaths> CustomSelectionPaths = new List<CustomSelectionPaths>();

        [DataMember] public List<AgentDevice> Devices = new List<AgentDevice>();
    }

    /// <summary>
    /// The paths of one custom selection, as GetCustomSelectionPaths returns them.
    /// </summary>
    [DataContract(Namespace = "http://alsanix/managementserver/stub")]
    public class CustomSelectionPaths
    {
        [DataMember] public long CustomSelectionId;

        [DataMember] public custom_selection_paths[] Paths;
    }

    /// <summary>
    /// One job history the agent reported, with its logs.
    /// </summary>
    public class JobHistory
    {
        public long Id;
        public Guid AgentGuid;
        public JobType JobType;
        public string JobName;
        public DateTime Start;
        public byte? Status;
        public DateTime? End;
        public List<KeyValuePair<LogFileType, byte[]>> Logs = new List<KeyValuePair<LogFileType, byte[]>>();
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class StubServer : IAgentService
    {
        public TextWriter Out = Console.Out;
        public readonly List<string> Lines = new List<string>();

        public ServerData Data;
        public Guid AgentGuid;
        public IAgentServiceCallback Callback;
        public bool? NsServiceIsAvailable;
        public AgentSettings AgentSettings;
        public readonly List<JobHistory> JobHistories = new List<JobHistory>();

        private ServiceHost host;

        public string Start(int port, string dataFile)
        {
            using (var reader = XmlReader.Create(dataFile))
            {
                this.Data = (ServerData)new DataContractSerializer(typeof(ServerData)).ReadObject(reader);
            }

            var tcp = new NetTcpBinding(SecurityMode.None);
            // Job logs of up to 32,500,000 bytes come in one UpdateBackupLog call.
            tcp.MaxReceivedMessageSize = int.MaxValue;
            tcp.ReaderQuotas.MaxArrayLength = int.MaxValue;
            BindingElementCollection elements = tcp.CreateBindingElements();
            elements.Insert(0, new ReplySplitBindingElement());
            var binding = new CustomBinding(elements);
            string address = string.Format("net.tcp://localhost:{0}/AgentService", port);
            this.host = new ServiceHost(this);
            this.host.AddServiceEndpoint(typeof(IAgentService), binding, address);
            this.host.Description.Behaviors.Add(new FaultReplyBehavior());
            this.host.Open();
            return address;
        }

        public void Stop()
        {
            this.host.Abort();
        }

        public void Print(string line)
        {
            lock (this.Lines)
            {
                this.Lines.Add(line);
                this.Out.WriteLine(line);
                this.Out.Flush();
            }
        }

        private void Received(string operation, params object[] args)
        {
            this.Print("recv " + operation + string.Concat(args.Select(a => " " + ToJson(a, a?.GetType()))));
        }

        public static string ToJson(object value, Type type)
        {
            if (value == null)
            {
                return "null";
            }

            if (value is byte[])
            {
                return string.Format("byte[{0}]", ((byte[])value).Length);
            }

            using (var stream = new MemoryStream())
            {
                new DataContractJsonSerializer(type).WriteObject(stream, value);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// Runs one command line: an IAgentServiceCallback operation and its arguments in JSON, on the
        /// subscribed agent. Prints and returns the line with the result or the fault.
        /// </summary>
        public string Call(string line)
        {
            line = line.Trim();
            int space = line.IndexOf(' ');
            string name = space < 0 ? line : line.Substring(0, space);
            MethodInfo method = typeof(IAgentServiceCallback).GetMethods().FirstOrDefault(m => m.Name == name);
            if (method == null)
            {
                return this.Reply("error: no operation " + name);
            }

            ParameterInfo[] parameters = method.GetParameters();
            List<string> values = SplitJson(space < 0 ? string.Empty : line.Substring(space + 1));
            if (values.Count != parameters.Length)
            {
                return this.Reply(string.Format("error: {0}({1})", name, string.Join(", ", parameters.Select(p => p.ParameterType.Name + " " + p.Name))));
            }

            object result;
            try
            {
                var args = new object[parameters.Length];
                for (int i = 0; i < args.Length; i++)
                {
                    using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(values[i])))
                    {
                        args[i] = new DataContractJsonSerializer(parameters[i].ParameterType).ReadObject(stream);
                    }
                }

                if (this.Callback == null)
                {
                    return this.Reply("error: no agent subscribed");
                }

                result = method.Invoke(this.Callback, args);
            }
            catch (Exception e)
            {
                Exception error = e is TargetInvocationException ? e.InnerException : e;
                var fault = error as FaultException;
                if (fault == null)
                {
                    return this.Reply(string.Format("{0} error {1}: {2}", name, error.GetType().Name, ToJson(error.Message, typeof(string))));
                }

                Type faultType = fault.GetType();
                if (!faultType.IsGenericType)
                {
                    return this.Reply(string.Format("{0} fault FaultException: {1}", name, ToJson(fault.Reason.ToString(), typeof(string))));
                }

                object detail = faultType.GetProperty("Detail").GetValue(fault);
                PropertyInfo message = detail.GetType().GetProperty("Message");
                return this.Reply(string.Format("{0} fault {1}: {2} (reason: {3})", name, faultType.GetGenericArguments()[0].Name,
                    ToJson(message == null ? null : message.GetValue(detail), typeof(string)), ToJson(fault.Reason.ToString(), typeof(string))));
            }

            return this.Reply(name + " returned" + (method.ReturnType == typeof(void) ? string.Empty : " " + ToJson(result, method.ReturnType)));
        }

        private string Reply(string line)
        {
            this.Print(line);
            return line;
        }

        /// <summary>
        /// Splits a line into its top-level JSON values, which are separated by white space.
        /// </summary>
        public static List<string> SplitJson(string text)
        {
            var values = new List<string>();
            int depth = 0;
            int start = -1;
            bool inString = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (start < 0)
                {
                    if (char.IsWhiteSpace(c))
                    {
                        continue;
                    }

                    start = i;
                }

                if (inString)
                {
                    if (c == '\\')
                    {
                        i++;
                    }
                    else if (c == '"')
                    {
                        inString = false;
                    }
                }
                else if (c == '"')
                {
                    inString = true;
                }
                else if (c == '[' || c == '{')
                {
                    depth++;
                }
                else if (c == ']' || c == '}')
                {
                    depth--;
                }
                else if (depth == 0 && char.IsWhiteSpace(c))
                {
                    values.Add(text.Substring(start, i - start));
                    start = -1;
                }
            }

            if (start >= 0)
            {
                values.Add(text.Substring(start));
            }

            return values;
        }

        private JobHistory FindHistory(long id)
        {
            // An id this server never gave (e.g. 0, or one from before a restart) keeps nothing.
            lock (this.JobHistories)
            {
                return this.JobHistories.FirstOrDefault(h => h.Id == id);
            }
        }

        #region IAgentService

        public void SendMessage(Guid agentGuid, string message)
        {
            this.Received("SendMessage", agentGuid, message);
        }

        public Guid Subscribe(Guid agentGuid, string machineName, string defaultGroupHierarchy)
        {
            this.Received("Subscribe", agentGuid, machineName, defaultGroupHierarchy);
            this.AgentGuid = agentGuid == Guid.Empty ? Guid.NewGuid() : agentGuid;
            this.Callback = OperationContext.Current.GetCallbackChannel<IAgentServiceCallback>();
            return this.AgentGuid;
        }

        public void Unsubscribe(Guid agentGuid)
        {
            this.Received("Unsubscribe", agentGuid);
            this.Callback = null;
        }

        public void KeepConnection(Guid agentGuid)
        {
            this.Received("KeepConnection", agentGuid);
        }

        public void ReportNsServiceStatus(Guid agentGuid, bool nsServiceIsAvailable)
        {
            this.Received("ReportNsServiceStatus", agentGuid, nsServiceIsAvailable);
            this.NsServiceIsAvailable = nsServiceIsAvailable;
        }

        public long ReportNewJobHistory(Guid agentGuid, JobType jobType, string jobName, DateTime startDateTime)
        {
            this.Received("ReportNewJobHistory", agentGuid, jobType, jobName, startDateTime);
            lock (this.JobHistories)
            {
                var history = new JobHistory { Id = this.JobHistories.Count + 1, AgentGuid = agentGuid, JobType = jobType, JobName = jobName, Start = startDateTime };
                this.JobHistories.Add(history);
                return history.Id;
            }
        }

        public void UpdateJobHistory(Guid agentGuid, long jobID, JobStatus jobStatus, DateTime endDateTime)
        {
            this.Received("UpdateJobHistory", agentGuid, jobID, jobStatus, endDateTime);
            JobHistory history = this.FindHistory(jobID);
            if (history != null)
            {
                history.Status = (byte)jobStatus;
                history.End = endDateTime;
            }
        }

        public void UpdateJobHistory2(Guid agentGuid, long jobID, byte jobStatus, DateTime endDateTime)
        {
            this.Received("UpdateJobHistory2", agentGuid, jobID, jobStatus, endDateTime);
            JobHistory history = this.FindHistory(jobID);
            if (history != null)
            {
                history.Status = jobStatus;
                history.End = endDateTime;
            }
        }

        public job_history GetLastJobHistory(Guid agentGuid)
        {
            this.Received("GetLastJobHistory", agentGuid);
            return null;
        }

        public DateTime? GetLastReportedJobHistoryDateTime(Guid agentGuid)
        {
            this.Received("GetLastReportedJobHistoryDateTime", agentGuid);
            lock (this.JobHistories)
            {
                return this.JobHistories.Where(h => h.AgentGuid == agentGuid).Select(h => (DateTime?)h.Start).Max();
            }
        }

        public void UpdateBackupLog(Guid agentGuid, long jobID, byte[] jobLog, LogFileType logFileType)
        {
            this.Received("UpdateBackupLog", agentGuid, jobID, jobLog, logFileType);
            JobHistory history = this.FindHistory(jobID);
            if (history != null)
            {
                history.Logs.Add(new KeyValuePair<LogFileType, byte[]>(logFileType, jobLog));
            }
        }

        public BackupPolicyBasicData[] GetBackupPolicies(Guid agentGuid)
        {
            this.Received("GetBackupPolicies", agentGuid);
            lock (this.Data)
            {
                return this.Data.Policies.Select(p => p.BasicData).ToArray();
            }
        }

        public BackupPolicy GetBackupPolicy(Guid agentGuid, long policyID)
        {
            this.Received("GetBackupPolicy", agentGuid, policyID);
            lock (this.Data)
            {
                return this.Data.Policies.FirstOrDefault(p => p.BasicData.PolicyId == policyID);
            }
        }

        public custom_selection_paths[] GetCustomSelectionPaths(Guid agentGuid, long customSelectionId)
        {
            this.Received("GetCustomSelectionPaths", agentGuid, customSelectionId);
            return this.Data.CustomSelectionPaths.First(c => c.CustomSelectionId == customSelectionId).Paths;
        }

        public void ReportBackupClientDetails(Guid agentGuid, int osPlatformId, string osName, string osEdition, string osServicePack, int osArchitecture, string osVersion, string backupClientType, string backupClientVersionNumber, string backupClientLicenseType, string backupClientLicense, int backupClientOemId)
        {
            this.Received("ReportBackupClientDetails", agentGuid, osPlatformId, osName, osEdition, osServicePack, osArchitecture, osVersion, backupClientType, backupClientVersionNumber, backupClientLicenseType, backupClientLicense, backupClientOemId);
        }

        public void ReportBackupClientXSPAccount(Guid agentGuid, string backupClientXSPAccount)
        {
            this.Received("ReportBackupClientXSPAccount", agentGuid, backupClientXSPAccount);
        }

        public void ActivateBackupPolicy(Guid agentGuid, BackupPolicy clientBackupPolicy, string userName)
        {
            this.Received("ActivateBackupPolicy", agentGuid, clientBackupPolicy, userName);
            lock (this.Data)
            {
                // The server refuses a policy without data (an empty user name sends one) and a name it already has.
                if (clientBackupPolicy.BasicData == null)
                {
                    throw new FaultException<ServiceFault>(new ServiceFault(), "The policy has no data.");
                }

                if (this.Data.Policies.Any(p => p.BasicData.PolicyName == clientBackupPolicy.BasicData.PolicyName))
                {
                    throw new FaultException<ValidationFault>(new ValidationFault { Details = new[] { new ValidationDetail { Key = "PolicyName", Message = "A policy named " + clientBackupPolicy.BasicData.PolicyName + " already exists." } } });
                }

                // The server gives the activated policy its id and dates.
                clientBackupPolicy.BasicData.PolicyId = this.Data.Policies.Select(p => p.BasicData.PolicyId).DefaultIfEmpty().Max() + 1;
                clientBackupPolicy.BasicData.CreationDate = clientBackupPolicy.BasicData.LastModified = DateTime.UtcNow;
                this.Data.Policies.Add(clientBackupPolicy);
            }
        }

        public void AddAgentDevice(Guid agentGuid, AgentDevice newAgentDevice)
        {
            this.Received("AddAgentDevice", agentGuid, newAgentDevice);
        }

        public void UpdateDeviceStatus(Guid agentGuid, int deviceType, long deviceIdOnManagementServer, string deviceStatusType, string deviceStatus)
        {
            this.Received("UpdateDeviceStatus", agentGuid, deviceType, deviceIdOnManagementServer, deviceStatusType, deviceStatus);
            lock (this.Data)
            {
                // A handled device is no longer pending.
                foreach (AgentDevice device in this.Data.Devices.Where(d => d.AgentDeviceId == deviceIdOnManagementServer))
                {
                    device.DeviceStatusType = deviceStatusType;
                }
            }
        }

        public AgentSettings SendReceiveAgentSettings(Guid agentGuid, AgentSettings agentSettings)
        {
            this.Received("SendReceiveAgentSettings", agentGuid, agentSettings);
            this.AgentSettings = agentSettings;
            lock (this.Data)
            {
                return new AgentSettings { Devices = this.Data.Devices.ToArray() };
            }
        }

        #endregion
    }
}
