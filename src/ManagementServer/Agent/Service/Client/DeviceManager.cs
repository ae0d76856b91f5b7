/*
 * Connects agent device records (xSP and network) to the backup engine's device store, creating,
 * updating, deleting, reading and testing devices through BackupClientService.Instance.Engine.
 * ProcessDeviceList drives the work: for each device with a pending add, update or delete status
 * it chooses CreateDevice, UpdateDevice or DeleteDevice and reports the result. Those methods find
 * existing engine devices with LocateDevice, write agent fields into a 4096-element NS_DEVICE_DATA
 * buffer through SetDeviceDataXsp or SetDeviceDataNetwork, optionally run a test call, and then
 * call cmc_ConfigDevice. Reads go the other way: the returned buffer is pinned and marshalled into
 * a typed structure. Passwords and secret keys are decrypted when written into engine buffers and
 * encrypted again when read back, so agent objects keep them in encrypted form.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ALVONO;
using BackupClientEngineControlLib;
using ManagementServer.Agent.Service.AgentService;
using ManagementServer.Common;
using ManagementServer.Common.Device;
using ManagementServer.Encryption;

namespace ManagementServer.Agent.Service.Client
{
	/// <summary>
	/// Instance methods need the logger and the xSP helper. ReadNetworkDevice, LocateDevice and
	/// GetDeviceDataNetwork are static and use only the engine singleton.
	/// </summary>
	public class DeviceManager : IDeviceManager
	{
		#region Fields (2) 

		private readonly ILogger logger;
		/// <summary>
		/// Used by MergeDeviceDataXsp to move the xSP temporary folder. Several methods declare a
		/// local also named xspDevice, which hides this field inside them.
		/// </summary>
		private readonly IXspDevice xspDevice;
	
		#endregion Fields 

		#region Constructors (1) 

		public DeviceManager(ILogger logger, IXspDevice xspDevice)
		{
			this.logger = logger;
			this.xspDevice = xspDevice;
		}

		#endregion Constructors 

		#region Methods (15) 

		// Public Methods (8) 
		/// <summary>
	    /// Reads the existing network device.
		/// </summary>
		/// <param name="deviceType">Type of the device.</param>
		/// <param name="networkDeviceName">Name of the device.</param>
		/// <returns></returns>
		public static AgentNetworkDevice ReadNetworkDevice(int deviceType, string networkDeviceName)
		{
			// Throws DeviceNotFoundException when no network device has exactly this name, and
			// nothing below runs.
			var device = LocateDevice(deviceType, networkDeviceName);

			var devData = new NS_DEVICE_DATA();

			BackupClientService.Instance.Engine.Sds_GetDeviceData(device.hSDD, ref device.deviceId, out devData);
			// Pinning stops the garbage collector from moving the managed array while
			// GetDeviceDataNetwork reads it by address.
			var pinnedPacket = GCHandle.Alloc(devData.data, GCHandleType.Pinned);
		
			var agentNetworkDevice = GetDeviceDataNetwork(pinnedPacket);
			
			// Freed only after the structure has been copied out, so the returned object no longer
			// depends on the buffer.
			pinnedPacket.Free();

			return agentNetworkDevice;
		}

		/// <summary>
		/// Adds a device.
		/// </summary>
		/// <param name="deviceType"></param>
		/// <param name="agentDevice"></param>
		/// <returns></returns>
		public DeviceActionResult CreateDevice(int deviceType, AgentDevice agentDevice)
		{
			// Defaults to Failure. Only reaching the end of the try block switches it to Success.
			var deviceActionResult = new DeviceActionResult { DeviceStatusType = DeviceStatusType.Failure };

			try
			{
                // Version 1 and a 4096-element buffer form the shape the Set* helpers serialize
                // into. UpdateDevice and TestDeviceConnection use the same shape.
                var devData = new NS_DEVICE_DATA { version = 1, data = new BackupClientEngineControlLib.Byte[4096] };
                
				int changeFlags;
				string sResult;
				CMCDeviceClass deviceClass;
                // Only xSP devices get a cmc_TestDevice run before configuration. Network devices
                // are checked inside the switch by cmc_TestNetworkConnection instead.
                bool testDeviceConnectionFlag = false;

				switch (deviceType)
            	{
					case TypeEnum.SM_XSP_DEVICE:
						deviceClass = CMCDeviceClass.XSP;
						testDeviceConnectionFlag = true;

						// A non-xSP object gives null here. SetDeviceDataXsp then throws its
						// generic configuration error, which the catch below turns into a Failure
						// result.
						var xspDevice = agentDevice as AgentXspDevice;

						// Only one xSP device may exist on the engine. The count includes every
						// device whose class id contains the xSP scheme string.
						if (GetDeviceCount(deviceType) > 0)
						{
							logger.Error("Cannot create an xSP device because another already exists.");
							throw new Exception("Cannot create an xSP device because another already exists.");
						}

						// Passing forUpdate as false writes empty RootPath and BackupDir values
						// into the packet instead of the agent's values.
						SetDeviceDataXsp(ref devData, xspDevice, false);
						break;

					case TypeEnum.SM_NETWORK_DEVICE:
						deviceClass = CMCDeviceClass.NETWORK;

						var ntwkDevice = agentDevice as AgentNetworkDevice;

						if (ntwkDevice == null)
						{
							throw new Exception("Agent device is not recognized as a network device.");
						}

						// Starts at 0 so that a call that never sets the flag counts as a failure.
						// A zero after the call is treated as a failed test.
						changeFlags = 0;

						// Test the network device.
						BackupClientService.Instance.Engine.cmc_TestNetworkConnection(
							ntwkDevice.Path,
							string.IsNullOrEmpty(ntwkDevice.Domain) ? string.Empty : ntwkDevice.Domain,
							ntwkDevice.UserName, Encryption.EncryptionUtility.Decrypt(ntwkDevice.Password),
							ref changeFlags,
							out sResult);
                        
                        if (changeFlags == 0)
                        {
                            var message = string.Format("Test Network Connection Failed : cmc_TestNetworkConnection ({0})", sResult);
                            logger.Error(message);
                            // The thrown text is the engine's own result string, so the returned
                            // status reads "Error adding device: " followed by that string.
                            throw new Exception(sResult);
                        }

						SetDeviceDataNetwork(ref devData, ntwkDevice);
						break;

					default:
						var errorMessage = string.Format("CreateDevice: Unknown device type specified ({0})", deviceType);
						logger.Error(errorMessage);
						throw new Exception(errorMessage);
				}
				
				// Gets the engine's handler for this media type rather than a specific device,
				// because the device does not exist yet.
				var devInstance = GetDeviceInstance(deviceType);

            	// A blank SdsId stands for the new device. It is copied into deviceId before each
            	// engine call because those calls take the id by ref.
            	var devId = new SdsId();
				SdsId deviceId;

				if (testDeviceConnectionFlag)
				{
					// Set to 1 before the call. The engine reports failure by leaving 0 in it.
					changeFlags = 1;
					deviceId = devId;

					// Test this device.
					BackupClientService.Instance.Engine.cmc_TestDevice(devInstance, ref deviceId, (int) deviceClass, ref devData, ref changeFlags, out sResult);

                    if (changeFlags == 0)
                    {
                        var message = string.Format("TestDevice Failed : cmc_TestDevice ({0})", sResult);
                        logger.Error(message);
                        throw new Exception(sResult);
                    }
				}

				// Both changeFlags and deviceId are reset because the test call above may have
				// changed them through ref.
				changeFlags = 1;
				deviceId = devId;

				// Create device.
				BackupClientService.Instance.Engine.cmc_ConfigDevice(devInstance, ref deviceId, (int)deviceClass, ref devData, ref changeFlags, out sResult);

                if (changeFlags == 0)
                {
                    var message = string.Format("CreateDevice Failed : cmc_ConfigDevice ({0})", sResult);
                    logger.Error(message);
                    throw new Exception(sResult);
                }

				// The success and failure strings become DeviceStatus, which ProcessDeviceList
				// passes to ReportDeviceStatus.
				deviceActionResult.DeviceStatusType = DeviceStatusType.Success;
				deviceActionResult.DeviceStatus = "Successfully added by agent.";
			}
			catch (Exception exc)
			{
				var message = string.Format("Error adding device: {0}", exc.Message);

				logger.Error(message);

				deviceActionResult.DeviceStatusType = DeviceStatusType.Failure;
				deviceActionResult.DeviceStatus = message;				
			}

			return deviceActionResult;
		}

		/// <summary>
		/// Updates the device.
		/// </summary>
		/// <param name="deviceType"></param>
		/// <param name="agentDevice"></param>
		/// <returns></returns>
		public DeviceActionResult UpdateDevice(int deviceType, AgentDevice agentDevice)
		{
			var deviceActionResult = new DeviceActionResult();

			// MergeDeviceDataXsp fills this with the outcome of any temporary-folder move, and it
			// is appended to the success message.
			var moveStatus = string.Empty;
			var testDeviceFlag = false;

			try
			{
				// Resolves the existing device first. A DeviceNotFoundException here ends in a
				// Failure result through the general catch. For xSP the name is ignored and the
				// first xSP device is used.
				var device = LocateDevice(deviceType, agentDevice.Name);

				var devData = new NS_DEVICE_DATA { version = 1, data = new BackupClientEngineControlLib.Byte[4096] };

				CMCDeviceClass deviceClass;

				int changeFlags;
				string sResult;
				SdsId deviceId;

				switch (deviceType)
				{
					case TypeEnum.SM_XSP_DEVICE:
						deviceClass = CMCDeviceClass.XSP;
						testDeviceFlag = true;

						var xspDevice = agentDevice as AgentXspDevice;

						// Must run before SetDeviceDataXsp. It copies the stored RootPath and
						// decides BackupDir, possibly moving the folder, and with forUpdate true
						// the packet carries both values.
						MergeDeviceDataXsp(ref xspDevice, ref moveStatus);

						SetDeviceDataXsp(ref devData, xspDevice, true);

						break;

					case TypeEnum.SM_NETWORK_DEVICE:
						deviceClass = CMCDeviceClass.NETWORK;

						var ntwkDevice = agentDevice as AgentNetworkDevice;

						changeFlags = 0;

						// Test the network device.
						BackupClientService.Instance.Engine.cmc_TestNetworkConnection(
							ntwkDevice.Path,
							ntwkDevice.Domain,
							ntwkDevice.UserName, Encryption.EncryptionUtility.Decrypt(ntwkDevice.Password),
							ref changeFlags,
							out sResult);
                        
                        if (changeFlags == 0)
                        {
                            var message = string.Format("Test Network Connection Failed : cmc_TestNetworkConnection ({0})", sResult);
                            logger.Information(message);
                            throw new Exception(sResult);
                        }

						SetDeviceDataNetwork(ref devData, ntwkDevice);
						break;

					default:
						var errorMessage = string.Format("CreateDevice: Unknown device type specified ({0})", deviceType);
						logger.Error(errorMessage);
						throw new Exception(errorMessage);
				}

				if (testDeviceFlag)
				{
					changeFlags = 1;
					// Uses the located device's own handle and id, whereas CreateDevice uses a
					// type instance and a blank id.
					deviceId = device.deviceId;

					// Test this device.
					BackupClientService.Instance.Engine.cmc_TestDevice(device.hSDD, ref deviceId, (int)deviceClass, ref devData, ref changeFlags, out sResult);

                    if (changeFlags == 0)
                    {
                        var message = string.Format("TestDevice failed : cmc_TestDevice ({0})", sResult);
                        logger.Error(message);
                        throw new Exception(sResult);
                    }
				}

				changeFlags = 1;
				// Reset from device.deviceId because the test call may have written to deviceId
				// through ref.
				deviceId = device.deviceId;

                // Update device.
                BackupClientService.Instance.Engine.cmc_ConfigDevice(device.hSDD, ref deviceId, (int)deviceClass, ref devData, ref changeFlags, out sResult);
                
                if (changeFlags == 0)
                {
                    var message = string.Format("UpdateDevice Failed : cmc_ConfigDevice ({0})", sResult);
                    logger.Error(message);
                    throw new Exception(sResult);
                }

				deviceActionResult.DeviceStatusType = DeviceStatusType.Success;

				var statusMessage = "Successfully updated by agent.";

				// Append the status of the move process
				if (!string.IsNullOrEmpty(moveStatus))
				{
					// Appended without a separator. After a move the status reads "Successfully
					// updated by agent.xSP temporary folder moved successfully."
					statusMessage += moveStatus;
				}

				deviceActionResult.DeviceStatus = statusMessage;		
			}
			catch (Exception exc)
			{
				var message = string.Format("Error updating device: {0}", exc.Message);

				logger.Error(message);

				deviceActionResult.DeviceStatusType = DeviceStatusType.Failure;
				deviceActionResult.DeviceStatus = message;				
			}

			return deviceActionResult;
		}

		/// <summary>
		/// Deletes a device.
		/// </summary>
		/// <param name="deviceType"></param>
		/// <param name="agentDevice"></param>
		/// <returns></returns>
		public DeviceActionResult DeleteDevice(int deviceType, AgentDevice agentDevice)
		{
			var deviceActionResult = new DeviceActionResult {DeviceStatusType = DeviceStatusType.Failure};

			try
			{
				var device = LocateDevice(deviceType, agentDevice.Name);

				// Removes the device using the engine handle and id that LocateDevice returned.
				BackupClientService.Instance.Engine.Sds_DeleteDevice(device.hSDD, ref device.deviceId);

				logger.Debug(string.Format("Delete Device: Successfully deleted device \"{0}\".", agentDevice.Name));

				deviceActionResult.DeviceStatusType = DeviceStatusType.Success;
				deviceActionResult.DeviceStatus = "Successfully deleted by agent.";
			}
			catch (DeviceNotFoundException exc)
			{
				// A device that is already absent counts as a successful delete, so a repeated
				// delete request still reports Success.
				logger.Error(string.Format("Delete Device: {0}", exc.Message));

				deviceActionResult.DeviceStatusType = DeviceStatusType.Success;
				deviceActionResult.DeviceStatus = "The device is not found on the agent.";
			}
			catch (Exception exc)
			{
				var message = string.Format("Error deleting device: {0}", exc.Message);

				logger.Error(message);

				deviceActionResult.DeviceStatusType = DeviceStatusType.Failure;
				deviceActionResult.DeviceStatus = message;				
			}

			return deviceActionResult;
		}

		/// <summary>
		/// Merge device configuration data when updating an xSP device.
		/// </summary>
		/// <param name="agentXspDeviceNew"></param>
		/// <param name="moveStatus"></param>
		public void MergeDeviceDataXsp(ref AgentXspDevice agentXspDeviceNew, ref string moveStatus)
		{
			// A blank object is enough here, because for xSP LocateDevice ignores the name and
			// returns the first xSP device.
			var agentXspDeviceExisting = new AgentXspDevice();

			try
			{
				// Read the existing device configuration so we can use some of it.
				ReadXspDevice(TypeEnum.SM_XSP_DEVICE, ref agentXspDeviceExisting);
			}
			catch (Exception exc)
			{
                var message = string.Format("Error reading current device configuration data during update process: {0}", exc.Message);
				logger.Error(message);
                // A failed read aborts the whole update, since UpdateDevice's catch turns this
                // exception into a Failure result.
                throw new Exception(message);
			}

			// From here on, errors do not abort the update. They are recorded in moveStatus, and
			// the existing BackupDir is kept.
			try
			{
				// Use the existing root path.
				agentXspDeviceNew.RootPath = agentXspDeviceExisting.RootPath;

				// Make sure the temp folder ends in \Backup
				if (agentXspDeviceNew.BackupDir.IndexOf(':') == 1)
				{
					// Reached only when BackupDir has a colon at index 1, as in a drive-letter
					// path. For example, "D:\Data" and "D:\Data\" both become "D:\Data\Backup",
					// and "D:\Data\Backup" is left as is. EndsWith is case-sensitive here, so
					// "D:\Data\backup" gets "\Backup" appended. A null BackupDir makes the IndexOf
					// call throw, which lands in the catch.
					if (!agentXspDeviceNew.BackupDir.EndsWith(@"\Backup"))
					{
						agentXspDeviceNew.BackupDir += agentXspDeviceNew.BackupDir.EndsWith(@"\") ? @"Backup" : @"\Backup";
					}

					// Only move the folder if it has changed.
					if (!string.Equals(agentXspDeviceNew.BackupDir, agentXspDeviceExisting.BackupDir, StringComparison.Ordinal))
					{
						// If the move throws, control goes to the catch and then to the final
						// line, which restores the existing BackupDir.
						xspDevice.MoveTemporaryFolderXsp(agentXspDeviceNew.BackupDir);

						agentXspDeviceExisting.BackupDir = agentXspDeviceNew.BackupDir;

						moveStatus = "xSP temporary folder moved successfully.";
						// Returning here skips the final line, so the new BackupDir survives only
						// after a successful move. A path without a drive colon, an unchanged path
						// and a failed move all fall through to the existing value.
						return;
					}
				}
			}
			catch (Exception exc)
			{
				moveStatus = string.Format("Error trying to move xSP temporary folder {0}", exc.Message);
				logger.Error(moveStatus);
			}

			// Use the existing temporary folder.
			agentXspDeviceNew.BackupDir = agentXspDeviceExisting.BackupDir;
		}

		/// <summary>
		/// Reads the existing xSP device.
		/// </summary>
		/// <param name="deviceType"></param>
		/// <param name="agentDevice"></param>
		/// <remarks>Expects the calling code to ensure that only one xSP device exists.</remarks>
		public void ReadXspDevice(int deviceType, ref AgentXspDevice agentDevice)
		{
			try
			{
				// LocateDevice ignores agentDevice.Name for xSP, so the first device whose class
				// id contains the xSP scheme is read.
				var device = LocateDevice(deviceType, agentDevice.Name);

				NS_DEVICE_DATA devData;

				BackupClientService.Instance.Engine.Sds_GetDeviceData(device.hSDD, ref device.deviceId, out devData);
			
				// Pinned so that GetDeviceDataXsp can marshal the array by address.
				var pinnedPacket = GCHandle.Alloc(devData.data, GCHandleType.Pinned);

				GetDeviceDataXsp(pinnedPacket, ref agentDevice);
				pinnedPacket.Free();
			}
			catch (Exception exc)
			{
                var message = string.Format("Error reading device configuration data: {0}", exc.Message);
				logger.Error(message);
				// Rethrows the original exception after logging, so callers see
				// DeviceNotFoundException or the mapping error unchanged.
				throw;
			}
		}

		/// <summary>
		/// Tests the device connection.
		/// </summary>
		/// <param name="deviceType">Type of the device.</param>
		/// <param name="newDevice">The new device.</param>
		/// <param name="result">The result.</param>
		public void TestDeviceConnection(int deviceType, AgentDevice newDevice, ref CheckCredentialResult result)
		{
			// Every failure, including an unknown type or an existing xSP device, is reported
			// through result rather than thrown.
			try
			{
                var devData = new NS_DEVICE_DATA { version = 1, data = new BackupClientEngineControlLib.Byte[4096] };

				CMCDeviceClass deviceClass;
				// Only xSP devices can be tested here. Any other type ends in a failed result.
				if (deviceType == TypeEnum.SM_XSP_DEVICE)
				{
					deviceClass = CMCDeviceClass.XSP;

					var xspDevice = newDevice as AgentXspDevice;

					// Applies the same single-xSP rule as CreateDevice, so a test is refused while
					// an xSP device already exists.
					if (GetDeviceCount(deviceType) > 0)
					{
						logger.Error("Cannot create an xSP device because another already exists.");
						throw new Exception("Cannot create an xSP device because another already exists.");
					}

					SetDeviceDataXsp(ref devData, xspDevice, false);
				}
				else
				{
					var errorMessage = string.Format("TestDeviceConnection: Unknown device type specified ({0})", deviceType);
					logger.Error(errorMessage);
					throw new Exception(errorMessage);
				}

				var devInstance = GetDeviceInstance(deviceType);

				// Uses a blank id and the type instance, because the device being tested has not
				// been created.
				var devId = new SdsId();

				int changeFlags = 1;

				string sResult;

				// Test this device
				BackupClientService.Instance.Engine.cmc_TestDevice(devInstance, ref devId, (int) deviceClass, ref devData, ref changeFlags, out sResult);

                if (changeFlags == 0)
                {
                    var message = string.Format("TestDevice Failed : cmc_TestDevice ({0})", sResult);
                    logger.Error(message);
                    throw new Exception(sResult);
                }
			}
			catch (Exception exc)
			{
                var message = string.Format("Error testing device: {0}", exc.Message);
				logger.Error(message);

				result.IsValid = false;
				// The detailed reason goes only to the log. Callers get this fixed text.
				result.Message = "Connection test failed.";
				return;
			}

			result.IsValid = true;
			result.Message = "Connection test successful.";
		}

		/// <summary>
		/// Processes the device list for apply configuration.
		/// </summary>
		/// <param name="agentSettings">The agent settings.</param>
		public void ProcessDeviceList(AgentSettings agentSettings)
		{
			// Devices in any other status are skipped entirely.
			var devicesToProcess = new List<string> { DeviceStatusType.AddDevicePending, DeviceStatusType.UpdateDevicePending, DeviceStatusType.DeleteDevicePending };

			foreach (var agentDevice in agentSettings.Devices)
			{
				// List<string>.Contains uses ordinal string equality, so a status must match one
				// of these strings exactly.
				if (devicesToProcess.Contains(agentDevice.DeviceStatusType))
				{
					try
					{
						int deviceType;
						DeviceActionResult result;

						// Process the device
						var xspDevice = agentDevice as AgentXspDevice;

						if (xspDevice != null)
						{
							deviceType = TypeEnum.SM_XSP_DEVICE;

							// An existing xSP device is updated or deleted whatever its name. With
							// no xSP device, or more than one, CreateDevice is called instead, except
							// for a delete, which DeleteDevice settles.
							if (GetDeviceCount(deviceType) == 1 || agentDevice.IsDeleted)
							{
								if (agentDevice.IsDeleted)
								{
									result = DeleteDevice(deviceType, agentDevice);
								}
								else
								{
									result = UpdateDevice(deviceType, agentDevice);
								}
							}
							else
							{
								result = CreateDevice(deviceType, agentDevice);
							}
						}
						else
						{
							var networkDevice = agentDevice as AgentNetworkDevice;

							if (networkDevice != null)
							{
								deviceType = TypeEnum.SM_NETWORK_DEVICE;

								var deviceFound = true;

								// Network devices are matched by exact name. An absent device
								// means it should be created, unless it is to be deleted.
								try
								{
									// Only the exception matters here. The returned device is
									// discarded, and UpdateDevice or DeleteDevice locate it again.
									LocateDevice(TypeEnum.SM_NETWORK_DEVICE, agentDevice.Name);
								}
								catch (DeviceNotFoundException)
								{
									deviceFound = false;
								}

								if (deviceFound || agentDevice.IsDeleted)
								{
									if (agentDevice.IsDeleted)
									{
										result = DeleteDevice(deviceType, agentDevice);
									}
									else
									{
										result = UpdateDevice(deviceType, agentDevice);
									}
								}
								else
								{
									result = CreateDevice(deviceType, agentDevice);
								}
							}
							else
							{
								// Device objects of neither recognized type are skipped without a
								// status report.
								continue;
							}
						}

                        // Each handled device gets its own report. The three action methods catch
                        // their own errors, so an action failure normally arrives here as a
                        // Failure result.
                        AgentServiceClientSingleton.Instance.ReportDeviceStatus(agentDevice.AgentDeviceId, deviceType, result);
					}
					catch (Exception exc)
					{
						// Exceptions from GetDeviceCount or from the report call land here. No
						// status is reported for this device, and the loop continues with the next
						// one.
						var message = string.Format("Error running ProcessDeviceList for Device \"{0}\" : {1} ", agentDevice.Name,exc.Message);
						logger.Error(message);
					}
				}
			}
		}

		// Private Methods (7) 
		/// <summary>
		/// Reads the network device from the device data.
		/// </summary>
		/// <param name="pinnedPacket">The pinned packet.</param>
		/// <returns></returns>
		private static AgentNetworkDevice GetDeviceDataNetwork(GCHandle pinnedPacket)
		{
			// Copies the start of the pinned buffer into a NetworkDeviceData, reading the bytes in
			// that structure's marshalled layout.
			var packet = (NetworkDeviceData)Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), typeof(NetworkDeviceData));
		
			// The engine's plain password is encrypted again, so the agent object holds it in the
			// form SetDeviceDataNetwork decrypts.
			var agentNetworkDevice = new AgentNetworkDevice
										{
											Name = packet.DeviceName,
											Path = packet.Path,																		
											Domain = packet.Domain,
											UserName = packet.Username,
                                            Password = Encryption.EncryptionUtility.Encrypt(packet.Password)
										};

			return agentNetworkDevice;
		}

		/// <summary>
		/// Locates the device.
		/// </summary>
		/// <param name="deviceType">Type of the device.</param>
		/// <param name="deviceName">Name of the device.</param>
		/// <returns></returns>
		private static NS_DEVICE LocateDevice(int deviceType, string deviceName)
		{
			string deviceClassUrl;

			switch (deviceType)
			{
				case TypeEnum.SM_XSP_DEVICE:
					// Device classes are recognized by this substring of the class id.
					// string.Contains is ordinal and case-sensitive.
					deviceClassUrl = "nnwb://";
					// Clearing the name makes the name check below pass for any xSP device, so the
					// first match wins. The remarks on ReadXspDevice expect only one such device.
					deviceName = string.Empty;
					break;
				case TypeEnum.SM_NETWORK_DEVICE:
					deviceClassUrl = "ntwk://";
					break;
				default:
					// Unknown types throw NotSupportedException, which the callers' general
					// catches turn into failures.
					throw new NotSupportedException(string.Format("LocateDevice: Device type {0} is not supported.", deviceType));
			}

			// Find this device
			NS_DEVICES devs;
			// The full device list is fetched on every call and nothing is cached, so each lookup
			// in ProcessDeviceList queries the engine again.
			BackupClientService.Instance.Engine.Ctl_GetDevices(-1, out devs);

			// Iterate over all devices on the system.
			for (int i = 0; i < devs.numDevices; i++)
			{
				var deviceId = BackupClientService.GetString(devs.device[i].classId);
				// Empty class ids are skipped before the substring test.
				if (deviceId.Length > 0 && deviceId.Contains(deviceClassUrl))
				{
					// Got the device class we're after.
					var dev = devs.device[i];
					
					// Network names must match exactly with ordinal ==. For example, looking for
					// "Share1" does not match a device named "share1".
					if (((deviceType == TypeEnum.SM_XSP_DEVICE) && string.IsNullOrEmpty(deviceName)) || (deviceName == BackupClientService.GetString(dev.name)))
					{
						return dev;
					}					
				}
			}

			// This specific exception lets DeleteDevice and ProcessDeviceList treat a missing
			// device differently from other errors.
			throw new DeviceNotFoundException(deviceType, deviceName);
		}

		/// <summary>
		/// Reads the xSP device configuration from the device data.
		/// </summary>
		/// <param name="pinnedPacket">The pinned packet.</param>
		/// <param name="xspDevice">The device.</param>
		private void GetDeviceDataXsp(GCHandle pinnedPacket, ref AgentXspDevice xspDevice)
		{
			try
			{
				// Byte flags below become bools by comparison with 1, so any other stored value
				// reads as false.
				var packet = (XSP_DEVICEDATA)Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), typeof(XSP_DEVICEDATA));
		
				xspDevice.Name = packet.DeviceName;
				xspDevice.RootPath = packet.RootPath;
				xspDevice.IPAddress = packet.IPAddress;
				xspDevice.UserName = packet.UserName;
				// Password and SecretKey are encrypted so the agent object matches what
				// SetDeviceDataXsp later decrypts.
				xspDevice.Password = Encryption.EncryptionUtility.Encrypt(packet.Password);
				xspDevice.SpecifyCredentials = packet.SpecifyCredentials == 1;
				xspDevice.SecretKey = Encryption.EncryptionUtility.Encrypt(packet.SecretKey);
				xspDevice.SecretKeyHint = packet.SecretKeyHint;
				xspDevice.EncryptionType = packet.EncryptionType;
				xspDevice.SpecifySecretKey = packet.SpecifySecretKey == 1;
				xspDevice.ForceUsePasswordForKey = packet.ForceUsePasswordForKey == 1;
				xspDevice.ForceSetSecretKey = packet.ForceSetSecretKey == 1;
				xspDevice.ForceDESEncryption = packet.ForceDESEncryption == 1;
				xspDevice.BackupDir = packet.BackupDir;
				xspDevice.SendDeletedFiles = packet.SendDeletedFiles == 1;
				xspDevice.SecretBlockBackup = packet.SecretBlockBackup == 1;
				xspDevice.BandwidthLimited = packet.BandwidthLimited == 1;
				xspDevice.BandwidthValue = packet.BandwidthValue;
				xspDevice.ThrottleValue = packet.ThrottleValue;
				xspDevice.ServerPort = packet.ServerPort;
			}
			catch (Exception exc)
			{
				// The thrown exception carries only a fixed message. The original details,
				// including the stack trace, go to the log.
				logger.Error(@"Error getting device configuration. " + exc);
				throw new Exception(@"Error getting device configuration. ");
			}
		}

		/// <summary>
		/// Sets the device data.
		/// </summary>
		/// <param name="devData">The dev data.</param>
		/// <param name="xspDevice">The device.</param>
		/// <param name="forUpdate">if set to <c>true</c> [for update].</param>
		private void SetDeviceDataXsp(ref NS_DEVICE_DATA devData, AgentXspDevice xspDevice, bool forUpdate)
		{
			try
			{
				// DeviceType, IsValid, DeviceId and DwTest are always zero or empty in this
				// method. Password and SecretKey are decrypted before they go into the engine
				// buffer.
				var packet = new XSP_DEVICEDATA
	           					{
	           						DeviceType = 0,
	           						IsValid = 0,
	           						DeviceId = string.Empty,
									DwTest = 0,
									EncryptionType = 11,
	           						DeviceName = xspDevice.Name,
	           						RootPath = forUpdate ? xspDevice.RootPath : string.Empty,
	           						IPAddress = xspDevice.IPAddress,
	           						UserName = xspDevice.UserName,
                                    Password = Encryption.EncryptionUtility.Decrypt(xspDevice.Password),
	           						SpecifyCredentials = (byte) (xspDevice.SpecifyCredentials ? 1 : 0),
                                    SecretKey = Encryption.EncryptionUtility.Decrypt(xspDevice.SecretKey),
	           						SecretKeyHint = xspDevice.SecretKeyHint
	           					};	           					
				
				// EncryptionType is fixed at 11 whatever xspDevice.EncryptionType holds.
				// GetDeviceDataXsp reads that field back, but this method never writes it.
				packet.EncryptionType = 11;
				packet.SpecifySecretKey = (byte) (xspDevice.SpecifySecretKey ? 1 : 0);
				packet.ForceUsePasswordForKey = (byte) (xspDevice.ForceUsePasswordForKey ? 1 : 0);
				packet.ForceSetSecretKey = (byte) (xspDevice.ForceSetSecretKey ? 1 : 0);
				packet.ForceDESEncryption = (byte) (xspDevice.ForceDESEncryption ? 1 : 0);
				// On create, BackupDir is sent empty just like RootPath. On update, both come from
				// MergeDeviceDataXsp.
				packet.BackupDir = forUpdate ? xspDevice.BackupDir : string.Empty;
				packet.SendDeletedFiles = (byte) (xspDevice.SendDeletedFiles ? 1 : 0);
				packet.SecretBlockBackup = (uint)(xspDevice.SecretBlockBackup ? 1 : 0);
				packet.BandwidthLimited = (byte) (xspDevice.BandwidthLimited ? 1 : 0);
				packet.BandwidthValue = (uint)xspDevice.BandwidthValue;
				packet.ThrottleValue = (uint)xspDevice.ThrottleValue;
				packet.ServerPort = (uint)xspDevice.ServerPort;
			
				// Converts the packet into devData for the test and configuration calls that
				// follow.
				BackupClientService.Instance.DeviceDataToNsData(packet, devData);
			}
			catch (Exception exc)
			{
				logger.Error(@"Error setting device configuration. " + exc);
				throw new Exception(@"Error setting device configuration. ");
			}
		}
		
		/// <summary>
		/// Sets the device data.
		/// </summary>
		/// <param name="devData">The dev data.</param>
		/// <param name="ntwkDevice">The NTWK device.</param>
		private void SetDeviceDataNetwork(ref NS_DEVICE_DATA devData, AgentNetworkDevice ntwkDevice)
		{
			try
			{
				// Only the name, path, domain and credentials are sent. The password is decrypted
				// from the agent's stored form.
				var packet = new NetworkDeviceData
	           					{
	           						DeviceName = ntwkDevice.Name,
	           						Path = ntwkDevice.Path,
       								Domain = ntwkDevice.Domain,
       								Username = ntwkDevice.UserName,
                                    Password = Encryption.EncryptionUtility.Decrypt(ntwkDevice.Password)
	           					};

			
				BackupClientService.Instance.DeviceDataToNsData(packet, devData);
			}
			catch (Exception exc)
			{
				logger.Error(@"Error setting device configuration. " + exc);
				throw new Exception(@"Error setting device configuration. ");
			}
		}
		
		/// <summary>
		/// Gets the device count.
		/// </summary>
		/// <param name="deviceType">Type of the device.</param>
		/// <returns></returns>
		private int GetDeviceCount(int deviceType)
		{
			var deviceCount = 0;

			try
			{
				string deviceClassUrl;

				// Only xSP devices can be counted, and any other type throws.
				if (deviceType == TypeEnum.SM_XSP_DEVICE)
				{
					deviceClassUrl = "nnwb://";
				}
				else
				{
					throw new Exception(string.Format("GetDeviceCount: Unknown device type specified ({0})", deviceType));
				}

				// Find this device
				NS_DEVICES devs;
				BackupClientService.Instance.Engine.Ctl_GetDevices(-1, out devs);

				// Iterate over all devices on the system.
				for (int i = 0; i < devs.numDevices; i++)
				{
					var deviceId = BackupClientService.GetString(devs.device[i].classId);

					if (deviceId.Length > 0 && deviceId.Contains(deviceClassUrl))
					{
						deviceCount++;
					}
				}
			}
			catch (Exception exc)
			{
				logger.Error(@"Error getting device count. " + exc);
				// Rethrows with a fixed message, and the original error appears only in the log.
				throw new Exception(@"Error getting device count. ");
			}

			return deviceCount;
		}

		/// <summary>
		/// Gets the device instance.
		/// </summary>
		/// <param name="deviceType">Type of the device.</param>
		/// <returns></returns>
		private Instance GetDeviceInstance(int deviceType)
		{
			Instance devInst;
			// This zero handle is never returned. The method either returns a handle from the loop
			// or throws.
			devInst.hHandle = 0;

			try
			{
				NsMediaType mediaType;
				switch (deviceType)
				{
					case TypeEnum.SM_XSP_DEVICE:
						mediaType = NsMediaType.NS_NNWEB;
						break;
					case TypeEnum.SM_NETWORK_DEVICE:
						mediaType = NsMediaType.NS_NETWORK_DISK;
						break;
					default:
						throw new Exception(string.Format("CreateDevice: Unknown device type specified ({0})", deviceType));
				}

				NS_ADDDEVICES availableDevices;
				// Lists the device types the engine can add. The first entry whose media type
				// matches supplies the handler handle.
				BackupClientService.Instance.Engine.Sds_GetAddDeviceTypes(-1, out availableDevices);

				// Find this device type.
				for (int i = 0; i < availableDevices.numTypes; i++)
				{
					if (availableDevices.type[i].mediaType == mediaType)
					{
						devInst = availableDevices.type[i].hSDD;

						return devInst;
					}
				}

				// Thrown when the engine offers no matching type. The catch below replaces it with
				// a generic message.
				throw new Exception(string.Format("No support for the requested device type: {0}", deviceType));
			}
			catch (Exception exc)
			{
				logger.Error(@"Error getting device instance. " + exc);
				throw new Exception(@"Error getting device instance. ");
			}
		}
		#endregion Methods 
	}
}
