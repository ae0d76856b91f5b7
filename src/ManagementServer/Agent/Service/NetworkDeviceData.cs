#region Imported Types

using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security.Principal;

#endregion Imported Types
namespace ALVONO
{
    /// <summary>
    /// Each string is marshaled as a fixed inline buffer, so the native layout is always the same
    /// size. With the default ANSI charset that is 400+1040+512*3 = 2976 bytes. A longer string is
    /// cut to SizeConst-1 characters so the terminating null fits.
    /// </summary>
    public struct NetworkDeviceData
    {
        /// <summary>
        /// the drive name
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 400)]
        public string DeviceName;
        /// <summary>
        /// the path
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1040)]
        public string Path;
        /// <summary>
        /// the domain
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public string Domain;
        /// <summary>
        /// the user name
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public string Username;
        /// <summary>
        /// the password
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public string Password;
    }
}
