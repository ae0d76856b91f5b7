/*
 * Registers the agent as a Windows service that runs as LocalSystem and starts manually by
 * default. Before installation, the install context parameters startMode, account, username,
 * password and depends override those defaults. ServiceStartMode cannot express a delayed
 * automatic start, so the service is installed as Automatic and then switched to delayed by a
 * handler that runs after installation.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;
using ServiceController;

namespace ManagementServer.Agent.Service
{
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private readonly ServiceProcessInstaller serviceProcessInstaller;
        private readonly System.ServiceProcess.ServiceInstaller serviceInstaller;
        /// <summary>
        /// Stays Manual unless a startMode parameter is given; only the AutomaticDelayedStart value
        /// triggers work after installation.
        /// </summary>
        private WindowsServiceStartupChangeTypes startupType = WindowsServiceStartupChangeTypes.Manual;

        public ProjectInstaller()
        {
            this.serviceInstaller = new System.ServiceProcess.ServiceInstaller()
            {
                StartType = System.ServiceProcess.ServiceStartMode.Manual,
                ServiceName = "Backup Client Agent Service",
                DisplayName = "Backup Client Agent Service",
                Description = "Backup Client Agent Service"
            };

            // Runs after the service is registered and reads startupType as OnBeforeInstall left
            // it.
            this.serviceInstaller.AfterInstall += (sender, e) => 
            {
                if (this.startupType == WindowsServiceStartupChangeTypes.AutomaticDelayedStart)
                {
                    // Delayed automatic start exists only from Windows NT major version 6 onward;
                    // on older systems the service is left as plain Automatic.
                    const int minimumPlatformMajorVersion = 6;
                    OperatingSystem osInfo = Environment.OSVersion;
                    if (osInfo.Platform == PlatformID.Win32NT && osInfo.Version.Major >= minimumPlatformMajorVersion)
                    {
                        var serviceController = new ServiceController.ServiceController("Backup Client Agent Service");
                        serviceController.SetStartupType(this.startupType);
                    }
                }
            };

            this.Installers.Add(this.serviceInstaller);

            this.serviceProcessInstaller = new ServiceProcessInstaller()
            {
                Account = ServiceAccount.LocalSystem
            };

            this.Installers.Add(this.serviceProcessInstaller);
        }

        #region Public Methods
        public string GetContextParameter(string key)
        {
            string value = this.Context.Parameters[key];
            // A missing key yields null, which every caller treats the same as an empty value.
            return value == null ? null : value.Trim();
        }
        #endregion

        #region Protected Methods
        protected override void OnBeforeInstall(System.Collections.IDictionary savedState)
        {
            base.OnBeforeInstall(savedState);

            var startMode = System.ServiceProcess.ServiceStartMode.Manual;
            var contextParam = GetContextParameter("startMode");
            if (!string.IsNullOrEmpty(contextParam))
            {
                // Matched case-sensitively; any other value must name a ServiceStartMode member,
                // ignoring case, or Enum.Parse throws and installation fails.
                if (contextParam == WindowsServiceStartupChangeTypes.AutomaticDelayedStart.ToString())
                {
                    startMode = System.ServiceProcess.ServiceStartMode.Automatic;
                }
                else 
                {
                    startMode = (System.ServiceProcess.ServiceStartMode)Enum.Parse(typeof(System.ServiceProcess.ServiceStartMode), contextParam, true);
                }
                
                // The same text is parsed again, so it must also name a
                // WindowsServiceStartupChangeTypes member or Enum.Parse throws.
                this.startupType = (WindowsServiceStartupChangeTypes)Enum.Parse(typeof(WindowsServiceStartupChangeTypes), contextParam, true);
            }

            this.serviceInstaller.StartType = startMode;

            var account = ServiceAccount.LocalSystem;
            contextParam = GetContextParameter("account");
            if (!string.IsNullOrEmpty(contextParam))
            {
                // Parsed ignoring case, so "localservice" or "User" select the matching
                // ServiceAccount; an unknown name throws.
                account = (ServiceAccount)Enum.Parse(typeof(ServiceAccount), contextParam, true);
            }

            this.serviceProcessInstaller.Account = account;

            // Credentials are set only when given; a missing or empty value leaves the installer's
            // property untouched.
            contextParam = GetContextParameter("username");
            if (!string.IsNullOrEmpty(contextParam))
            {
                this.serviceProcessInstaller.Username = contextParam;
            }

            contextParam = GetContextParameter("password");
            if (!string.IsNullOrEmpty(contextParam))
            {
                this.serviceProcessInstaller.Password = contextParam;
            }

            contextParam = GetContextParameter("depends");
            if (!string.IsNullOrEmpty(contextParam))
            {
                // "Tcpip,Dnscache" becomes two dependency names; entries are not trimmed, so a
                // space after a comma stays part of the next name.
                string[] serviceList = contextParam.Split(new char[] { ',' });
                this.serviceInstaller.ServicesDependedOn = serviceList;
            }
        }
        #endregion
    }
}
