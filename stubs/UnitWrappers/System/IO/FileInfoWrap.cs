// Stands in for FileInfoWrap of the UnitWrappers library (wrappers over System.IO for unit tests),
// which no package registry serves: only the members the agent calls.
namespace UnitWrappers.System.IO {
    using global::System;
    using global::System.IO;

    /// <summary>
    /// IFileInfo over a FileInfo.
    /// </summary>
    public class FileInfoWrap : IFileInfo {
        private readonly FileInfo fileInfo;

        /// <summary>
        /// Wraps the given file.
        /// </summary>
        public FileInfoWrap(FileInfo fileInfo) {
            this.fileInfo = fileInfo;
        }

        /// <inheritdoc />
        public string Name {
            get { return fileInfo.Name; }
        }

        /// <inheritdoc />
        public string FullName {
            get { return fileInfo.FullName; }
        }

        /// <inheritdoc />
        public long Length {
            get { return fileInfo.Length; }
        }

        /// <inheritdoc />
        public DateTime LastWriteTime {
            get { return fileInfo.LastWriteTime; }
        }
    }
}
