/*
 * Pairs a job id with a feed. It turns an AddPackagesToFeedResult or a FeedResult into a job
 * result. Each builder keeps the error and the feed when the source failed but completed
 * partially. When the source failed outright it drops the feed, and on success it carries only the
 * feed.
 */
using NationalInstruments.Skyline.Repository.Model;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    public class FeedJobResult : JobResult
    {
        public FeedModel Feed { get; private set; }

        public FeedJobResult(string jobId, FeedModel feed) : base(jobId)
        {
            Feed = feed;
        }

        /// <inheritdoc />
        public FeedJobResult(string jobId, ErrorModel error) : base(jobId, error)
        {
        }

        /// <inheritdoc />
        public FeedJobResult(string jobId, ErrorModel error, FeedModel feed, bool completedPartially) : base(jobId, error, completedPartially)
        {
            Feed = feed;
        }

        /// <summary>
        /// Metadata from the add result is not carried into the job result; only the feed and the
        /// error are.
        /// </summary>
        public static FeedJobResult BuildFeedJobResult(AddPackagesToFeedResult result, string jobId)
        {
            if (result.HasError)
            {
                // For example, an error with CompletedPartially true keeps the feed and marks the
                // result partial. The same error with false yields no feed.
                return result.CompletedPartially
                    ? new FeedJobResult(jobId, result.ErrorMessage, result.Feed, true)
                    : new FeedJobResult(jobId, result.ErrorMessage);
            }

            return new FeedJobResult(jobId, result.Feed);
        }

        public static FeedJobResult BuildFeedJobResult(FeedResult result, string jobId)
        {
            if (result.HasError)
            {
                return result.CompletedPartially
                    ? new FeedJobResult(jobId, result.ErrorMessage, result.Feed, true)
                    : new FeedJobResult(jobId, result.ErrorMessage);
            }

            return new FeedJobResult(jobId, result.Feed);
        }
    }
}
