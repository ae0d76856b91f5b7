/*
 * Adds datastore listing to the shared HyperVisor base. GetDataStores asks the engine for an XML
 * description, checks the returned status, and builds one DataStore per matching element. Failures
 * leave the method as AlvonoException, through the COM handler, or as a null result.
 */
using System;
using System.Collections.Generic;
using BackupClientEngineControlLib;
using ALVONO.Exceptions;
using System.Xml;
using System.Runtime.InteropServices;

namespace ALVONO
{
    public class VMwareHyperVisor : HyperVisor, IVMwareHyperVisor, IHypervisor
    {
        public VMwareHyperVisor(IControl engine, IConfiguration configuration, IVirtualMachineFactory virtualMachineFactory,
            INsHypervisorFactory hypervisorFactory, INsMachineFactory machineFactory) :
            base(engine, configuration, virtualMachineFactory, hypervisorFactory, machineFactory)
        {
        }

        /// <summary>
        /// Configuration and Engine must be set before the call, or PreconditionException is
        /// thrown.
        /// </summary>
        public List<DataStore> GetDataStores()
        {
            AlvonoException.PreconditionNotNull(Configuration, Strings.HyperVisorNullError);
            AlvonoException.PreconditionNotNull(Engine, Strings.HyperVisorNullError);

            List<DataStore> dataStores = new List<DataStore>();
            try
            {
                XmlDocument dataStoreXml = new XmlDocument();
                string xmlDataStores;
                int status;
                string errorString;

                // The engine fills the XML text, a status and an error string. A status of 0 is
                // treated as failure.
                Engine.alvono_GetDataStores(this.ID, out xmlDataStores, out status, out errorString);

                if (status == 0)
                {
                    // Passes the engine's own code and text to the caller, and the AlvonoException
                    // catch below rethrows it unchanged.
                    throw new AlvonoException(status, errorString);
                }

                dataStoreXml.LoadXml(xmlDataStores);

                // The path matches DataStore elements that are children of any Configuration
                // element. If none match, the result is an empty list.
                XmlNodeList dataStoreList = dataStoreXml.SelectNodes("//Configuration/DataStore");
                foreach (XmlNode dataStoreXmlNode in dataStoreList)
                {
                    // IsAccessible is copied as text. If any of the three attributes is absent,
                    // reading .Value throws, and the generic catch wraps that error.
                    DataStore dataStore = new DataStore
                    {
                        Name = dataStoreXmlNode.Attributes["Name"].Value,
                        DataCenterName = dataStoreXmlNode.Attributes["DataCenterName"].Value,
                        IsAccessible = dataStoreXmlNode.Attributes["IsAccessible"].Value
                    };
                    dataStores.Add(dataStore);
                }
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                Support.HandleComException(e);
                // This line is reached only if HandleComException returns rather than throws, and
                // then the caller receives null instead of a list.
                return null;
            }
            catch (AlvonoException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Parse errors and other non-Alvono failures are wrapped with
                // Strings.GetDataStoreError, and the original is kept as InnerException.
                throw new AlvonoException(Strings.GetDataStoreError, e);
            }

            return dataStores;
        }
    }
}
