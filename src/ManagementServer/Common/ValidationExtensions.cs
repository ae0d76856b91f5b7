/*
 * Regex checks for disk/partition selectors and drive letter paths.
 */
using System.Text.RegularExpressions;

namespace ManagementServer.Common
{
    public static class ValidationExtensions
    {
        public static bool IsValidDiskAndPartitionPath(this string path)
        {
            // Accepts a number or *, optionally followed by any one character and another number
            // or *.
            return Regex.IsMatch(path, @"^(\*.\*|\*.\d+|\*|\d+|\d+.\*|\d+.\d+)$"); // 0.0 Or 0.* or *.* or * or 0
        }

        public static bool IsValidDriveLetterPath(this string path)
        {
            return Regex.IsMatch(path, @"^[A-z]:$");
        }
    }
}
