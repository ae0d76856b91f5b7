/*
 * Declares an empty static class, with no members, that COM clients cannot see.
 */
using System.Runtime.InteropServices;

[ComVisible(false)]
public static class NativeFileSearch
{
}
