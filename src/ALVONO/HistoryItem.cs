/*
 * Holds one history record whose typed fields are set by callers, and asks the engine about it.
 * GetMounts reads the mount status for DataId, and IsMounted calls it on every read.
 * PopulateForRestore splits the job's stored machine path into destination path and machine name.
 * COM errors from the engine are turned into typed exceptions by Support.HandleComException, and
 * other failures become AlvonoException.
 */
using System;
using System.Collections.Generic;
using ALVONO.Exceptions;

namespace ALVONO
{
    public class HistoryItem
    {
        private readonly BackupClientEngineControlLib.IControl engine;

        #region Constructor

        public HistoryItem(BackupClientEngineControlLib.IControl engine)
        {
            this.engine = engine;
        }

        #endregion

        public Job Job { get; set; }

        public string ID { get; set; }

        public string DataId { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public DateTime EndTimeEx { get; set; }

        public Job.StatusSummaryEnum Status { get; set; }

        public int ErrorCount { get; set; }

        public int WarningCount { get; set; }

        public int InformationCount { get; set; }

        public Job.JobTypeEnum Type { get; set; }

        public bool IsRestorable { get; set; }

        /// <summary>
        /// Queries the engine on each read and can throw whatever GetMounts throws.
        /// </summary>
        public bool IsMounted
        {
            get { return GetMounts().Count > 0; }
        }

        public string RestoreBackupId { get; set; }

        public string RestoreMachineName { get; set; }

        public string RestoreDestinationPath { get; set; }

        public List<string> GetMounts()
        {
            // Job itself is not checked; a null Job fails here with a NullReferenceException
            // rather than a AlvonoException.
            AlvonoException.PreconditionNotNull(Job.Machine, Strings.MachineNullError);
            AlvonoException.PreconditionNotNull(Job.Machine.HyperVisor, Strings.HyperVisorNullError);
            AlvonoException.PreconditionNotNull(Job.Machine.HyperVisor.Configuration, Strings.ConfigurationNullError);
            AlvonoException.PreconditionNotNull(engine, Strings.EngineNullError);
            AlvonoException.PreconditionNotEmpty(DataId, Strings.DataIdEmptyError);

            var mounts = new List<string>();
            try
            {
                int status;
                string mountList;
                engine.alvono_GetMountStatus(DataId, out status, out mountList);
                //Note: Format will be 'D:\E:\'.
                //D is the physical drive and E is the mounted path.

                //Split it
                var mountedPaths = mountList.Split(':');
                // Each non-empty piece between colons gets its colon back, so "D:E:" yields "D:"
                // and "E:"; the empty piece after the trailing colon is dropped.
                foreach (var mountedPath in mountedPaths)
                {
                    if (!string.IsNullOrEmpty(mountedPath))
                    {
                        mounts.Add(string.Format("{0}:", mountedPath));
                    }
                }
            }
            catch (System.Runtime.InteropServices.COMException cex)
            {
                // HandleComException returns normally only for its Success code, and then the
                // mounts collected so far are returned. An AlvonoException it throws is not caught
                // by the catch below.
                Support.HandleComException(cex); //Rethrow
            }

            catch (Exception ex)
            {
                throw new AlvonoException(Strings.MountError, ex);
            }
            return mounts;
        }

        public void PopulateForRestore()
        {
            try
            {
                string destination;
                // A null Job or engine fails here and leaves through the general catch as a
                // RestoreError AlvonoException.
                engine.alvono_GetStoredMachinePath(Job.ID, out destination, 0);
                var startOfMachineName = destination.IndexOf("\\", StringComparison.Ordinal); //Note: We will have at least 1 '\' meaning we'll have a destination since 1 will be added to account for our '\\unc\path'
                var lastIndexOfBackSlash = destination.LastIndexOf("\\", StringComparison.Ordinal);

                // With no backslash, both restore fields keep their previous values.
                if (startOfMachineName == -1)
                {
                    return;
                }
                // For "a\b\c" the first backslash is at 1 and the last at 3, so the destination is
                // "b" and the machine name "c". With a single backslash only the machine name is
                // set.
                if (startOfMachineName < lastIndexOfBackSlash)
                {
                    //There are sub paths
                    startOfMachineName = startOfMachineName + 1;
                    RestoreDestinationPath = destination.Substring(startOfMachineName, lastIndexOfBackSlash - startOfMachineName);
                }
                RestoreMachineName = destination.Substring(lastIndexOfBackSlash + 1);
            }
            catch (System.Runtime.InteropServices.COMException cex)
            {
                Support.HandleComException(cex); //Rethrow
            }
            catch (Exception ex)
            {
                throw new AlvonoException(Strings.RestoreError, ex);
            }
        }
    }
}
