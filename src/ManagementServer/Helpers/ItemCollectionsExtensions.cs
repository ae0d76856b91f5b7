/*
 * Joins a list of strings with newline separators and drops the trailing newline; an empty list
 * gives null, not an empty string.
 */
using System.Collections.Generic;

namespace ManagementServer.Helpers
{
    public static class ItemCollectionsExtensions
    {
        public static string ToMultilineString(this List<string> items)
        {
            string multilineString = null;
            if (items.Count > 0)
            {
                foreach (var item in items)
                {
                    multilineString = multilineString + item + "\n";
                }
                // Removes the final newline; for example, a and b build "a\nb\n", which becomes
                // "a\nb".
                multilineString = multilineString.Remove(multilineString.Length - 1);
            }
            return multilineString;
        }
    }
}
