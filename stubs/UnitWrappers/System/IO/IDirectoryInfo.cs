// Stands in for IDirectoryInfo of the UnitWrappers library (wrappers over System.IO for unit
// tests), which no package registry serves: only the members the agent calls.
namespace UnitWrappers.System.IO {
    using global::System;

    /// <summary>
    /// Wrapper over DirectoryInfo.
    /// </summary>
    public interface IDirectoryInfo {
        /// <summary>Gets the name of this directory.</summary>
        string Name { get; }

        /// <summary>Gets the full path of this directory.</summary>
        string FullName { get; }

        /// <summary>Gets a value indicating whether the directory exists.</summary>
        bool Exists { get; }

        /// <summary>Gets the time when this directory was last written to.</summary>
        DateTime LastWriteTime { get; }

        /// <summary>Returns the subdirectories of this directory.</summary>
        IDirectoryInfo[] GetDirectories();

        /// <summary>Returns the files of this directory that match the search pattern.</summary>
        /// <param name="searchPattern">Search pattern, for example "*.*"</param>
        IFileInfo[] GetFiles(string searchPattern);
    }
}
