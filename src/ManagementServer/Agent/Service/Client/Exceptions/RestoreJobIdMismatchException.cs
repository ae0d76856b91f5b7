using System;

namespace ManagementServer.Agent.Service.Client.Exceptions
{
    public class RestoreJobIdMismatchException : Exception
    {
        public string ExpectedScriptName { get; set; }
        public string ReturnedScriptName { get; set; }

        /// <summary>
        /// Keeps both script names so that callers can report which restore job was matched
        /// wrongly.
        /// </summary>
        public RestoreJobIdMismatchException(string expectedScriptName, string returnedScriptName)
            : base($"Restore job id determination mismatch, expected {expectedScriptName}, found {returnedScriptName}")
        {
            ExpectedScriptName = expectedScriptName;
            ReturnedScriptName = returnedScriptName;
        }
    }
}
