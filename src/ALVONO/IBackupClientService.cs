using System.Collections.Generic;

namespace ALVONO
{
    /// <summary>
    /// The backup engine as the agent reaches it. The static helpers of BackupClientService
    /// (Instance, Logger, GetString, PutString and the time conversions) are called on the class.
    /// </summary>
    public interface IBackupClientService
    {
        /// <summary>
        /// Null until InitObjects has made the engine object, and again after InvalidateObjects.
        /// </summary>
        BackupClientEngineControlLib.BControl Engine { get; set; }

        bool InitObjects();

        void InvalidateObjects();

        void GetJobStatus(ref BackupClientEngineControlLib.NS_JOBSTATUS jobStatus);

        void DeviceDataToNsData(object devStruct, BackupClientEngineControlLib.NS_DEVICE_DATA devData);

        void WriteCustomSelections(List<string> selectedPaths, ref List<string> environmentVariables, ref BackupClientEngineControlLib.BSettings settings);

        void PutEnvVarTable(string scriptname, List<string> environmentVariables, BackupClientEngineControlLib.JobType jobType);
    }
}
