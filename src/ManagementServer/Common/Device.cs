namespace ManagementServer.Common.Device
{
    /// <summary>
    /// Device types as the int values that IDeviceManager takes (see DeviceTypes). Constants, not
    /// an enum, so they pass to int parameters without a cast.
    /// </summary>
    public static class TypeEnum
    {
        public const int SM_XSP_DEVICE = 8;
        public const int SM_NETWORK_DEVICE = 16;
    }
}
