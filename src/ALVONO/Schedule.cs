/*
 * Holds a job's timing: the repeat mode, the start time, the intervals and a seven-entry day mask.
 * ToStruct turns these values into the engine's native schedule record, with the script path built
 * from the job and machine IDs. The job and its machine must be set before ToStruct is called.
 */
using System;
using ALVONO.Exceptions;
using BackupClientEngineControlLib;

namespace ALVONO
{
    public class Schedule
    {
        /// <summary>
        /// Defaults are a single run one hour from now and a day mask whose first and last entries
        /// are 0 and the rest 1. Every interval except IntervalSeconds starts at 1 or 5;
        /// IntervalSeconds stays 0.
        /// </summary>
        public Schedule()
        {
            RepeatType = RepeatTypeEnum.SM_RUN_ONCE;
            DayOfWeekMask = new int[] { 0, 1, 1, 1, 1, 1, 0 };
            IntervalMinutes = 5;
            IntervalHours = 1;
            IntervalDays = 1;
            IntervalWeeks = 1;
            IntervalMonths = 1;
            IntervalMonthDays = 1;
            StartDateTime = DateTime.Now.AddHours(1);
        }

        public Job Job { get; set; }

        public int ID { get; set; }

        public DateTime StartDateTime { get; set; }

        public enum RepeatTypeEnum { SM_RUN_NOW, SM_RUN_ONCE, SM_RUN_MINUTE, SM_RUN_HOURLY, SM_RUN_DAILY, SM_RUN_WEEKLY, SM_RUN_MONTHLY }

        public RepeatTypeEnum RepeatType { get; set; }

        public int IntervalSeconds { get; set; }
        public int IntervalMinutes { get; set; }
        public int IntervalHours { get; set; }
        public int IntervalDays { get; set; }
        public int IntervalWeeks { get; set; }
        public int IntervalMonths { get; set; }
        public int IntervalMonthDays { get; set; }
        public int[] DayOfWeekMask { get; set; }

        public NS_SCHEDULE ToStruct()
        {
            // The job, its machine and their IDs and Name must be set, because the name and the
            // script path below use them.
            AlvonoException.PreconditionNotNull(Job, Strings.JobNullError);
            AlvonoException.PreconditionNotNull(Job.Machine, Strings.MachineNullError);
            AlvonoException.PreconditionNotEmpty(Job.ID, Strings.JobIDEmptyError);
            AlvonoException.PreconditionNotEmpty(Job.Machine.ID, Strings.MachineIDEmptyError);
            AlvonoException.PreconditionNotEmpty(Job.Machine.Name, Strings.MachineNameEmptyError);

            NS_SCHEDULE nsinfo = new NS_SCHEDULE();

            nsinfo.id = ID;

            // Fixed-size buffers of 100, 100 and 4096 characters receive the copied strings. The
            // runAs buffer is allocated but left empty.
            nsinfo.schName = new ushort[100];
            nsinfo.runAs = new ushort[100];
            nsinfo.scriptPath = new ushort[4096];
            BackupClientService.PutString(Job.Name, nsinfo.schName);
            // The path follows \alvono\<job id>.<machine id>.nbk, e.g. job 7 on machine 3 gives
            // \alvono\7.3.nbk.
            BackupClientService.PutString(string.Format("\\alvono\\{0}.{1}.nbk", Job.ID, Job.Machine.ID), nsinfo.scriptPath);


            // The array is shared with the record rather than copied, so later changes to
            // DayOfWeekMask show in it.
            nsinfo.dayOfWeekMask = DayOfWeekMask;
            // Converted by underlying value, so RepeatTypeEnum must keep the same order as
            // SchedMode.
            nsinfo.schMode = (SchedMode)RepeatType;
            nsinfo.startTime = BackupClientService.DateTimeToLong(StartDateTime);
            // The monthly day number comes from IntervalMonthDays.
            nsinfo.dayNumber = IntervalMonthDays;

            nsinfo.intervalDays = IntervalDays;
            nsinfo.intervalHours = IntervalHours;
            nsinfo.intervalMinutes = IntervalMinutes;
            nsinfo.intervalMonths = IntervalMonths;
            nsinfo.intervalSeconds = IntervalSeconds;
            nsinfo.intervalWeeks = IntervalWeeks;

            return nsinfo;
        }
    }
}
