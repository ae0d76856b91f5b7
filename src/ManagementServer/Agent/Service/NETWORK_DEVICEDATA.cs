#region Imported Types

using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security.Principal;

#endregion Imported Types
namespace ManagementServer.Agent.Service
{
    /// <summary>
    /// Each string is marshaled as a fixed inline buffer, so the native layout is always the same
    /// size. With the default ANSI charset that is 400+1040+512*3 = 2976 bytes. A longer string is
    /// cut to SizeConst-1 characters so the terminating null fits.
    /// </summary>
    public struct NETWORK_DEVICEDATA
    {
        /// <summary>
        /// the drive name
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 400)]
        public string deviceName;
        /// <summary>
        /// the path
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1040)]
        public string path;
        /// <summary>
        /// the domain
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public string domain;
        /// <summary>
        /// the user name
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public string username;
        /// <summary>
        /// the password
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public string password;
    }
}
