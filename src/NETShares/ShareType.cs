using System;
namespace NETShares
{
    /// <summary>
    /// Disk is 0, so HasFlag(Disk) is true for every value. IPC (3) equals Printer|Device. Only
    /// Special is a separate bit, the sign bit, and it can be combined with any base type.
    /// </summary>
    [Flags]
    public enum ShareType : int
    {
        /// <summary>
        /// Disk
        /// </summary>
        Disk = 0,
        /// <summary>
        /// Printer
        /// </summary>
        Printer = 1,
        /// <summary>
        /// Device
        /// </summary>
        Device = 2,
        /// <summary>
        /// IPC
        /// </summary>
        IPC = 3,

        /// <summary>
        /// Special
        /// </summary>
        Special = -2147483648
    }
}
