/*
 * Property bag holding an Instance, an SdsId and an NS_SESSIONINFO together, with no logic.
 */
using BackupClientEngineControlLib;

namespace ManagementServer.Agent.Service.Client
{
    public class SessionRefs
    {
        public Instance Sdd { get; set; }
        public SdsId Id { get; set; }
        public NS_SESSIONINFO SessionInfo { get; set; }
    }
}
