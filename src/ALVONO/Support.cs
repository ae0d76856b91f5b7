/*
 * Provides static helpers. ResolveToUNC rewrites a mapped-drive path into its network share form
 * through a WMI Win32_LogicalDisk lookup. ALVONOTypeOf maps a hypervisor object to its ALVONOType
 * by concrete class. HandleComException converts a COMException from the engine into a typed
 * exception. Callers pass the COMException on from a catch block and rely on HandleComException to
 * throw, since it returns only for the Success code.
 */
using System;
using System.Globalization;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using ALVONO.Exceptions;
using BackupClientEngineControlLib;

namespace ALVONO
{
    public class Support
    {
        #region Methods

        /// <summary>
        /// Paths starting with a double backslash count as UNC already and come back untouched; any
        /// other path goes to WMI for its drive.
        /// </summary>
        public static String ResolveToUNC(String path)
        {
            if (path.StartsWith(@"\\"))
            {
                return path;
            }

            // GetDirectoryRoot gives "Z:\" for "Z:\dir\f", and removing the separator leaves "Z:",
            // the key form the Win32_LogicalDisk lookup uses.
            var root = Directory.GetDirectoryRoot(path);
            //Using separator ensures that the index of the remove operation didn't occur somewhere in the middle of the string
            var strippedOfSeperator = root.Replace(Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture), string.Empty);

            // The ManagementObject is disposed when the lookup ends, whichever branch returns.
            using (var disk = new ManagementObject())
            {
                disk.Path = new ManagementPath(string.Format("Win32_LogicalDisk='{0}'", strippedOfSeperator));

                // DriveType 4 marks a network drive, whose ProviderName is the share such as
                // "\\srv\share"; any other drive maps to its own root "Z:\".
                var unc = Convert.ToUInt32(disk["DriveType"]) == 4 ? Convert.ToString(disk["ProviderName"]) : string.Format(@"{0}{1}", strippedOfSeperator, Path.DirectorySeparatorChar);

                // A local path starts with its own root and is returned as is. On a network drive
                // "Z:\dir" becomes "\\srv\share\dir", and "Z:\" becomes "\\srv\share" once the
                // trailing separator is trimmed. Replace swaps every "Z:" in the path, not just
                // the leading one.
                return path.StartsWith(unc) ? path : path.Replace(strippedOfSeperator, unc).TrimEnd(Path.DirectorySeparatorChar);
            }
        }

        /// <summary>
        /// Only HyperVHyperVisor and VMwareHyperVisor, or their subclasses, are recognised. Any
        /// other hypervisor, and null, which fails both is checks, throws AlvonoException.
        /// </summary>
        public static ALVONOType ALVONOTypeOf(IHypervisor hypervisor)
        {
            if (hypervisor is HyperVHyperVisor)
            {
                return ALVONOType.HYPERV;
            }

            if (hypervisor is VMwareHyperVisor)
            {
                return ALVONOType.VMWARE;
            }

            throw new AlvonoException(Strings.HyperVisorTypeNotRecognizedError);
        }

        #region Handling

        /// <summary>
        /// Keeps only the low 16 bits of the HRESULT, e.g. 0x80040123 becomes 0x0123, and casts
        /// them to RecognizedCOMCodes. Every matching case throws its own exception type, carrying
        /// that short code and the original as inner exception, except Success, which returns
        /// normally.
        /// </summary>
        public static void HandleComException(COMException sourceException)
        {
            //Get a hold of the actual error code without the heading
            var newErrorCode = sourceException.ErrorCode & 0xFFFF; //Chop off unnecessary heading

            // The cast never fails: a value that is not a named member still reaches the switch
            // and falls to default.
            var code = (AlvonoException.RecognizedCOMCodes)newErrorCode;

            switch (code)
            {
                case AlvonoException.RecognizedCOMCodes.NelVMExceptionCode:
                    throw new ComNelVMException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.NelApplicationUpdateExceptionCode:
                    throw new ComNelApplicationUpdateException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.NelInvalidServiceUrlCode:
                    throw new ComNelInvalidServiceUrlException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.NelFunctionFailureCode:
                    throw new ComNelFunctionFailureException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.NelUpdateServiceFailureCode:
                    throw new ComNelUpdateServiceFailureException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.NelSnapshotFailedCode:
                    throw new ComNelSnapshotFailedException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.NelProcessFailedCode:
                    throw new ComNelProcessFailedException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.NelHyperVisorNotFoundExceptionCode:
                    throw new ComNelHyperVisorNotFoundException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.NelHyperVisorExistsExceptionCode:
                    throw new ComNelHyperVisorExistsException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.NelMachineNotFoundExceptionCode:
                    throw new ComNelMachineNotFoundException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.NelMachineExistsExceptionCode:
                    throw new ComNelMachineExistsException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.NelUnmappedPathExceptionCode:
                    throw new ComNelUnmappedPathException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.NelJobfileFromIdNotFoundExceptionCode:
                    throw new ComNelJobfileFromIdNotFoundException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.NelJobInProgressExceptionCode:
                    throw new ComNelJobInProgressException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.NelMachineReassignedExceptionCode:
                    throw new ComNelMachineReassignedException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.NelEmptyMachineIdExceptionCode:
                    throw new ComNelEmptyMachineIdException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.NelJobIsRunningExceptionCode:
                    throw new ComNelJobIsRunningException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.ExceptionCode:
                    throw new ComException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.ConnectionFailedCode:
                    throw new ComConnectionFailedException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.ProcessFailedCode:
                    throw new ComProcessFailedException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.MissingParameterCode:
                    throw new ComMissingParameterException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.NoSuchMachineCode:
                    throw new ComNoSuchMachineException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.InvalidReplicationStateChangeCode:
                    throw new ComInvalidReplicationStateChangeException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.VirtualDiskInUseCode:
                    throw new ComVirtualDiskInUseException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.EngineConnectionFailedException:
                    throw new ComEngineConnectionFailedException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.JobIsNotRunningException:
                    throw new ComJobIsNotRunningException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.ToolsNotRunningCode:
                    throw new ComToolsNotRunningException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.BackupFilesNotFoundCode:
                    throw new ComBackupFilesNotFoundException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.MountOperationFailedCode:
                    throw new ComMountOperationFailedException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.OperationNotSupportedCode:
                    throw new ComOperationNotSupportedException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.RestoreOperationFailedCode:
                    throw new ComRestoreOperationFailedException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.SourceEqualsTargetCode:
                    throw new ComSourceEqualsTargetException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.TargetMismatchCode:
                    throw new ComTargetMismatchException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.UnsupportedOperatingSystemCode:
                    throw new ComUnsupportedOperatingSystemException(newErrorCode, sourceException);
                case AlvonoException.RecognizedCOMCodes.Success:
                    return;
                default:
                    // Reached only when the low 16 bits match no case. JobNotRunningCode is
                    // compared with the full 32-bit ErrorCode, and its exception keeps that full
                    // code. Every other unmatched code becomes ComUnexpectedException with the
                    // short code.
                    if ((AlvonoException.RecognizedCOMCodes)sourceException.ErrorCode == AlvonoException.RecognizedCOMCodes.JobNotRunningCode)
                    {
                        throw new JobNotRunningException(sourceException.ErrorCode, sourceException);
                    }
                    throw new ComUnexpectedException(newErrorCode, sourceException);
            }
        }

        #endregion Handling

        #endregion
    }
}
