/*
 * Holds an Instance, an SdsId and an NS_MEDIAINFO together as three settable properties.
 */
using BackupClientEngineControlLib;

namespace ManagementServer.Agent.Service.Client
{
    public class MediaRefs
    {
        public Instance Sdd { get; set; }
        public SdsId Id { get; set; }
        public NS_MEDIAINFO MediaInfo { get; set; }
    }
}
