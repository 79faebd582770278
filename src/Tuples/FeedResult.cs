using System.Collections.Generic;
using NationalInstruments.Skyline.Repository.Model;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    /// <summary>
    /// Tuple holding the result of a command on a feed
    /// </summary>
    public class FeedResult : RepositoryTuple
    {
        /// <summary>
        /// Get the feed from the command
        /// </summary>
        public FeedModel Feed { get; private set; }

        public FeedResult(FeedModel feed)
        {
            Feed = feed;
        }

        /// <summary>
        /// Constructor for failure
        /// </summary>
        public FeedResult(ErrorModel errorMessage) : base(errorMessage)
        {
        }

        /// <summary>
        /// Constructor for aggregate errors
        /// </summary>
        public FeedResult(IEnumerable<ErrorModel> errors) : base(errors)
        {
        }

        /// <summary>
        /// Constructor for aggregate errors
        /// </summary>
        public FeedResult(IEnumerable<ErrorModel> errors, FeedModel feed, bool completedPartially) : base(errors, completedPartially)
        {
            Feed = feed;
        }
    }
}
