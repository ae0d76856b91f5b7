using System;
using System.Diagnostics;
using System.ServiceProcess;

namespace ServiceController
{
    /// <summary>
    /// A Windows service controller that can also restart the service and change its startup type.
    /// </summary>
    public class ServiceController : System.ServiceProcess.ServiceController
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(60);

        public ServiceController(string serviceName) : base(serviceName)
        {
        }

        /// <summary>
        /// Stops the service when it is not stopped, waits until it has stopped, starts it and
        /// waits a while for it to run. A service still starting afterwards shows in Status.
        /// </summary>
        public void Restart()
        {
            if (Status != ServiceControllerStatus.Stopped)
            {
                Stop();
                WaitForStatus(ServiceControllerStatus.Stopped, Timeout);
            }

            Start();

            try
            {
                WaitForStatus(ServiceControllerStatus.Running, Timeout);
            }
            catch (System.ServiceProcess.TimeoutException)
            {
            }
        }

        /// <summary>
        /// Changes the startup type with "sc config", which the service manager applies at once.
        /// </summary>
        public void SetStartupType(WindowsServiceStartupChangeTypes startupType)
        {
            string start;
            switch (startupType)
            {
                case WindowsServiceStartupChangeTypes.Automatic:
                    start = "auto";
                    break;
                case WindowsServiceStartupChangeTypes.Manual:
                    start = "demand";
                    break;
                case WindowsServiceStartupChangeTypes.Boot:
                    start = "boot";
                    break;
                case WindowsServiceStartupChangeTypes.System:
                    start = "system";
                    break;
                case WindowsServiceStartupChangeTypes.Disabled:
                    start = "disabled";
                    break;
                case WindowsServiceStartupChangeTypes.AutomaticDelayedStart:
                    start = "delayed-auto";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("startupType", startupType, "Unknown startup type.");
            }

            var startInfo = new ProcessStartInfo("sc.exe", string.Format("config \"{0}\" start= {1}", ServiceName, start))
            {
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using (var process = Process.Start(startInfo))
            {
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(string.Format("sc config of service {0} failed with exit code {1}.", ServiceName, process.ExitCode));
                }
            }
        }
    }
}
