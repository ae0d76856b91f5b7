namespace UnitWrappers.System {
    using global::System;
    using global::System.Collections.Generic;
    using global::System.IO;
    using global::System.Linq;
    using global::System.Text;
    using global::System.Security;
    using global::System.Security.Permissions;
    using global::System.Runtime.InteropServices;

    /// <summary>
    /// Interface to our console object. 
    /// </summary>
    [ComVisible(false)]
    public interface IConsole {
        /// <summary>
        /// Gets or sets the foreground color of the console.
        /// </summary>
        ConsoleColor ForegroundColor { [SecuritySafeCritical] get; [SecuritySafeCritical] set; }

        /// <summary>
        /// Sets the foreground and background console colors to their defaults.
        /// </summary>
        [SecuritySafeCritical]
        void ResetColor();

        /// <summary>
        /// Gets the standard output stream.
        /// </summary>
        TextWriter Out { [SecuritySafeCritical][HostProtection(SecurityAction.LinkDemand, UI = true)]get; }

        /// <summary>
        /// Sets the Out property to the specified TextWriter object.
        /// </summary>
        /// <param name="newOut">Buffered output stream</param>
        [SecuritySafeCritical][HostProtection(SecurityAction.LinkDemand, UI = true)]
        void SetOut(TextWriter newOut);
           
        /// <summary>
        /// Writes the specified Unicode character to the standard output stream
        /// </summary>
        /// <param name="value">Value.</param>
        [HostProtection(SecurityAction.LinkDemand, UI = true)]
        void Write(Char value);

        /// <summary>
        /// Writes the specified string value to the standard output stream
        /// </summary>
        /// <param name="value">Value.</param>
        [HostProtection(SecurityAction.LinkDemand, UI = true)]
        void Write(string value);

        /// <summary>
        /// Writes the current line terminator to the standard output stream.
        /// </summary>
        [HostProtection(SecurityAction.LinkDemand, UI = true)]
        void WriteLine();

        /// <summary>
        /// Writes the specified string value, followed by the current line terminator, to the standard output stream.
        /// </summary>
        /// <param name="value">Value.</param>
        [HostProtection(SecurityAction.LinkDemand, UI = true)]
        void WriteLine(string value);

        /// <summary>
        /// Writes the text representation of the specified object, followed by the current line terminator, 
        /// to the standard output stream using the specified format information.
        /// </summary>
        /// <param name="format">Format.</param>
        /// <param name="arg0">Arg0.</param>
        [HostProtection(SecurityAction.LinkDemand, UI = true)]
        void WriteLine(string format, object arg0);

        /// <summary>
        /// Writes the text representation of the specified array of objects, 
        /// followed by the current line terminator, to the standard output stream 
        /// using the specified format information.
        /// </summary>
        /// <param name="format">Format.</param>
        /// <param name="arg">Arg.</param>
       [HostProtection(SecurityAction.LinkDemand, UI = true)]
        void WriteLine(string format, params object[] arg);

        /// <summary>
        /// Writes the text representation of the specified objects, followed by the current line terminator, 
        /// to the standard output stream using the specified format information.
        /// </summary>
        /// <param name="format">Format.</param>
        /// <param name="arg0">Arg0.</param>
        /// <param name="arg1">Arg1.</param>
        [HostProtection(SecurityAction.LinkDemand, UI = true)]
        void WriteLine(string format, object arg0, object arg1);

        /// <summary>
        /// Writes the text representation of the specified objects, followed by the current line terminator, 
        /// to the standard output stream using the specified format information.
        /// </summary>
        /// <param name="format">Format.</param>
        /// <param name="arg0">Arg0.</param>
        /// <param name="arg1">Arg1.</param>
        /// <param name="arg2">Arg2.</param>
        [HostProtection(SecurityAction.LinkDemand, UI = true)]
        void WriteLine(string format, object arg0, object arg1, object arg2);
    }
}
