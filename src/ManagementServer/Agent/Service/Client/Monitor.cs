using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ManagementServer.Agent.Service.Client
{
    /// <summary>
    /// Brings the local policy store and the backup client into line with the policies the server
    /// lists for this agent.
    /// </summary>
    public class Monitor : IMonitor
    {
        // Lock for handling MonitorBackupPolicies()
        private static readonly object MonitorBackupPoliciesLock = new object();

        private readonly ALVONO.ILogger logger;
        private readonly IPolicyManager policyManager;

        public Monitor(ALVONO.ILogger logger, IPolicyManager policyManager)
        {
            this.logger = logger;
            this.policyManager = policyManager;
        }

        /// <summary>
        /// Looks to see what policies have changed on the server.
        /// </summary>
        public void MonitorBackupPolicies()
        {
            /*
            Looks to see what policies have changed on the server.
            If policy exists locally (in database)
            If GMT modified date matches local copy ignore
            If GMT modified date has changed then get new policy from server
            If policy does not exist on the local DB add it
            If policy has been deleted
            Get id's of all deleted policies
            Loop through id's and delete from local DB
            Push down latest backup policies to the client
            */
            // Ensure safe operation of this method
            lock (MonitorBackupPoliciesLock)
            {
                // The lock is static, so calls from every instance run one at a time. Two
                // overlapping runs could otherwise both treat the same id as new and add it twice.
                logger.Information("MonitorBackupPolicies() has been called.");

                try
                {
                    List<PolicyManager.PolicyState> existingPolicyList = policyManager.GetPolicyStateList();

                    var client = AgentServiceClientSingleton.Instance.Create();
                    var latestPolicyList = client.GetBackupPolicies(AgentServiceClientSingleton.Instance.AgentGuid);

                    // Policies are matched by id only. Except and Intersect return distinct ids.
                    // Example: server {A,B,C} and local {B,D} means add A and C, compare B, and
                    // delete D.
                    var latestPolicyIdList = latestPolicyList.Select(p => p.PolicyId).ToList();
                    var existingPolicyIdList = existingPolicyList.Select(p => p.Id).ToList();

                    // Finding the new policies to insert
                    var newPolicyIdListDiff = latestPolicyIdList.Except(existingPolicyIdList).ToList();

                    // Finding all the existing policies
                    var existingPolicyIdListSame = latestPolicyIdList.Intersect(existingPolicyIdList).ToList();

                    // finding all the policies which are deleted
                    var deletedPolicyIdListDiff = existingPolicyIdList.Except(latestPolicyIdList).ToList();

                    //Deal with new policies first
                    foreach (var newPolicyId in newPolicyIdListDiff)
                    {
                        // Each policy has its own try, so one failure does not stop the others. A
                        // failed fetch or local add leaves the id missing locally, so the next run
                        // tries it again.
                        try
                        {
                            var newBackupPolicy = client.GetBackupPolicy(AgentServiceClientSingleton.Instance.AgentGuid, newPolicyId);
                            policyManager.AddPolicy(newBackupPolicy);
                            policyManager.AddPolicyToClient(newBackupPolicy);
                        }
                        catch (Exception ex)
                        {
                            logger.Error($"Exception running MonitorBackupPolicies: {ex}");
                        }
                    }

                    // Deal with existing policies
                    foreach (var existingPolicyId in existingPolicyIdListSame)
                    {
                        var existingPolicyState = existingPolicyList.SingleOrDefault(p => p.Id == existingPolicyId);
                        if (existingPolicyState == null)
                        {
                            logger.Information($"Could not find existing policy state with id: {existingPolicyId}");
                            continue;
                        }

                        var latestPolicyBasicInfo = latestPolicyList.SingleOrDefault(p => p.PolicyId == existingPolicyId);
                        if (latestPolicyBasicInfo == null)
                        {
                            logger.Information($"Could not find existing policy basic data with id: {existingPolicyId}");
                            continue;
                        }

                        // A change is any ordinal difference between the stored ModDate text and
                        // LastModified formatted with the invariant culture. The stored value must
                        // use that same format, or the policy is fetched again on every run.
                        if (string.Compare(existingPolicyState.ModDate, latestPolicyBasicInfo.LastModified.ToString(CultureInfo.InvariantCulture),
                            StringComparison.Ordinal) != 0)
                        {
                            try
                            {
                                var newBackupPolicy = client.GetBackupPolicy(AgentServiceClientSingleton.Instance.AgentGuid, existingPolicyId);
                                policyManager.UpdatePolicy(newBackupPolicy);
                                policyManager.AddPolicyToClient(newBackupPolicy);
                            }
                            catch(Exception ex)
                            {
                                logger.Error($"Exception running MonitorBackupPolicies: {ex}");
                            }
                        }
                    }

                    // Deal with deleted policies
                    foreach (var deletedPolicyId in deletedPolicyIdListDiff)
                    {
                        try
                        {
                            // The local record supplies PolicyName, which is what the client
                            // deletion needs.
                            var deletedPolicy = existingPolicyList.SingleOrDefault(p => p.Id == deletedPolicyId);
                            if (deletedPolicy == null) continue;
                            // The local record is removed before the client policy. If the client
                            // deletion then fails, that failure is only logged.
                            policyManager.DeletePolicy(deletedPolicy.Id);
                            // Try delete the backup client policy, but don't fail if policy no longer exists.
                            policyManager.DeletePolicyFromClient(deletedPolicy.PolicyName);
                        }
                        catch (Exception ex)
                        {
                            logger.Error($"Exception running MonitorBackupPolicies: {ex}");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // If reading the local list or the server list fails, the whole run is skipped
                    // and nothing is changed.
                    logger.Error($"Exception running MonitorBackupPolicies: {ex}");
                }
            }
        }

    }
}
