/*
 * Runs one NetServerEnum query at information level 100 for machines flagged as workstations or
 * servers, then copies the name of each returned SERVER_INFO_100 out of the unmanaged buffer into
 * a list. The buffer is freed in a finally block, so it is released both after the copy and when a
 * nonzero status becomes a Win32Exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security;

namespace ManagementServer.Agent.Service.Client
{
	/// <summary>
	/// Lists the computers the Windows network browser knows in the primary domain, through
	/// NetServerEnum (netapi32).
	/// </summary>
	public class NetworkBrowser
	{
		/// <summary>
		/// -1 lets netapi32 allocate a buffer as large as all entries need, so the single call
		/// returns every entry.
		/// </summary>
		private const int MaxPreferredLength = -1;
		private const int SvTypeWorkstation = 0x1;
		private const int SvTypeServer = 0x2;
		private const int NerrSuccess = 0;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct SERVER_INFO_100
		{
			public int sv100_platform_id;
			public string sv100_name;
		}

		[DllImport("netapi32.dll", CharSet = CharSet.Unicode, SetLastError = true), SuppressUnmanagedCodeSecurity]
		private static extern int NetServerEnum(string serverName, int level, out IntPtr bufPtr, int prefMaxLen, out int entriesRead, out int totalEntries, int serverType, string domain, IntPtr resumeHandle);

		[DllImport("netapi32.dll", SetLastError = true), SuppressUnmanagedCodeSecurity]
		private static extern int NetApiBufferFree(IntPtr buffer);

		/// <summary>
		/// Names of the workstations and servers on the network.
		/// </summary>
		public List<string> GetNetworkComputers()
		{
			var networkComputers = new List<string>();
			IntPtr buffer;
			int entriesRead;
			int totalEntries;

			// A null server runs the query on the local computer, and a null domain means its
			// primary domain. The type mask is 0x1 | 0x2 = 3.
			int result = NetServerEnum(null, 100, out buffer, MaxPreferredLength, out entriesRead, out totalEntries, SvTypeWorkstation | SvTypeServer, null, IntPtr.Zero);
			try
			{
				if (result != NerrSuccess)
				{
					throw new Win32Exception(result);
				}

				int size = Marshal.SizeOf(typeof(SERVER_INFO_100));
				// The entries lie back to back, so entry i starts at buffer + i * size. With
				// 16-byte entries on 64-bit, entry 2 starts at offset 32.
				for (int i = 0; i < entriesRead; i++)
				{
					var serverInfo = (SERVER_INFO_100)Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + i * size), typeof(SERVER_INFO_100));
					networkComputers.Add(serverInfo.sv100_name);
				}
			}
			finally
			{
				if (buffer != IntPtr.Zero)
				{
					NetApiBufferFree(buffer);
				}
			}

			return networkComputers;
		}
	}
}
