// Stands in for IFileInfo of the UnitWrappers library (wrappers over System.IO for unit tests),
// which no package registry serves: only the members the agent calls.
namespace UnitWrappers.System.IO {
    using global::System;

    /// <summary>
    /// Wrapper over FileInfo.
    /// </summary>
    public interface IFileInfo {
        /// <summary>Gets the name of the file.</summary>
        string Name { get; }

        /// <summary>Gets the full path of the file.</summary>
        string FullName { get; }

        /// <summary>Gets the size, in bytes, of the file.</summary>
        long Length { get; }

        /// <summary>Gets the time when the file was last written to.</summary>
        DateTime LastWriteTime { get; }
    }
}
