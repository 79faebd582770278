/*
 * Base for results that track a job id alongside either a payload or an error. An ErrorModel given
 * as null leaves HasError false, because the base setter ignores null.
 */
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.Repository.Model;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    public abstract class JobResult : RepositoryTuple
    {
        public string JobId { get; private set; }

        /// <summary>
        /// Only the Error-based constructor sets this; every other constructor leaves it false.
        /// </summary>
        public bool CleanupDatabase { get; private set; }

        protected JobResult(string jobId, ErrorModel errorMessage) : base(errorMessage)
        {
            JobId = jobId;
        }

        protected JobResult(string jobId, ErrorModel errorMessage, bool completedPartially) : base(errorMessage, completedPartially)
        {
            JobId = jobId;
        }

        /// <summary>
        /// The base wraps the Error in a new ErrorModel, so HasError is true here.
        /// </summary>
        protected JobResult(string jobId, bool cleanupDatabase, Error error) : base(error)
        {
            CleanupDatabase = cleanupDatabase;
            JobId = jobId;
        }

        protected JobResult(string jobId)
        {
            JobId = jobId;
        }
    }
}
