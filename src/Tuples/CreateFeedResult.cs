using NationalInstruments.Skyline.Repository.Model;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    /// <summary>
    /// Tuple holding the result of a command to create a feed
    /// </summary>
    public class CreateFeedResult : RepositoryTuple
    {
        /// <summary>
        /// Get the feed from the create command
        /// </summary>
        public FeedModel Feed { get; private set; }

        public RepositoryLock Semaphore { get; private set; }

        public CreateFeedResult(FeedModel feed, RepositoryLock semaphore)
        {
            Feed = feed;
            Semaphore = semaphore;
        }

        /// <summary>
        /// Constructor for failure
        /// </summary>
        public CreateFeedResult(ErrorModel errorMessage) : base(errorMessage)
        {
        }
    }
}
