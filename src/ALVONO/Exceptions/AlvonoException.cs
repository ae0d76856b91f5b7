/*
 * Defines AlvonoException, the base of the program's exception types, which carries a numeric Code
 * besides the message and inner exception. It also defines two small subclasses. Its static guard
 * helpers throw PreconditionException or AssertionException when a check fails. Because both of
 * those derive from AlvonoException, the catch (AlvonoException) blocks elsewhere rethrow them
 * unwrapped. RecognizedCOMCodes lists named numeric failure codes.
 */
using ALVONO.Logging;
using BackupClientEngineControlLib;
using System;

namespace ALVONO.Exceptions
{
    public class JobNotFoundException : AlvonoException
    {
        /// <summary>
        /// The message is Strings.JobIDNotFound with jobId put in its placeholder. No code is
        /// passed, so Code stays 0.
        /// </summary>
        public JobNotFoundException(string jobId)
            : base(String.Format(Strings.JobIDNotFound, jobId))
        {
        }
    }

    public class AssertionException : AlvonoException
    {
        public AssertionException(string message)
            : base(message)
        {
        }
    }

    public class AlvonoException : Exception
    {
        public AlvonoException() : base() { }
        /// <summary>
        /// Passes a null message on, so Message falls back to the .NET default text that names the
        /// exception type.
        /// </summary>
        public AlvonoException(long code, Exception innerException = null) : this(code, null, innerException) { }

        public AlvonoException(long code, string message, Exception innerException = null)
            : base(message, innerException)
        {
            this.Code = code;
        }

        /// <summary>
        /// A call with a single string picks this overload over the next one, because C# prefers
        /// the candidate that needs no default argument. Both leave Code at 0.
        /// </summary>
        public AlvonoException(string message) : base(message) { }
        public AlvonoException(string message, Exception innerException = null) : base(message, innerException) {  }

        /// <summary>
        /// This is 0 unless a code-taking constructor or a later set assigns it.
        /// </summary>
        public long Code { get; set; }

        /// <summary>
        /// The Precondition* helpers throw PreconditionException and the Assert* helpers throw
        /// AssertionException. Apart from that, each pair behaves the same.
        /// </summary>
        public static void PreconditionNotNull(Object o, string message)
        {
            if (o == null)
            {
                throw new PreconditionException(message);
            }
        }

        public static void AssertNotNull(Object o, string message)
        {
            if (o == null)
            {
                throw new AssertionException(message);
            }
        }

        public static void PreconditionTrue(bool isTrue, string message)
        {
            if (!isTrue)
            {
                throw new PreconditionException(message);
            }
        }

        /// <summary>
        /// Its sense is inverted compared with PreconditionTrue: it throws when the flag is true.
        /// </summary>
        public static void AssertFalse(bool isFalse, string message)
        {
            if (isFalse)
            {
                throw new AssertionException(message);
            }
        }

        /// <summary>
        /// Both null and "" fail. A string of only spaces passes.
        /// </summary>
        public static void PreconditionNotEmpty(string value, string message)
        {
            if (String.IsNullOrEmpty(value))
            {
                throw new PreconditionException(message);
            }
        }

        public static void AssertNotEmpty(string value, string message)
        {
            if (String.IsNullOrEmpty(value))
            {
                throw new AssertionException(message);
            }
        }

        /// <summary>
        /// Success is 0. Members after an explicit value count upward from it, so
        /// ConnectionFailedCode is 2501 and TargetMismatchCode is 2513.
        /// </summary>
        public enum RecognizedCOMCodes
        {
            Success,
            NelVMExceptionCode = 2750,
            NelApplicationUpdateExceptionCode = 2751,
            NelInvalidServiceUrlCode = 2752,
            NelFunctionFailureCode = 2753,
            NelUpdateServiceFailureCode = 2754,
            NelSnapshotFailedCode = 2755,
            NelProcessFailedCode = 2756,
            NelHyperVisorNotFoundExceptionCode = 2850,
            NelHyperVisorExistsExceptionCode = 2851,
            NelMachineNotFoundExceptionCode = 2852,
            NelMachineExistsExceptionCode = 2853,
            NelUnmappedPathExceptionCode = 2854,
            NelJobfileFromIdNotFoundExceptionCode = 2855,
            NelJobInProgressExceptionCode = 2856,
            EngineConnectionFailedException = 2857,
            JobIsNotRunningException = 2858,
            NelMachineReassignedExceptionCode = 2859,
            NelEmptyMachineIdExceptionCode = 2860,
            NelJobIsRunningExceptionCode = 2861,
            ExceptionCode = 2500,
            ConnectionFailedCode, 
            ProcessFailedCode, 
            MissingParameterCode, 
            NoSuchMachineCode, 
            InvalidReplicationStateChangeCode, 
            VirtualDiskInUseCode, 
            ToolsNotRunningCode, 
            BackupFilesNotFoundCode,
            MountOperationFailedCode,
            OperationNotSupportedCode,
            RestoreOperationFailedCode,
            SourceEqualsTargetCode,
            TargetMismatchCode,
            /// <summary>
            /// This value is set explicitly to 2517, so no member has 2514 to 2516.
            /// </summary>
            UnsupportedOperatingSystemCode = 2517,
            JobNotRunningCode = -536805371,
        }
    }
}
