/*
 * Reads job records from the backup client engine through IBackupClientService.Engine and turns
 * them into JobStates entries. The engine walks share one pattern: a counter passed by ref is
 * advanced by the engine for each entry returned, and the loop stops on the first call that leaves
 * it unchanged. GetJobList collects ids from Log_GetNext and can append one more id read with
 * cmc_GetLogDbxEntry. GetJobStatus takes that list, skips ids up to latestSent, reads each
 * remaining job's key/value entries and keeps only jobs with a start time and an accepted type
 * code.
 */
using System;
using System.Collections.Generic;
using ALVONO;
using BackupClientEngineControlLib;

namespace ManagementServer.Agent.Service.Client
{
    public class RawCalls : IRawCalls
    {
        private readonly ILogger logger;
        private readonly IBackupClientService backupClientService ;

        public RawCalls(ILogger logger, IBackupClientService backupClientService)
        {
            this.logger = logger ;
            this.backupClientService = backupClientService;
        }

        /// <summary>
        /// Appends to jobStates rather than replacing it, and returns false only when an exception
        /// stopped the scan; jobs added before that stay in the list. isFirstRun affects logging
        /// only.
        /// </summary>
        public bool GetJobStatus(int latestSent, ref List<JobStates> jobStates, bool isFirstRun)
        {
            var isSuccessful = true;
            var anyJobsReported = false;

            logger.Information($"Processing GetJobStatus using latestSent value: {latestSent}");

            try
            {
                // Which jobs do we have logs for?
                var jobIds = GetJobList(true);

                if (jobIds.Count == 0)
                {
                    logger.Information($"Backup client reports no jobs");
                }

                foreach (var id in jobIds) // We do not get these in order
                {
                    // A foreach variable can't be passed by ref, so the id is copied; the engine
                    // call may rewrite this copy, and the log lines and JobId below use whatever
                    // it then holds.
                    var jobId = id;
                    if (jobId <= latestSent)
                    {
                        if (isFirstRun) // Suppress this message after the first loop since it could cause plenty of un-necessary logging
                        {
                            logger.Information($"Skipping jobId {jobId} due to 'latest sent' range");
                        }

                        continue;
                    }

                    // StartTime starts at 0 so that a job without a usable starttime entry is
                    // dropped after the walk.
                    var jobState = new JobStates {EndTime = 0, StartTime = 0};
                    var found = 0;
                    var locator = string.Empty;

                    while (true)
                    {
                        var oldFound = found;
                        backupClientService.Engine.cmc_GetLogDbxEntry(ref jobId, ref found, locator, out var key, out var value);

                        // End conditions
                        if (oldFound == found)
                        {
                            if (found == 0)
                            {
                                logger.Information($"No extensions available for jobId {jobId}");
                            }

                            break;
                        }

                        // found is 1 only after the first entry, so JobId is set once per job.
                        if (found == 1)
                        {
                            jobState.JobId = $"{jobId}";
                        }

                        // Hand it over to the payload structure
                        anyJobsReported = true;
                        // Unknown keys are ignored, and an unparsable number leaves the previous
                        // value. Succeeded is true only for an errors value of exactly "0", and
                        // Warnings for any warnings value other than "0". anyJobsReported is
                        // already set even if this job is filtered out later.
                        switch (key)
                        {
                            case "starttime":
                                if(int.TryParse(value, out var intValue)) { jobState.StartTime = intValue; }
                                break ;
                            case "endtime":
                                if(int.TryParse(value, out intValue)) { jobState.EndTime = intValue; }
                                break;
                            case "errors":
                                jobState.Succeeded = (value == "0");
                                break;
                            case "warnings":
                                jobState.Warnings = (value != "0");
                                break;
                            case "starttimehex":
                                jobState.JobIdHex = value;
                                break;
                            case "logpath":
                                jobState.LogPath = value;
                                break;
                            case "jobtype":
                                if (int.TryParse(value, out intValue)) { jobState.JobTypeInt = intValue; }
                                break;
                            case "jobtypetext":
                                jobState.JobTypeStr = value;
                                break;
                            case "scriptsource":
                                jobState.JobName = value;
                                break;
                        }
                    }

                    // Keeps only jobs that returned at least one entry and a positive start time.
                    if (found <= 0 || jobState.StartTime <= 0)
                        continue;

                    // Use the 'known job types' filter
                    // BUSINESS LOGIC: We only pick up backups, restores and replications
                    switch (jobState.JobTypeInt)
                    {
                        // Any other code, including 0 when jobtype was missing or unparsable,
                        // falls to default and is skipped.
                        case 1:
                        case 3:
                        case 6:
                        case 9:
                        case 10:
                        case 11:
                            jobStates.Add(jobState);
                            logger.Information($"Processing jobId {jobId} because its jobtype is {jobState.JobTypeStr}");
                            break;

                        default:
                            logger.Information($"Skipping jobId {jobId} because its jobtype is {jobState.JobTypeStr}");
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception ends the whole scan, not just the current job.
                logger.Error($"Exception running GetJobStatus: {e}");
                isSuccessful = false ;
            }

            if (isSuccessful && !anyJobsReported)
            {
                logger.Information("...and nothing new to report");
            }

            return isSuccessful;
        }

        /// <summary>
        /// Largest id in the list, or 0 when the list is empty or holds no positive id; e.g. ids 5,
        /// 12, 7 give 12.
        /// </summary>
        public int GetLatestRecorded(bool withActive)
        {
            var latestJobId = 0 ;
            var jobIds = GetJobList(withActive);

            if (jobIds.Count == 0)
            {
                return 0;
            }

            foreach (var jobId in jobIds)
            {
                if (jobId > latestJobId)
                    latestJobId = jobId;
            }

            return latestJobId;
        }

        /// <summary>
        /// Base ids come first; the largest of them is passed to the extension step, which appends
        /// its id only when that id is newer.
        /// </summary>
        public List<int> GetJobList(bool dbxIncluded)
        {
            List<int> jobList = new List<int>() ;
            GetJobListBase(ref jobList, out var latestLogEngineId);

            if (dbxIncluded)
                GetJobListBaseExtension(ref jobList, latestLogEngineId);
            
            return jobList;
        }

        /// <summary>
        /// Exceptions are swallowed, so the list keeps the ids gathered up to that point and
        /// latestJobId holds their maximum, or 0 if there are none.
        /// </summary>
        private void GetJobListBase(ref List<int> jobList, out int latestJobId)
        {
            latestJobId = 0 ;
            var found = 0;
            try
            {
                while(true)
                {
                    var old = found;
                    backupClientService.Engine.Log_GetNext(ref found, out NS_LOG_INFO info);
                    if (found == old)
                        break;

                    jobList.Add(info.logId);

                    if (info.logId > latestJobId)
                        latestJobId = info.logId;
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Makes one engine call, passing 0 and "starttime", and parses the returned value as an
        /// int id that is appended only when above latestJobId. For example, with a largest base id
        /// of 40, "41" adds 41 and "40" adds nothing. A non-numeric value or an exception leaves
        /// the list unchanged.
        /// </summary>
        private void GetJobListBaseExtension(ref List<int> jobList, int latestJobId)
        {
            var found = 0;
            var locator = 0;
            try
            {
                backupClientService.Engine.cmc_GetLogDbxEntry(ref locator, ref found, "starttime", out var key, out var value);
                if (!int.TryParse(value, out var id))
                {
                    return;
                }

                if (latestJobId < id)
                    jobList.Add(id);
            }
            catch (Exception e)
            {
                logger.Error($"Exception running GetJobListBaseExtension: {e}");
            }
        }
    }
}
