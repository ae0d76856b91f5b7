/*
 * Keeps one lazily created service behind a double-checked, locked Instance property and gathers
 * static converters between engine formats and .NET types: zero-terminated ushort buffers, epoch
 * seconds and domain-qualified user names. Device structures are flattened into a 4096-byte map,
 * and selection paths have their environment variables moved into a numbered table that
 * PutEnvVarTable passes to the engine. PutEnvVarTable and GetJobStatus call Instance.Engine, so
 * that property must be set before they run. Logging is skipped whenever the static Logger is
 * null.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Text;
using BackupClientEngineControlLib;

namespace ALVONO
{
    public partial class BackupClientService : IBackupClientService
    {
        #region Constructors

        #region Singleton

        private static volatile IBackupClientService instance;
        private static readonly object ThisLock = new object();

        public static ILogger Logger { get; set; }

        public static IBackupClientService Instance
        {
            get
            {
                // The field is checked once without the lock, so callers skip locking after the
                // service exists. It is checked again inside the lock, so two racing threads
                // cannot both create one. The field is volatile so the unlocked read sees a
                // finished object.
                if (instance == null)
                {
                    lock (ThisLock)
                    {
                        if (instance == null)
                        {
                            var service = new BackupClientService();
                            // Runs inside the lock and before the field is set, so no caller sees
                            // the service until its objects are set up.
                            service.InitObjects();
                            instance = service;
                        }
                    }
                }

                return instance;
            }
        }

        #endregion

        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// Reads code units up to the first zero, e.g. {72, 105, 0} gives "Hi". A zero in the first
        /// slot gives an empty string, and an array with no zero throws IndexOutOfRangeException.
        /// </summary>
        public static string GetString(ushort[] array)
        {
            var @string = string.Empty;
            var index = 0;

            while (true)
            {
                if (array[index] == 0)
                {
                    break;
                }

                @string += ((char)array[index]).ToString();

                index++;
            }

            return @string;
        }

        /// <summary>
        /// Writes each code unit plus a terminating zero, so the array needs Length + 1 slots: "Hi"
        /// fills three, and a shorter array throws IndexOutOfRangeException.
        /// </summary>
        public static void PutString(String @string, ushort[] array)
        {
            int i;
            for (i = 0; i < @string.Length; i++)
            {
                array[i] = @string[i];
            }

            array[i] = 0;
        }

        /// <summary>
        /// The value is seconds since the Unix epoch, shown in local time; "/" and "tt" in the
        /// pattern follow the current culture.
        /// </summary>
        public static string TicksToDateTimeString(long ticks)
        {
            return LongToDateTime(ticks).ToString("MM/dd/yyyy h:mm:ss tt");
        }

        public static string TicksToDateString(long ticks)
        {
            return LongToDateTime(ticks).ToString("MM/dd/yyyy");
        }

        public static string TicksToTimeString(long ticks)
        {
            return LongToDateTime(ticks).ToString("h:mm:ss tt");
        }

        public static string ConvertRunAsUser(String userName, String domainName)
        {
            var stripedUserName = domainName.Trim();
            if (stripedUserName.Length > 0)
            {
                stripedUserName += @"\";
            }

            stripedUserName += userName.Trim();
            return stripedUserName;
        }

        /// <summary>
        /// Yields UTC seconds since the epoch for a local dateTime: the GMT epoch is taken to UTC
        /// and subtracted, then the local offset at dateTime is removed. So at UTC+2, local 02:00
        /// on the epoch day gives 0. The absolute value is rounded into a UInt32, and larger
        /// results throw OverflowException.
        /// </summary>
        public static Int64 DateTimeToLong(DateTime dateTime)
        {
            var tz = TimeZone.CurrentTimeZone;
            var utcOffset = tz.GetUtcOffset(dateTime);

            var epoch = DateTime.Parse("Thu, 1 January 1970 GMT");
            var epochUtc = epoch.ToUniversalTime();

            var local = dateTime - epochUtc - utcOffset;

            return Convert.ToUInt32(Math.Abs(local.TotalSeconds));
        }

        /// <summary>
        /// The epoch has unspecified kind, which ToLocalTime treats as UTC, so 3600 becomes 01:00
        /// UTC shown in local time.
        /// </summary>
        public static DateTime LongToDateTime(long ticks)
        {
            var epoch = new DateTime(1970, 1, 1);
            var dateTime = epoch.AddSeconds(ticks);
            return dateTime.ToLocalTime();
        }

        #endregion

        #region Private

        /// <summary>
        /// Forcing a collection and waiting for finalizers makes the dropped engine object, if
        /// nothing else holds it, finalize before this returns.
        /// </summary>
        public void InvalidateObjects()
        {
            Engine = null;

            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Only logs the four values at debug level and always returns 0.
        /// </summary>
        private int OnEngineCommandMsg(int msgId, StringBuilder msg, StringBuilder msg2, StringBuilder msg3)
        {
            LogDebug(string.Format("OnCommand Fired: msgid={0} s1={1} s2={2} s3={3}", msgId, msg, msg2, msg3));

            return 0;
        }

        #region Logging

        private static void LogError(string message)
        {
            if (Logger != null)
            {
                Logger.Error(message);
            }
        }

        private static void LogDebug(string message)
        {
            if (Logger != null)
            {
                Logger.Debug(message);
            }
        }

        private static void LogInfo(string message)
        {
            if (Logger != null)
            {
                Logger.Information(message);
            }
        }

        #endregion

        #endregion

        #endregion

        #region Properties

        public BackupClientEngineControlLib.BControl Engine { get; set; }

        #endregion

        /// <summary>
        /// Marshals obj into unmanaged memory with its interop layout and copies
        /// Marshal.SizeOf(obj) bytes back, so obj must be a type Marshal can lay out.
        /// </summary>
        static byte[] StructureToByteArray(object obj)
        {
            var length = System.Runtime.InteropServices.Marshal.SizeOf(obj);

            var array = new byte[length];
            var pointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(length);

            System.Runtime.InteropServices.Marshal.StructureToPtr(obj, pointer, true);
            System.Runtime.InteropServices.Marshal.Copy(pointer, array, 0, length);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(pointer);

            return array;
        }

        /// <summary>
        /// Zero-pads: 100 bytes grow to 4096 with 3996 trailing zeros, while an input longer than
        /// newSize throws IndexOutOfRangeException.
        /// </summary>
        static byte[] ReDim(byte[] array, int newSize)
        {
            var newArray = new byte[newSize];

            for (var count = 0; count < array.Length; count++)
            {
                newArray[count] = array[count];
            }

            return newArray;
        }

        /// <summary>
        /// devData.data needs at least 4096 entries, one byte each. A structure over 4096 bytes
        /// makes ReDim throw, and any failure is logged and rethrown.
        /// </summary>
        public void DeviceDataToNsData(object devStruct, BackupClientEngineControlLib.NS_DEVICE_DATA devData)
        {
            try
            {
                var array = new byte[4096];

                System.Buffer.BlockCopy(ReDim(StructureToByteArray(devStruct), 4096), 0, array, 0, 4096);

                for (var count = 0; count < 4096; count++)
                {
                    devData.data[count].value = array[count];
                }
            }
            catch (Exception ex)
            {
                LogError(string.Format("Error transferring device data to nsdata map: {0}", ex));
                throw;
            }
        }

        /// <summary>
        /// With an empty table, "+&lt;APPDATA&gt;\x" becomes "+%APPDATA%\x", the variable gets
        /// index 0, and Settings_Select receives "$Env Variable.item.0$\x". The first character
        /// picks the action: + selects, - deselects, * sets the device unit. Other paths are
        /// ignored, and only the first variable found per path is swapped.
        /// </summary>
        public void WriteCustomSelections(List<string> selectedPaths, ref List<string> environmentVariables, ref BackupClientEngineControlLib.BSettings settings)
        {
            foreach (var originalPath in selectedPaths)
            {
                var environmentVariable = string.Empty;
                var path = originalPath;

                path = path.Replace("<", "%");
                path = path.Replace(">", "%");

                if (DetectEnvVar(path, ref environmentVariable))
                {
                    var index = AddVarTableEntry(ref environmentVariables, environmentVariable);
                    EnvVarToRef(ref path, environmentVariable, index);
                }

                if (path.StartsWith("+"))
                {
                    settings.Settings_Select(path.Substring(1));
                }

                else if (path.StartsWith("-"))
                {
                    settings.Settings_Deselect(path.Substring(1));
                }

                else if (path.StartsWith("*"))
                {
                    settings.Settings_DeviceUnit = path.Substring(1);
                }
            }
        }

        /// <summary>
        /// Returns the first %...% span with both signs. index2 is relative to the text after the
        /// first sign, so adding index1 + 2 makes it the exclusive end: "a%X%b" gives 1 + 1 + 2 = 4
        /// and "%X%". Fewer than two signs return false.
        /// </summary>
        public static bool DetectEnvVar(string strSrc, ref string environmentVariable)
        {
            var bEnv = false;

            var index1 = strSrc.IndexOf("%", StringComparison.Ordinal);
            if (index1 != -1)
            {
                var index2 = strSrc.Substring(index1 + 1).IndexOf("%", StringComparison.Ordinal);
                if (index2 != -1)
                {
                    index2 = index2 + index1 + 2;

                    bEnv = true;
                    environmentVariable = strSrc.Substring(index1, index2 - index1);
                }
            }

            return bEnv;
        }

        /// <summary>
        /// On no match the loop leaves i at the old Count, which is the index Add uses: adding
        /// "%B%" to ["%A%"] returns 1, while "%A%" returns 0.
        /// </summary>
        public static int AddVarTableEntry(ref List<string> environmentVariables, string environmentVariable)
        {
            var found = false;
            int i;
            for (i = 0; i < environmentVariables.Count; i++)
            {
                if (environmentVariables[i] == environmentVariable)
                {
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                environmentVariables.Add(environmentVariable);
            }

            return i;
        }

        /// <summary>
        /// Every occurrence of the variable in path is replaced, not only the first.
        /// </summary>
        public static void EnvVarToRef(ref string path, string environmentVariable, int index)
        {
            var reference = string.Format("$Env Variable.item.{0}$", index);
            path = path.Replace(environmentVariable, reference);
        }

        /// <summary>
        /// Sends the table size with an empty entry first, then each entry with its index. The loop
        /// bound is index as the engine left it, since it is passed by ref.
        /// </summary>
        public void PutEnvVarTable(string scriptname, List<string> environmentVariables, BackupClientEngineControlLib.JobType jobType)
        {
            var index = environmentVariables.Count;
            var entry = string.Empty;

            Instance.Engine.cmc_PutEnvVarTable(scriptname, jobType, ref index, entry);

            for (var i = 0; i < index; i++)
            {
                entry = environmentVariables[i];
                Instance.Engine.cmc_PutEnvVarTable(scriptname, jobType, ref i, entry);
            }
        }

        public void GetJobStatus(ref BackupClientEngineControlLib.NS_JOBSTATUS jobStatus)
        {
            try
            {
                // libBcc.dll doesn't initialize this array itself, so it needs to be done here
                if (jobStatus.device == null)
                {
                    jobStatus.device = new ushort[512];
                }
                if (jobStatus.filename == null)
                {
                    jobStatus.filename = new ushort[4096];
                }
                if (jobStatus.status == null)
                {
                    jobStatus.status = new ushort[140];
                }

                Instance.Engine.Job_GetStatus(ref jobStatus);
            }
            catch
            {
                // Any failure, a null engine included, is swallowed and shows up only as JS_NONE.
                jobStatus.state = JobStateCode.JS_NONE;
            }
        }
    }
}
