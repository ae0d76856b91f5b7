/*
 * Tracks the operational status of each local network interface by name and raises an event when
 * one comes up. The constructor takes a snapshot and subscribes to
 * NetworkChange.NetworkAddressChanged. Each address change takes a fresh snapshot, compares it
 * with the stored one, replaces it, and then raises the event if needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;

namespace ManagementServer.Agent.Service.Client
{
    public class NetworkInterfaceOperationalStatusInformation
    {
        public event EventHandler NetworkInterfaceOperational;

        /// <summary>
        /// This maps interface name to status. It holds the last snapshot and is replaced on every
        /// address change.
        /// </summary>
        public Dictionary<string, OperationalStatus> NetworkInterfaceOperationalStatus { get; set; }

        private readonly ALVONO.ILogger logger;

        public NetworkInterfaceOperationalStatusInformation(ALVONO.ILogger logger)
        {
            this.logger = logger;
            NetworkInterfaceOperationalStatus = GetNetworkInterfaceOperationalStatus();
            // The snapshot is taken before subscribing, so the handler always has a dictionary to
            // compare against.
            NetworkChange.NetworkAddressChanged += OnNetworkAddressChanged;
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            foreach (var op in NetworkInterfaceOperationalStatus)
            {
                sb.AppendLine($"{op.Key}: {op.Value}");
            }
            return sb.ToString();
        }

        private Dictionary<string, OperationalStatus> GetNetworkInterfaceOperationalStatus()
        {
            var operationalStatus = new Dictionary<string, OperationalStatus>();
            foreach (var ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Interfaces are keyed by Name.
                operationalStatus.Add(ni.Name, ni.OperationalStatus);
            }
            return operationalStatus;
        }

        /// <summary>
        /// An example: eth0 stored as Down and now Up fires the event. eth0 going from Up to Down,
        /// or from Dormant to Up, does not.
        /// </summary>
        private void OnNetworkAddressChanged(object sender, EventArgs e)
        {
            bool networkInterfaceOperational = false;
            Dictionary<string, OperationalStatus> networkInterfaceOperationalStatusNow = GetNetworkInterfaceOperationalStatus();
            foreach (var operationalStatus in networkInterfaceOperationalStatusNow)
            {
                // A name missing from the old snapshot is a newly seen interface, so only its
                // current status matters. Interfaces that have disappeared are not checked.
                if (NetworkInterfaceOperationalStatus.ContainsKey(operationalStatus.Key))
                {
                    if (NetworkInterfaceOperationalStatus[operationalStatus.Key] == OperationalStatus.Down && networkInterfaceOperationalStatusNow[operationalStatus.Key] == OperationalStatus.Up)
                    {
                        networkInterfaceOperational = true;
                        // One transition is enough to fire the event, so the scan stops early.
                        break;
                    }
                }
                else
                {
                    if (operationalStatus.Value == OperationalStatus.Up)
                    {
                        networkInterfaceOperational = true;
                        break;
                    }
                }
            }
            // The snapshot is replaced before raising the event, so handlers reading the property
            // see the new state.
            NetworkInterfaceOperationalStatus = networkInterfaceOperationalStatusNow;
            if (networkInterfaceOperational)
            {
                logger.Information("One or more network interface operational status has changed from DOWN to UP.");
                if (NetworkInterfaceOperational != null)
                {
                    // Handlers receive null instead of EventArgs.
                    NetworkInterfaceOperational(this, null);
                }
            }
            else
            {
                // This is logged on every address change that has no Down-to-Up transition, even
                // when no status actually changed.
                logger.Information("One or more network interface operational status has changed.");
            }
        }
    }

}
