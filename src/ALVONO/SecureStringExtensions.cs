/*
 * ToSecureString copies each character in and seals the result; ToUnsecureString copies the secret
 * into unmanaged memory, reads a managed string from it, and wipes that memory.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace ALVONO
{
    /// <summary>
    /// Moves passwords between the plain strings of the engine and SecureString. A null stays null.
    /// </summary>
    public static class SecureStringExtensions
    {
        public static SecureString ToSecureString(this string value)
        {
            if (value == null)
            {
                return null;
            }

            var secureString = new SecureString();
            foreach (var character in value)
            {
                secureString.AppendChar(character);
            }

            // Sealed so that any holder of the returned SecureString gets an exception on trying
            // to append to it or change it.
            secureString.MakeReadOnly();
            return secureString;
        }

        public static string ToUnsecureString(this SecureString value)
        {
            if (value == null)
            {
                return null;
            }

            var pointer = Marshal.SecureStringToGlobalAllocUnicode(value);
            try
            {
                return Marshal.PtrToStringUni(pointer);
            }
            finally
            {
                // Runs even if reading the string throws, so the unmanaged copy is always zeroed
                // and freed.
                Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }
    }
}
