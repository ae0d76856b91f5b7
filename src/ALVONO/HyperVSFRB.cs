/*
 * Derives HyperVSFRB from SFRB, passing engine and settings straight to the base. Its constructor
 * seeds retention limits in generations and in days and, unlike VMwareSFRB, accepts only the Full
 * backup mode.
 */
using BackupClientEngineControlLib;

namespace ALVONO
{
    public class HyperVSFRB : SFRB
    {
        // ReSharper disable InconsistentNaming

        #region Constants

        // Per roundtrip policies
        public const int DefaultMinimumGenerationsKept = 1;
        /// <summary>
        /// Each object starts with 10 generations kept inside a range of 1 to 60; the day limits
        /// below use the same figures.
        /// </summary>
        public const int DefaultMaximumGenerationsKept = 60;
        public const int DefaultGenerationsKept = 10;

        public const int DefaultMinimumDaysKept = 1;
        public const int DefaultMaximumDaysKept = 60;
        public const int DefaultDaysKept = 10;

        // ReSharper restore InconsistentNaming

        #endregion

        public HyperVSFRB(IControl engine, ISettings settings)
            : base(engine, settings)
        {
            // Initialize API defaults
            MinimumGenerationsKept = DefaultMinimumGenerationsKept;
            MaximumGenerationsKept = DefaultMaximumGenerationsKept;
            GenerationsKept = DefaultGenerationsKept;

            MinimumDaysKept = DefaultMinimumDaysKept;
            MaximumDaysKept = DefaultMaximumDaysKept;
            DaysKept = DefaultDaysKept;

            //Supported Backup Modes
            AcceptedBackupModes = new BackupModeEnum[] {
                                BackupModeEnum.Full
                            };

        }
    }
}
