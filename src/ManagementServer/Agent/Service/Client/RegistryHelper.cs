/*
 * Stores a Guid identity as a string value under a fixed subkey of HKEY_LOCAL_MACHINE\SOFTWARE,
 * creating the keys on write. Reads and writes catch their own exceptions and only log them. A
 * failed write is therefore silent to the caller, and a failed or missing read yields null, which
 * GetIdentity turns into the supplied default.
 */
using System;
using Microsoft.Win32;
using ALVONO;

namespace ManagementServer.Agent.Service.Client
{
    public class RegistryHelper
    {
        private const string IdentityKeyName = "Identity" ; // Stored value in the CMC registry location

        private readonly ILogger logger;

        public RegistryHelper(ILogger logger)
        {
            this.logger = logger ;
        }

        /// <summary>
        /// A null or empty value gives defaultValue; a stored string that is not a valid Guid makes
        /// the Guid constructor throw, outside any catch here.
        /// </summary>
        public Guid GetIdentity(Guid defaultValue)
        {
            var identity = RegReadValue(IdentityKeyName);
            return string.IsNullOrEmpty(identity) ? defaultValue : new Guid(identity);
        }

        public void SetIdentity(Guid identity)
        {
            RegWriteValue(IdentityKeyName, identity.ToString());
        }

        public void RegWriteValue(string key, string value)
        {
            try
            {
                // SOFTWARE is opened writable so the vendor subkey can be created if missing; the
                // CreateSubKey result is discarded and the key is reopened for writing.
                var baseKey = Registry.LocalMachine.OpenSubKey("SOFTWARE", true);
                if (baseKey == null)
                {
                    throw new Exception("Failed to open HKEY_LOCAL_MACHINE\\SOFTWARE");
                }

                baseKey.CreateSubKey("AlsaNix");
                var alsaNixKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\AlsaNix", true);
                if (alsaNixKey == null)
                {
                    throw new Exception("Failed to open HKEY_LOCAL_MACHINE\\SOFTWARE\\AlsaNix");
                }

                var cmcKey = alsaNixKey.CreateSubKey("CMC");
                if (cmcKey == null)
                {
                    throw new Exception("Failed to create HKEY_LOCAL_MACHINE\\SOFTWARE\\AlsaNix\\CMC");
                }

                cmcKey.SetValue(key, value);
                
                logger.Information($"Success writing {key} to registry: {value}");
            }
            catch (Exception e)
            {
                logger.Error($"Exception writing ID to registry: {value}\r\nError:{e}");
            }
        }

        public string RegReadValue(string key)
        {
            string value = null;
            try
            {
                var registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\AlsaNix\\CMC");

                if (registryKey != null)
                {
                    // If the value name is absent, GetValue returns null and ToString throws; the
                    // catch below logs it and null is returned.
                    value = registryKey.GetValue(key).ToString();
                    logger.Information($"Picked up this value from registry: {value}");
                }
                else
                {
                    logger.Information($"Unable to open HLKM\\SOFTWARE\\AlsaNix\\CMC\\{key}. Value may be created for future use.");
                }
            }
            catch
            {
                logger.Error($"Exception reading registry for {key} value.");
            }

            return value;
        }
    }
}
