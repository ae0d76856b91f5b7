/*
 * Builds the list of browsable backup sources for a requested path, sorting each request into one
 * of several branches. The branches are disk-recovery entries, local drives and folders, network
 * computers, shares and folders, and engine plugin objects. FindSubPaths is the single entry
 * point: it classifies the path with DetermineBranchType, strips the Network prefix where needed
 * and hands off to one List method, each appending to the caller's list. Network and local
 * browsing share ListLocals, which impersonates the user of an explorer process while reading
 * directories. Plugin and disk listings go through the shared ALVONO.BackupClientService engine
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceProcess;
using log4net;
using System.Configuration.Install;
using ManagementServer.Agent.Service.AgentService;
using ManagementServer.Common;

namespace ManagementServer.Agent.Service.Client
{
	public class PathFinder: IPathFinder
	{
		/// <summary>
		/// Used both as the display name of the network root entry and as the path prefix that
		/// marks network paths, so "Network\PC1\Share" maps to the UNC path \\PC1\Share.
		/// </summary>
		private const string NetworkRootName = "Network";

		private readonly ALVONO.ILogger logger;

		/// <summary>
		/// Supplies the directory objects that ListLocals reads, for both local and UNC paths.
		/// </summary>
		private readonly IDirectoryInfoFactory directoryInfoFactory;

		[DllImport("advapi32", CharSet = CharSet.Auto, SetLastError = true), SuppressUnmanagedCodeSecurity]
		static extern int OpenProcessToken(IntPtr ProcessHandle, int DesiredAccess, ref IntPtr TokenHandle);

		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true), SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.Bool)]
		static extern bool CloseHandle(IntPtr handle);
		public PathFinder(ALVONO.ILogger logger, IDirectoryInfoFactory directoryInfoFactory)
		{
			this.logger = logger;
			this.directoryInfoFactory = directoryInfoFactory;
		}

		public void FindSubPaths(string path, string fileMask, ref List<BackupSourceObject> backupSourceObjects, int backupSourceObjectFlags)
		{
			// Disk mode is chosen only when the flags equal Disks exactly, not when they merely
			// include it; in that mode the path is a disk number or empty.
			bool isDetectDiskRestoreActivity = (backupSourceObjectFlags == BackupSourceObjectTypes.Disks);

			try
			{
			if (isDetectDiskRestoreActivity)
			{
				ListDR(path, ref backupSourceObjects);
			}
			else
			{
				if (string.IsNullOrEmpty(path))
				{
					// An empty path is the browse root: every drive, then top-level plugins (which
					// forces a refresh), then a single Network folder entry.
					ListLocals(path, fileMask, ref backupSourceObjects, false);
					ListPlugins(path, ref backupSourceObjects);
					backupSourceObjects.Add(new BackupSourceObject { Name = NetworkRootName , Path = NetworkRootName, Type = BackupSourceObjectType.Folder});
				}
				else
				{
					BranchType branchType = DetermineBranchType(path);
					switch (branchType)
					{
						case BranchType.Drive:
							ListLocals(path, fileMask, ref backupSourceObjects, false);
							break;
						case BranchType.Network:
							//double check that it's a real network call (UNC) rather than a top level drive (this is odd..)
							if(!path.StartsWith(@"\\") && path.Contains(@"\\"))
							{
								break;
							}
							string networkSub;
							if (path.StartsWith(@"\\"))
							{
								// Traced cases: "\\PC1\Share" gives "PC1\Share"; "Network" (length
								// 7) gives ""; "Network\PC1" skips the separator and gives "PC1".
								networkSub = path.Substring(2);
							}
							else if (path.Length == NetworkRootName.Length)
							{
								networkSub = path.Substring(NetworkRootName.Length);
							}
							else
							{
								networkSub = path.Substring(NetworkRootName.Length + 1); //\
							}
							ListNetworks(networkSub, fileMask, ref backupSourceObjects);
							break;
						case BranchType.Plugin:
							ListPlugins(path, ref backupSourceObjects);
							break;
					}
				}
			}
			}
			catch (Exception ex)
			{
				logger.Error(string.Format("Exception running FindSubPaths using startpath {0} {1}",  path ,ex));
				// The caller receives a new exception carrying only the original message; the full
				// exception text goes to the log.
				throw new Exception(string.Format("Error getting path information: {0}", ex.Message));
			}
		}

		private static BranchType DetermineBranchType(string path)
		{
			BranchType branchType = BranchType.None;
			// A drive path has ":\" at index 1, e.g. "C:\Data" gives ":\"; a path of two
			// characters or fewer such as "C:" gets an empty comparison and cannot match Drive.
			string comparison = path.Length > 2? path.Substring(1, 2) : string.Empty;

			if (!string.IsNullOrEmpty(comparison) && string.Compare(comparison, @":\", StringComparison.Ordinal) == 0)
			{
				branchType = BranchType.Drive;
			}
			else if (path.StartsWith(NetworkRootName) || path.StartsWith(@"\\"))
			{
				branchType = BranchType.Network;
			}
			else if (path.StartsWith("System State") || path.StartsWith("Microsoft") || path.StartsWith("VM") || path.StartsWith("Hyper-V"))
			{
				branchType = BranchType.Plugin;
			}

			// Paths matching no prefix stay None, and FindSubPaths then adds nothing for them.
			return branchType;
		}

		private static void RefreshPlugins(bool onDemand)
		{
			var jobStatus = new BackupClientEngineControlLib.NS_JOBSTATUS();
			// Refreshes only when no job is active; with onDemand false a busy client just skips
			// the refresh silently.
			ALVONO.BackupClientService.Instance.GetJobStatus(ref jobStatus);
			if (jobStatus.state == BackupClientEngineControlLib.eJobState.JOBSTATE_NONE)
			{
				BackupClientEngineControlLib.Dword restartPeriod;
				restartPeriod.value = UInt32.MaxValue;
				ALVONO.BackupClientService.Instance.Engine.Sds_RefreshPlugins(restartPeriod);
			}
			else if (onDemand)
			{
				throw new Exception("Cannot list plugins because the client is running a job. Please try again later.");
			}
		}

		private WindowsIdentity GetUserContext()
		{
			Process p = new Process();
			// Only the first explorer process found is used, so on a machine with several sessions
			// the chosen user depends on enumeration order.
			Process[] explorerProcesses = Process.GetProcessesByName("explorer");
			for(int i = 0; i < explorerProcesses.Length; i++)
			{
				p = explorerProcesses[i];
				break;
			}

			IntPtr tokenHandle = IntPtr.Zero;
			const int TOKEN_DUPLICATE = 0x2;
			const int TOKEN_QUERY = 0x8;
			const int TOKEN_IMPERSONATE = 0x4;
			// Combined access mask is 0x8 | 0x4 | 0x2 = 0xE, covering query, impersonation and
			// duplication of the token.
			const int TOKEN_DESIRED_ACCESS = TOKEN_QUERY | TOKEN_IMPERSONATE | TOKEN_DUPLICATE;
			WindowsIdentity wi;
			// OpenProcessToken returns nonzero on success; the token handle is closed once the
			// WindowsIdentity has been built from it.
			if (OpenProcessToken(p.Handle, TOKEN_DESIRED_ACCESS, ref tokenHandle) != 0)
			{
				wi = new WindowsIdentity(tokenHandle);
				CloseHandle(tokenHandle);
			}
			else
			{
				string eventMessage = string.Format("OpenProcess Failed {0}, privilege not held", Marshal.GetLastWin32Error());
				logger.Error(eventMessage);
				throw new Exception(eventMessage);
			}

			return wi;
		}

		private void ListDR(string path, ref List<BackupSourceObject> backupSourceObjects)
		{
			int machineID = 0;
			int diskID = 0;
			// key 1 asks the engine for whole disks (empty path); key 0 asks for the partitions of
			// the disk numbered by path.
			int key = string.IsNullOrEmpty(path) ? 1 : 0;

			if (key == 0)
			{
				//Only Int32 allow (disk num) - no "."=partition
				if (path.Contains("."))
				{
					return; //we dont allow to select a partition as a root
				}

				try
				{
					machineID = Convert.ToInt32(path);
				}
				catch (OverflowException)
				{
					logger.Error(String.Format("{0} produces diskNum {1} which is outside the range of the Int32 type.", path, machineID));
					return;
				}
				catch (FormatException)
				{
					logger.Error(String.Format("{0} produces diskNum {1} which is not a recognizable format.", path, machineID));
					return;
				}
			}

			// The original path is kept because the engine call below overwrites path with each
			// returned entry name.
			string tempPath = path;
			while (true)
			{
				int ret;
				string DRPath;
				// Each call returns one entry for index diskID; ret 0 is a failure whose text
				// arrives in DRPath, and an empty returned path ends the enumeration.
				ALVONO.BackupClientService.Instance.Engine.cmc_GetDRPaths(key, machineID, diskID, out path, out ret, out DRPath);
				if (ret == 0)
				{
					string eventMessage = string.Format("ListDR Failed : cmc_GetDRPaths ({0})", DRPath);
					logger.Error(eventMessage);
					throw new Exception(DRPath);
				}

				if (string.IsNullOrEmpty(path))
					break;

				string name = path;
				// For the disk list the path is just the index ("0", "1"); for path "2" the
				// partitions become "2.0", "2.1", which the "." check above refuses to expand
				// further.
				string partitionPath = key == 1 ? String.Format("{0}", diskID) : String.Format("{0}.{1}", tempPath, diskID);

				backupSourceObjects.Add(
					new BackupSourceObject
					{
						Name = name,
						Path = partitionPath,
						Type = BackupSourceObjectType.Folder,
						Modified = DateTime.Now
					});

				diskID++;
			}
		}

		private void ListLocals(string path, string fileMask, ref List<BackupSourceObject> backupSourceObjects, bool asNetwork)
		{
			if (string.IsNullOrEmpty(path))
			{
				foreach (var drive in DriveInfo.GetDrives())
				{
					backupSourceObjects.Add(
						new BackupSourceObject
						{
							Name = drive.Name,
							Path = drive.Name,
							Type = BackupSourceObjectType.Folder
						});
				}
			}
			else
			{
				// Impersonation failure is only logged, so the listing still proceeds under the
				// service's own identity.
				WindowsImpersonationContext impersonatedUser = null;
				try
				{
					WindowsIdentity wis = GetUserContext();
					impersonatedUser = wis.Impersonate();
				}
				catch (Exception ex)
				{
					logger.Error(string.Format("Informational --- Error Getting User Context: {0}", ex));
				}
				try
				{
				// Directories are added before files, and only files are filtered by fileMask; a
				// missing directory yields no entries rather than an error.
				var pathInfo = directoryInfoFactory.FromDirectoryName(path);
				if (pathInfo.Exists)
				{
					foreach (var dir in pathInfo.GetDirectories())
					{
						string pathName;
						if (asNetwork)
						{
							//For network use, the leading "\" is replaced so the path becomes a branch below Network
							pathName = NetworkRootName + dir.FullName.Substring(1);
						}
						else
						{
							pathName = dir.FullName;
						}

						backupSourceObjects.Add(
							new BackupSourceObject
							{
								Name = dir.Name,
								Path = pathName,
								Type = BackupSourceObjectType.Folder,
								Modified = dir.LastWriteTime
							});
					}

					foreach (var file in pathInfo.GetFiles(fileMask))
					{
						string pathName;
						if (asNetwork)
						{
							//For network use, the leading "\" is replaced so the path becomes a branch below Network
							pathName = NetworkRootName + file.FullName.Substring(1);
						}
						else
						{
							pathName = file.FullName;
						}

						backupSourceObjects.Add(
							new BackupSourceObject
							{
								Name = file.Name,
								Path = pathName,
								Type = BackupSourceObjectType.File,
								SizeInBytes = file.Length,
								Modified = file.LastWriteTime
							});
					}
				}
				}
				finally
				{
				// Undo runs in finally so the thread returns to the service identity even when
				// enumeration throws.
				if (impersonatedUser != null) impersonatedUser.Undo();
				}
			}
		}

		private void ListNetworks(string path, string fileMask, ref List<BackupSourceObject> backupSourceObjects)
		{
			if (string.IsNullOrEmpty(path))
			{
				try
				{
					var networkBrowser = new NetworkBrowser();
					// Computer entries get paths such as "Network\PC1", which ListNetworkSubs
					// later sees as a bare computer name.
					var networkComputers = networkBrowser.GetNetworkComputers();
					foreach (var computer in networkComputers)
					{
						backupSourceObjects.Add(
							new BackupSourceObject
							{
								Name = computer,
								Path = @"Network\" + computer,
								Type = BackupSourceObjectType.Folder
							});
					}
				}
				catch (Exception ex)
				{
					throw new Exception("An error occurred trying to access the network computers:", ex);
				}
			}
			else
			{
				ListNetworkSubs(path, fileMask, ref backupSourceObjects);
			}
		}

		private void ListNetworkSubs(string path, string fileMask, ref List<BackupSourceObject> backupSourceObjects)
		{
			string computerName = string.Empty;

			bool isNetworkComputerRoot;
			// A path with no backslash, e.g. "PC1", is a computer whose shares are listed;
			// "PC1\Share" is a folder inside a share.
			if (path.Contains(@"\"))
			{
				isNetworkComputerRoot = false;
			}
			else
			{
				computerName = path;
				isNetworkComputerRoot = true;
			}

			if (isNetworkComputerRoot)
			{
				//we're listing the shares
				var sharecollection = ShareCollection.GetShares(computerName);
				if (sharecollection != null)
				{
					foreach (Share computershare in sharecollection)
					{
						// Only file-system shares are offered; any failure reading one share
						// aborts the whole listing with that share in the message.
						if (computershare.IsFileSystem)
						{
							try
							{
								DirectoryInfo dir = computershare.Root;
								string pathName = NetworkRootName + dir.FullName.Substring(1);

								backupSourceObjects.Add(
									new BackupSourceObject
									{
										Name = dir.Name,
										Path = pathName,
										Type = BackupSourceObjectType.Folder
									});
							}
							catch (Exception ex)
							{
								throw new Exception(string.Format("{0}: {1}", computershare, ex), ex);
							}
						}
					}
				}
				else
				{
					//share permissions issue
					logger.Information("Unable to enumerate the network shares.");
				}
			}
			else
			{
				//listsubs of filestructure below unc
				string impPath = String.Concat(@"\\", path);
				// Prefixing "\\" turns "PC1\Share" back into the UNC path \\PC1\Share, and
				// asNetwork keeps results under the Network root.
				ListLocals(impPath, fileMask, ref backupSourceObjects, true);
			}
		}

		private void ListPlugins(string path, ref List<BackupSourceObject> backupSourceObjects)
		{
			BackupClientEngineControlLib.SdsId topLevel;
			// The empty string is converted into the root id that the plugin search starts from.
			ALVONO.BackupClientService.Instance.Engine.Sds_StringToId(String.Empty, out topLevel);

			string searchPath = path;
			if (string.IsNullOrEmpty(path))
			{
				searchPath = string.Empty;
				path = string.Empty;

				//Because we begin our listing here of all top-level Hyper-V VMs for example, we want to force a refresh always
				RefreshPlugins(true);
			}

			BackupClientEngineControlLib.SdsFind findHandle;
			ALVONO.BackupClientService.Instance.Engine.Sds_AllocateFind(out findHandle);

			try
			{
				BackupClientEngineControlLib.SdsId objectId;
				BackupClientEngineControlLib.NS_OBJECTINFO objectInfo;
				ALVONO.BackupClientService.Instance.Engine.Sds_FindPluginFirst(findHandle, ref topLevel, searchPath, out objectId, out objectInfo);

				try
				{
					// The loop has no exit condition of its own; it ends only when an engine call
					// inside it throws, after which the find is closed.
					for (; ; )
					{
						string newPath;

						ALVONO.BackupClientService.Instance.Engine.Sds_IdToString(ref objectId, out newPath);
						string itemName = ALVONO.BackupClientService.GetString(objectInfo.name);

						BackupSourceObjectType type;
						if (objectInfo.isContainer == 1)
						{
							type = BackupSourceObjectType.PluginFolder;
						}
						else
						{
							type = BackupSourceObjectType.Plugin;
						}

						//we need to concat the 'path' as the object will come back with an absolute rather than relative path
						string concatPath;
						// Example: path "Hyper-V" and item "VM1" give "Hyper-V\VM1"; at the root
						// the item name alone is used.
						if (path.Length > 0)
						{
							concatPath = path + "\\" + itemName;
						}
						else
						{
							concatPath = itemName;
						}

						// Items whose names start with "[Restore]" are not offered as sources.
						if (!itemName.StartsWith("[Restore]"))
						{
							backupSourceObjects.Add(
								new BackupSourceObject
								{
									Name = itemName,
									Path = concatPath,
									Type = type
								});
						}

						ALVONO.BackupClientService.Instance.Engine.Sds_FindPluginNext(findHandle, out objectId, out objectInfo);
					}
				}
				catch
				{
					ALVONO.BackupClientService.Instance.Engine.Sds_FindPluginClose(findHandle);
				}
			}
			catch
			{
			}
			// Runs after both try blocks, since the outer catch absorbs any failure from the first
			// find call or the close.
			ALVONO.BackupClientService.Instance.Engine.Sds_ReleaseFind(findHandle);
		}
	}
}
