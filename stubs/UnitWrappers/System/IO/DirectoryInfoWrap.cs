// Stands in for DirectoryInfoWrap of the UnitWrappers library (wrappers over System.IO for unit
// tests), which no package registry serves: only the members the agent calls.
namespace UnitWrappers.System.IO {
    using global::System;
    using global::System.IO;
    using global::System.Linq;

    /// <summary>
    /// IDirectoryInfo over a DirectoryInfo.
    /// </summary>
    public class DirectoryInfoWrap : IDirectoryInfo {
        private readonly DirectoryInfo directoryInfo;

        /// <summary>
        /// Wraps the given directory.
        /// </summary>
        public DirectoryInfoWrap(DirectoryInfo directoryInfo) {
            this.directoryInfo = directoryInfo;
        }

        /// <inheritdoc />
        public string Name {
            get { return directoryInfo.Name; }
        }

        /// <inheritdoc />
        public string FullName {
            get { return directoryInfo.FullName; }
        }

        /// <inheritdoc />
        public bool Exists {
            get { return directoryInfo.Exists; }
        }

        /// <inheritdoc />
        public DateTime LastWriteTime {
            get { return directoryInfo.LastWriteTime; }
        }

        /// <inheritdoc />
        public IDirectoryInfo[] GetDirectories() {
            return directoryInfo.GetDirectories().Select(x => (IDirectoryInfo)new DirectoryInfoWrap(x)).ToArray();
        }

        /// <inheritdoc />
        public IFileInfo[] GetFiles(string searchPattern) {
            return directoryInfo.GetFiles(searchPattern).Select(x => (IFileInfo)new FileInfoWrap(x)).ToArray();
        }
    }
}
