using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;

namespace ManagementServer.Agent.Service.Client
{
	/// <summary>
	/// One share of a server.
	/// </summary>
	public class Share
	{
		private readonly string server;
		private readonly string netName;
		private readonly ShareType shareType;

		public Share(string server, string netName, ShareType shareType)
		{
			this.server = server;
			this.netName = netName;
			this.shareType = shareType;
		}

		/// <summary>
		/// True for disk shares, hidden ones (C$) included. The kind is read with Special masked off.
		/// </summary>
		public bool IsFileSystem
		{
			get { return (shareType & ~ShareType.Special) == ShareType.Disk; }
		}

		/// <summary>
		/// The share's root folder, \\server\share.
		/// </summary>
		public DirectoryInfo Root
		{
			get { return new DirectoryInfo(ToString()); }
		}

		/// <summary>
		/// The UNC path of the share.
		/// </summary>
		public override string ToString()
		{
			return string.Format(@"\\{0}\{1}", server, netName);
		}
	}

	/// <summary>
	/// The shares of a server, listed through NetShareEnum (netapi32).
	/// </summary>
	public class ShareCollection : List<Share>
	{
		private const int MaxPreferredLength = -1;
		private const int NerrSuccess = 0;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct SHARE_INFO_1
		{
			public string shi1_netname;
			public ShareType shi1_type;
			public string shi1_remark;
		}

		[DllImport("netapi32.dll", CharSet = CharSet.Unicode, SetLastError = true), SuppressUnmanagedCodeSecurity]
		private static extern int NetShareEnum(string serverName, int level, out IntPtr bufPtr, int prefMaxLen, out int entriesRead, out int totalEntries, IntPtr resumeHandle);

		[DllImport("netapi32.dll", SetLastError = true), SuppressUnmanagedCodeSecurity]
		private static extern int NetApiBufferFree(IntPtr buffer);

		/// <summary>
		/// The shares of the server, or null when they cannot be listed (for example when access
		/// is denied).
		/// </summary>
		public static ShareCollection GetShares(string server)
		{
			IntPtr buffer;
			int entriesRead;
			int totalEntries;

			int result = NetShareEnum(server, 1, out buffer, MaxPreferredLength, out entriesRead, out totalEntries, IntPtr.Zero);
			try
			{
				if (result != NerrSuccess)
				{
					return null;
				}

				var shares = new ShareCollection();
				int size = Marshal.SizeOf(typeof(SHARE_INFO_1));
				for (int i = 0; i < entriesRead; i++)
				{
					var shareInfo = (SHARE_INFO_1)Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + i * size), typeof(SHARE_INFO_1));
					shares.Add(new Share(server, shareInfo.shi1_netname, shareInfo.shi1_type));
				}

				return shares;
			}
			finally
			{
				if (buffer != IntPtr.Zero)
				{
					NetApiBufferFree(buffer);
				}
			}
		}
	}
}
