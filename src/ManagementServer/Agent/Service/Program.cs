/*
 * Process entry point that hands one WindowsService instance to the service control manager. Any
 * exception escaping the run is written to the Windows event log under the service's name and
 * rethrown, so the process still fails.
 */
using System;
using System.ServiceProcess;

namespace ManagementServer.Agent.Service
{
    public static class Program
    {
        public static void Main()
        {
            try
            {
                var servicesToRun = new ServiceBase[]
                {
                    new WindowsService()
                };

                ServiceBase.Run(servicesToRun);
            }
            catch (Exception ex)
            {
                var eventLog = new System.Diagnostics.EventLog();
                eventLog.Source = "Backup Client Agent Service";                
                eventLog.WriteEntry(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);                
                throw;
            }
        }
    }
}
