namespace ManagementServer.Common {
    using System;

    /// <summary>
    /// Members take implicit values: PlainText 0, Summary 1, Details 2. Adding a member anywhere
    /// but the end renumbers the ones after it, which changes any value stored or sent as a number.
    /// </summary>
    public enum LogFileType {
        /// <summary>
        /// Simple log file with timestamped rows.
        /// </summary>
        PlainText,

        Summary,

        Details,
    }
}

namespace ServiceController {
    /// <summary> 
    /// The Windows service startup state values
    /// </summary>
    public enum WindowsServiceStartupTypes {
        /// <summary> 
        /// Auto
        /// </summary>
        Auto = 0,
        /// <summary> 
        /// Manual
        /// </summary>
        Manual,
        /// <summary> 
        /// Boot
        /// </summary>
        Boot,
        /// <summary> 
        /// System
        /// </summary>
        System,
        /// <summary> 
        /// Disabled
        /// </summary>
        Disabled,
        /// <summary>
        /// Automatic (Delayed Start)
        /// </summary>
        AutomaticDelayedStart
    }

    /// <summary> 
    /// The change type values
    /// </summary>
    public enum WindowsServiceStartupChangeTypes {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0,
        /// <summary> 
        /// Auto
        /// </summary>
        Automatic,
        /// <summary> 
        /// Manual
        /// </summary>
        Manual,
        /// <summary> 
        /// Boot
        /// </summary>
        Boot,
        /// <summary> 
        /// System
        /// </summary>
        System,
        /// <summary> 
        /// Disabled
        /// </summary>
        Disabled,
        /// <summary>
        /// Automatic (Delayed Start)
        /// </summary>
        AutomaticDelayedStart
    }

}
