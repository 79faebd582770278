namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    /// <summary>
    /// The status of a repository job.
    /// </summary>
    public enum JobStatus
    {
        /// <summary>
        /// The job is created and waits to run.
        /// </summary>
        Queued,

        /// <summary>
        /// The job is running.
        /// </summary>
        Running,

        /// <summary>
        /// The job succeeded.
        /// </summary>
        Succeeded,

        /// <summary>
        /// The job failed.
        /// </summary>
        Failed,

        /// <summary>
        /// The job completed, with errors for some of its work.
        /// </summary>
        CompletedWithError,
    }
}
