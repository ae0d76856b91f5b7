using System;
using BackupClientEngineControlLib;

namespace ALVONO
{
    public partial class BackupClientService
    {
        /// <summary>
        /// Creates the engine object when there is none. With one already made it only returns
        /// true, so it is cheap on every status pass; after InvalidateObjects the next call creates
        /// a new one. A failure to create it is logged and returned as false, not thrown.
        /// </summary>
        public bool InitObjects()
        {
            if (Engine != null)
            {
                return true;
            }

            try
            {
                Engine = new BControlClass();
                LogInfo("Backup engine objects created.");
                return true;
            }
            catch (Exception ex)
            {
                LogError(string.Format("Error creating the backup engine objects: {0}", ex));
                return false;
            }
        }
    }
}
