/*
 * Declares exception types for the engine failures, each deriving directly from AlvonoException.
 * All but CantDeleteRestorableHistoryException take a numeric code and the caught exception, and
 * pass both to the base with a null message. As a result, Code holds the value, InnerException
 * holds the cause, and Message is the .NET default text naming the type. None adds state or
 * behaviour, so callers tell failures apart only by catching the concrete type or by reading Code.
 */
namespace ALVONO.Exceptions
{
    using System;
    using BackupClientEngineControlLib;

    #region ComExceptions

    /// <summary>
    /// The code is stored exactly as given. Nothing compares it with
    /// RecognizedCOMCodes.UnsupportedOperatingSystemCode (2517).
    /// </summary>
    public class ComUnsupportedOperatingSystemException : AlvonoException
    {
        public ComUnsupportedOperatingSystemException(long code, Exception innerException) : base(code, innerException) { }
    }

    /// <summary>
    /// Its name mirrors RecognizedCOMCodes.JobIsNotRunningException (2858). JobNotRunningException
    /// further down is a separate type, so a catch for one does not catch the other.
    /// </summary>
    public class ComJobIsNotRunningException : AlvonoException
    {
        public ComJobIsNotRunningException(long code, Exception innerException) : base(code, innerException) { }
    }

    public class ComEngineConnectionFailedException : AlvonoException
    {
        public ComEngineConnectionFailedException(long code, Exception innerException) : base(code, innerException) { }
    }

    /// <summary>
    /// Like every type here, it can be caught as AlvonoException. Code then tells which failure it
    /// was, since Message carries only the type name.
    /// </summary>
    public class ComNelMachineReassignedException : AlvonoException
    {
        public ComNelMachineReassignedException(long code, Exception innerException) : base(code, innerException) { }
    }

    public class ComNelEmptyMachineIdException : AlvonoException
    {
        public ComNelEmptyMachineIdException(long code, Exception innerException) : base(code, innerException) { }
    }

    /// <summary>
    /// This type lacks the Com prefix but is built the same way as its neighbours. The enum also
    /// holds JobNotRunningCode, a negative value, and a long Code keeps such values as they are.
    /// </summary>
    public class JobNotRunningException : AlvonoException
    {
        public JobNotRunningException(long code, Exception innerException) : base(code, innerException) { }
    }

    public class ComToolsNotRunningException : AlvonoException
    {
        public ComToolsNotRunningException(long code, Exception innerException) : base(code, innerException) { }
    }

    public class ComNelJobIsRunningException : AlvonoException
    {
        public ComNelJobIsRunningException(long code, Exception innerException) : base(code, innerException) { }
    }

    /// <summary>
    /// innerException may be null. In that case InnerException is null while Code is still set.
    /// </summary>
    public class ComVirtualDiskInUseException : AlvonoException
    {
        public ComVirtualDiskInUseException(long code, Exception innerException) : base(code, innerException) { }
    }

    public class ComBackupFilesNotFoundException : AlvonoException
    {
        public ComBackupFilesNotFoundException(long code, Exception innerException) : base(code, innerException) { }
    }

    public class ComOperationNotSupportedException : AlvonoException
    {
        public ComOperationNotSupportedException(long code, Exception innerException) : base(code, innerException) { }
    }

    public class ComRestoreOperationFailedException : AlvonoException
    {
        public ComRestoreOperationFailedException(long code, Exception innerException) : base(code, innerException) { }
    }

    public class ComSourceEqualsTargetException : AlvonoException
    {
        public ComSourceEqualsTargetException(long code, Exception innerException) : base(code, innerException) { }
    }

    public class ComTargetMismatchException : AlvonoException
    {
        public ComTargetMismatchException(long code, Exception innerException) : base(code, innerException) { }
    }

    public class ComMountOperationFailedException : AlvonoException
    {
        public ComMountOperationFailedException(long code, Exception innerException) : base(code, innerException) { }
    }

    /// <summary>
    /// Built with no code and no inner exception, so Code reads 0. The whole message comes from
    /// Strings.CantDeleteRestorableHistoriesError.
    /// </summary>
    public class CantDeleteRestorableHistoryException : AlvonoException
    {
        public CantDeleteRestorableHistoryException() : base(String.Format(Strings.CantDeleteRestorableHistoriesError)) { }
    }

    public class ComNelVMException : AlvonoException
    {
        public ComNelVMException(long code, Exception innerException) : base(code, innerException) { }
    }

    public class ComNelApplicationUpdateException : AlvonoException
    {
        public ComNelApplicationUpdateException(long code, Exception innerException) : base(code, innerException) { }
    }

    public class ComNelInvalidServiceUrlException : AlvonoException
    {
        public ComNelInvalidServiceUrlException(long code, Exception innerException) : base(code, innerException) { }
    }

    public class ComNelFunctionFailureException : AlvonoException
    {
        public ComNelFunctionFailureException(long code, Exception innerException) : base(code, innerException) { }
    }

    public class ComNelUpdateServiceFailureException : AlvonoException
    {
        public ComNelUpdateServiceFailureException(long code, Exception innerException) : base(code, innerException) { }
    }

    public class ComNelSnapshotFailedException : AlvonoException
    {
        public ComNelSnapshotFailedException(long code, Exception innerException) : base(code, innerException) { }
    }

    public class ComNelProcessFailedException : AlvonoException
    {
        public ComNelProcessFailedException(long code, Exception innerException) : base(code, innerException) { }
    }

    /// <summary>
    /// This type is unrelated to HypervisorDoesNotExistException, so a handler expecting a missing
    /// hypervisor must catch both.
    /// </summary>
    public class ComNelHyperVisorNotFoundException : AlvonoException
    {
        public ComNelHyperVisorNotFoundException(long code, Exception innerException) : base(code, innerException) { }
    }

    public class ComNelHyperVisorExistsException : AlvonoException
    {
        public ComNelHyperVisorExistsException(long code, Exception innerException) : base(code, innerException) { }
    }

    public class ComNelMachineNotFoundException : AlvonoException
    {
        public ComNelMachineNotFoundException(long code, Exception innerException) : base(code, innerException) { }
    }

    public class ComNelMachineExistsException : AlvonoException
    {
        public ComNelMachineExistsException(long code, Exception innerException) : base(code, innerException) { }
    }

    public class ComNelUnmappedPathException : AlvonoException
    {
        public ComNelUnmappedPathException(long code, Exception innerException) : base(code, innerException) { }
    }

    public class ComNelJobfileFromIdNotFoundException : AlvonoException
    {
        public ComNelJobfileFromIdNotFoundException(long code, Exception innerException) : base(code, innerException) { }
    }

    public class ComNelJobInProgressException : AlvonoException
    {
        public ComNelJobInProgressException(long code, Exception innerException) : base(code, innerException) { }
    }

    /// <summary>
    /// The name differs from System.Runtime.InteropServices.COMException only in letter case. C#
    /// keeps the two apart, so catch (COMException) never catches this type.
    /// </summary>
    public class ComException : AlvonoException
    {
        public ComException(long code, Exception innerException) : base(code, innerException) { }
    }

    /// <summary>
    /// This is a separate type from ComEngineConnectionFailedException, and catching one does not
    /// catch the other.
    /// </summary>
    public class ComConnectionFailedException : AlvonoException
    {
        public ComConnectionFailedException(long code, Exception innerException) : base(code, innerException) { }
    }

    public class ComProcessFailedException : AlvonoException
    {
        public ComProcessFailedException(long code, Exception innerException) : base(code, innerException) { }
    }

    public class ComMissingParameterException : AlvonoException
    {
        public ComMissingParameterException(long code, Exception innerException) : base(code, innerException) { }
    }

    public class ComNoSuchMachineException : AlvonoException
    {
        public ComNoSuchMachineException(long code, Exception innerException) : base(code, innerException) { }
    }

    public class ComInvalidReplicationStateChangeException : AlvonoException
    {
        public ComInvalidReplicationStateChangeException(long code, Exception innerException) : base(code, innerException) { }
    }

    /// <summary>
    /// This type derives from AlvonoException like the rest. A catch (AlvonoException) block, such
    /// as those in VMwareMachine, therefore rethrows it rather than wrapping it.
    /// </summary>
    public class ComUnexpectedException : AlvonoException
    {
        public ComUnexpectedException(long code, Exception innerException) : base(code, innerException) { }
    }

    #endregion
}
