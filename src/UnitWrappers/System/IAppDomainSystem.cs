/*
 * Puts the static AppDomain operations behind an instance interface, so code can get, create and
 * unload application domains through IAppDomain wrappers instead of calling AppDomain directly.
 */
namespace UnitWrappers.System {
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Runtime.InteropServices;
    using global::System.Security;
    using global::System.Security.Permissions;
    using global::System.Security.Policy;

    /// <summary>
    /// System interface
    /// </summary>
    [ComVisible(false)]
    public interface IAppDomainSystem {
        /// <summary>
        /// Wrapper for the domain the calling thread runs in.
        /// </summary>
        IAppDomain CurrentDomain { get; }
        
        void Unload(IAppDomain domain);

        IAppDomain CreateDomain(string friendlyName);

        IAppDomain CreateDomain(string friendlyName, Evidence securityInfo);

        [SecurityPermission(SecurityAction.Demand, ControlAppDomain = true)]
        IAppDomain CreateDomain(string friendlyName, Evidence securityInfo, AppDomainSetup info);

        /// <summary>
        /// grantSet becomes the new domain's permission set, and the listed strong names get full
        /// trust.
        /// </summary>
        IAppDomain CreateDomain(string friendlyName, Evidence securityInfo, AppDomainSetup info, PermissionSet grantSet, params StrongName[] fullTrustAssemblies);
 
        IAppDomain CreateDomain(string friendlyName, Evidence securityInfo, string appBasePath, string appRelativeSearchPath, bool shadowCopyFiles);
        
        /// <summary>
        /// adInit runs inside the new domain with adInitArgs as its arguments.
        /// </summary>
        IAppDomain CreateDomain(string friendlyName, Evidence securityInfo, string appBasePath, string appRelativeSearchPath, bool shadowCopyFiles, AppDomainInitializer adInit, string[] adInitArgs);
    }
}
