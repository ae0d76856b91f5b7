using System;

namespace ManagementServer.Agent.Service.Client.Exceptions
{
    public class RestoreJobIdDeterminationTimeoutException : Exception
    {
        public RestoreJobIdDeterminationTimeoutException()
            :base($"Timeout while determining restore job's id.")
        {
        }
    }
}
