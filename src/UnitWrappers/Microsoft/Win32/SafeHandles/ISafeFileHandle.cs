/*
 * Declares a wrapper interface for a file safe handle that extends the general safe-handle wrapper
 * interface.
 */
namespace UnitWrappers.Microsoft.Win32.SafeHandles {
    using global::System;
    using global::System.Runtime.InteropServices;
    using global::Microsoft.Win32.SafeHandles;

    /// <summary>
    /// Fake object
    /// </summary>
    [ComVisible(false)]
    public interface ISafeFileHandle : UnitWrappers.System.Runtime.InteropServices.ISafeHandle {
        /// <summary>
        /// Hiding the inherited member returns SafeFileHandle without a cast.
        /// </summary>
        new global::Microsoft.Win32.SafeHandles.SafeFileHandle UnderlyingObject { get; }
    }
}
