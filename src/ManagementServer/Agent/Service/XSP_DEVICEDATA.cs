#region Imported Types

using System.Runtime.InteropServices;

#endregion Imported Types
namespace ManagementServer.Agent.Service
{
    /// <summary>
    /// The xSP (online backup) device's configuration packet in the engine's 4096-byte device data
    /// map. Strings are fixed inline ANSI buffers, as in NetworkDeviceData; the flags are single
    /// bytes (1 = set) but SecretBlockBackup, and the numbers 32-bit. The whole struct is 2872
    /// bytes, so it fits the map.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct XSP_DEVICEDATA
    {
        /// <summary>the device type</summary>
        public uint DeviceType;
        /// <summary>the valid flag</summary>
        public uint IsValid;
        /// <summary>the device id</summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string DeviceId;
        /// <summary>the test value</summary>
        public uint DwTest;
        /// <summary>the encryption type</summary>
        public uint EncryptionType;
        /// <summary>the device name</summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string DeviceName;
        /// <summary>the root path</summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 520)]
        public string RootPath;
        /// <summary>the server address</summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string IPAddress;
        /// <summary>the user name</summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string UserName;
        /// <summary>the password</summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string Password;
        /// <summary>the secret key</summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string SecretKey;
        /// <summary>the secret key hint</summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string SecretKeyHint;
        /// <summary>the temporary folder (receive buffer)</summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 520)]
        public string BackupDir;
        /// <summary>use the user name and password</summary>
        public byte SpecifyCredentials;
        /// <summary>use the secret key</summary>
        public byte SpecifySecretKey;
        /// <summary>use the password as the key</summary>
        public byte ForceUsePasswordForKey;
        /// <summary>set the secret key</summary>
        public byte ForceSetSecretKey;
        /// <summary>use DES encryption</summary>
        public byte ForceDESEncryption;
        /// <summary>send deleted files</summary>
        public byte SendDeletedFiles;
        /// <summary>limit the bandwidth</summary>
        public byte BandwidthLimited;
        /// <summary>secret block backup</summary>
        public uint SecretBlockBackup;
        /// <summary>the bandwidth limit</summary>
        public uint BandwidthValue;
        /// <summary>the throttle value</summary>
        public uint ThrottleValue;
        /// <summary>the server port</summary>
        public uint ServerPort;
    }
}
