/*
 * Exceptions for a hypervisor lookup that failed and for an ALVONOType value with no matching
 * hypervisor. Each keeps the offending id or type in a property.
 */
using BackupClientEngineControlLib;

namespace ALVONO.Exceptions
{
    using System;

    public class HypervisorDoesNotExistException : AlvonoException
    {
        /// <summary>
        /// Only this overload leaves HypervisorId null and Code 0.
        /// </summary>
        public HypervisorDoesNotExistException(string hypervisorId)
            : base(String.Format("Hypervisor with id '{0}' does not exist.", hypervisorId)) { }

        /// <summary>
        /// The message spreads the id, code and details over three lines joined by \r\n.
        /// </summary>
        public HypervisorDoesNotExistException(string hypervisorId, int errorCode, string errorDetails)
            : base(errorCode, String.Format("Hypervisor with id '{0}' does not exist.\r\nError code: {1}\r\nError details: {2}", hypervisorId, errorCode, errorDetails))
        {
            this.HypervisorId = hypervisorId;
        }

        public string HypervisorId { get; set; }
    }

    public class UnknownHypervisorTypeException : AlvonoException
    {
        public UnknownHypervisorTypeException(ALVONOType alvonoType) : base(String.Format(Strings.HyperVisorTypeNotRecognizedError, alvonoType))
        {
            AlvonoType = alvonoType;
        }

        public ALVONOType AlvonoType { get; set; }
    }
}
