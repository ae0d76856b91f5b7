namespace ManagementServer.Agent.Service.Client
{
	/// <summary>
	/// Job states type information for clients.
	/// </summary>	
	public class JobStates
	{
		/// <summary>
		/// Gets or sets the job id string.
		/// </summary>
		/// <value>
		/// The id of the job.
		/// </value>
		public string JobId { get; set; }

		/// <summary>
		/// Gets or sets the job name.
		/// </summary>
		/// <value>
		/// The job name.
		/// </value>
		public string JobName { get; set; }

		/// <summary>
		/// Gets or sets the type of the job.
		/// </summary>
		/// <value>
		/// The type of the job.
		/// </value>
		public int JobTypeInt { get; set; }

        /// <summary>
        /// Gets or sets the type of the job.
        /// </summary>
        /// <value>
        /// The type of the job.
        /// </value>
        public string JobTypeStr { get; set; }
		
		/// <summary>
		/// Gets or sets the job id in hex.
		/// </summary>
		/// <value>
		/// The job id in hex.
		/// </value>
		public string JobIdHex { get; set; }

		/// <summary>
		/// Gets or sets the log path.
		/// </summary>
		/// <value>
		/// The log path.
		/// </value>
		public string LogPath { get; set; }

		/// <summary>
		/// Gets or sets the start time.
		/// </summary>
		/// <value>
		/// The start time.
		/// </value>
		public int StartTime { get; set; }

		/// <summary>
		/// Gets or sets the end time.
		/// </summary>
		/// <value>
		/// The end time.
		/// </value>
		public int EndTime { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [succeeded].
		/// </summary>
		/// <value>
		///   <c>true</c> if [succeeded]; otherwise, <c>false</c>.
		/// </value>
		public bool Succeeded { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="JobStates"/> has warnings.
		/// </summary>
		/// <value>
		///   <c>true</c> if warnings; otherwise, <c>false</c>.
		/// </value>
		public bool Warnings { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="JobStates"/> class.
		/// </summary>
		public JobStates()
		{
		}
	}
}
