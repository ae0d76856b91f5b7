using System;
using System.IO;
using ALVONO;
using ManagementServer.Agent.Service.AgentService;
using ManagementServer.Common.Device;

namespace ManagementServer.Agent.Service.Client
{
	/// <summary>
	/// The xSP device's temporary folder (receive buffer) is the BackupDir of the one xSP device
	/// (type 8), read from the engine's device data.
	/// </summary>
	public class XspDevice : IXspDevice
	{
		private readonly ILogger logger;

		public XspDevice(ILogger logger)
		{
			this.logger = logger;
		}

		/// <summary>
		/// Deletes every file and folder inside the temporary folder; the folder itself stays.
		/// </summary>
		public CallbackActionResult EmptyTemporaryFolderXsp()
		{
			var temporaryFolder = GetTemporaryFolder();

			if (string.IsNullOrEmpty(temporaryFolder))
			{
				throw new Exception("The xSP device's temporary folder could not be read.");
			}

			if (Directory.Exists(temporaryFolder))
			{
				foreach (var file in Directory.GetFiles(temporaryFolder))
				{
					File.Delete(file);
				}

				foreach (var folder in Directory.GetDirectories(temporaryFolder))
				{
					Directory.Delete(folder, true);
				}
			}

			logger.Information(string.Format("xSP temporary folder \"{0}\" emptied.", temporaryFolder));

			return new CallbackActionResult();
		}

		/// <summary>
		/// Creates the new folder, moves the content of the current temporary folder (if the device
		/// names one) into it and removes the old folder. Runs before the device data names the new
		/// folder. Files are moved one by one, so the new folder may be on another volume.
		/// </summary>
		public void MoveTemporaryFolderXsp(string newFolder)
		{
			var temporaryFolder = GetTemporaryFolder();
			newFolder = LocalPath(newFolder);

			Directory.CreateDirectory(newFolder);

			if (!string.IsNullOrEmpty(temporaryFolder) && Directory.Exists(temporaryFolder))
			{
				MoveFolderContent(temporaryFolder, newFolder);
				Directory.Delete(temporaryFolder, true);
			}

			logger.Information(string.Format("xSP temporary folder moved from \"{0}\" to \"{1}\".", temporaryFolder, newFolder));
		}

		private static void MoveFolderContent(string sourceFolder, string targetFolder)
		{
			foreach (var file in Directory.GetFiles(sourceFolder))
			{
				File.Move(file, Path.Combine(targetFolder, Path.GetFileName(file)));
			}

			foreach (var folder in Directory.GetDirectories(sourceFolder))
			{
				var targetSubFolder = Path.Combine(targetFolder, Path.GetFileName(folder));
				Directory.CreateDirectory(targetSubFolder);
				MoveFolderContent(folder, targetSubFolder);
			}
		}

		private string GetTemporaryFolder()
		{
			var agentXspDevice = new AgentXspDevice();

			// ReadXspDevice logs a failure and rethrows it; a device without a folder leaves BackupDir null.
			new DeviceManager(logger, this).ReadXspDevice(TypeEnum.SM_XSP_DEVICE, ref agentXspDevice);

			return LocalPath(agentXspDevice.BackupDir);
		}

		// The device names a Windows folder; where '\' is no separator (Mono on Linux) it is read with '/'.
		private static string LocalPath(string folder)
		{
			return folder == null || Path.DirectorySeparatorChar == '\\' ? folder : folder.Replace('\\', Path.DirectorySeparatorChar);
		}
	}
}
