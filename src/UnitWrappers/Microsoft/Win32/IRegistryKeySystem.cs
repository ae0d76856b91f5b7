namespace UnitWrappers.Microsoft.Win32 {
    using global::System;
    using global::System.Runtime.InteropServices;

    /// <summary>
    /// A container used to contain registry keys.
    /// </summary>
    [ComVisible(false)]
    public interface IRegistryKeySystem {
        /// <summary>
        /// Opens the requested registry key on a remote machine
        /// </summary>
        /// <param name="hKey">HKEY to open</param>
        /// <param name="machineName">Machine name</param>
        IRegistryKey OpenRemoteBaseKey(global::Microsoft.Win32.RegistryHive hKey, string machineName);
    }
}
