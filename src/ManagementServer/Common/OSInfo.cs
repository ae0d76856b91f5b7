using System;
using Microsoft.Win32;

namespace WindowsAPI
{
    /// <summary>
    /// The operating system the agent runs on, read once at construction from Environment and
    /// from the registry key HKLM\SOFTWARE\Microsoft\Windows NT\CurrentVersion (ProductName,
    /// EditionID); a value missing there is empty.
    /// </summary>
    public class OSInfo
    {
        private const string CurrentVersionKey = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";

        public OSInfo()
        {
            OperatingSystem os = Environment.OSVersion;
            PlatformId = (int)os.Platform;
            ServicePack = os.ServicePack;
            Version = os.Version;
            Architecture = Environment.Is64BitOperatingSystem ? 64 : 32;

            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(CurrentVersionKey))
            {
                Name = key == null ? string.Empty : Convert.ToString(key.GetValue("ProductName"));
                Edition = key == null ? string.Empty : Convert.ToString(key.GetValue("EditionID"));
            }
        }

        /// <summary>The platform, as the int value of System.PlatformID (2 = Win32NT).</summary>
        public int PlatformId { get; private set; }

        /// <summary>The product name, for example "Windows Server 2019 Standard".</summary>
        public string Name { get; private set; }

        /// <summary>The edition, for example "ServerStandard".</summary>
        public string Edition { get; private set; }

        /// <summary>The service pack, empty when none is installed.</summary>
        public string ServicePack { get; private set; }

        /// <summary>The bitness of the operating system: 32 or 64.</summary>
        public int Architecture { get; private set; }

        /// <summary>The version number.</summary>
        public Version Version { get; private set; }
    }
}
