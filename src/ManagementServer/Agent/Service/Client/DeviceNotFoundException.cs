using System;

namespace ManagementServer.Agent.Service.Client
{
    public class DeviceNotFoundException : Exception
    {
        /// <summary>
        /// The name is empty when an xSP device (type 8) was looked for, since any xSP device
        /// matches.
        /// </summary>
        public DeviceNotFoundException(int deviceType, string deviceName)
            : base($"The device \"{deviceName}\" of type {deviceType} is not found.")
        {
            DeviceType = deviceType;
            DeviceName = deviceName;
        }

        public int DeviceType { get; set; }
        public string DeviceName { get; set; }
    }
}
