/*
 * Creates directory objects from a path and wraps them behind an interface, so callers work with
 * directories only through IDirectoryInfoFactory and IDirectoryInfo.
 */
using System;
using System.IO;
using UnitWrappers.System.IO;
using ManagementServer.Agent.Service.Client;

namespace ManagementServer.Agent.Service
{
    [Serializable]
    public class DirectoryInfoFactory : IDirectoryInfoFactory
    {
        #region Public Methods
        public IDirectoryInfo FromDirectoryName(string directoryName)
        {
            var dirInfo = new DirectoryInfo(directoryName);
            return new DirectoryInfoWrap(dirInfo);
        }
        #endregion
    }
}
