using System;

namespace ManagementServer.Agent.Service.Client.Exceptions
{
    public class JobNotFoundException : Exception
    {
        /// <summary>
        /// JobId is long, though the job ids read in RawCalls are int.
        /// </summary>
        public JobNotFoundException(long jobId) : base($"The job id {jobId} is not found.")
        {
            JobId = jobId;
        }

        public long JobId { get; set; }
    }
}
