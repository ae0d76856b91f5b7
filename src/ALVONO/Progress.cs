using System;

namespace ALVONO
{
    /// <summary>
    /// The progress of the running job; StartTime is default(DateTime) when the engine gives none.
    /// </summary>
    public class Progress
    {
        public IConfiguration Configuration { get; set; }

        public DateTime StartTime { get; set; }

        public int TotalKiloBytes { get; set; }

        public int CurrentKiloBytes { get; set; }

        public byte PercentComplete { get; set; }

        /// <summary>
        /// Whether PercentComplete is a percentage.
        /// </summary>
        public bool AsPercent { get; set; }
    }
}
