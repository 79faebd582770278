/*
 * Holds either a feed sequence or an error. The sequence is stored as passed, so a lazy sequence
 * is enumerated again on each read.
 */
using NationalInstruments.Skyline.Repository.Model;
using System.Collections.Generic;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    public class FeedsResult : RepositoryTuple
    {
        /// <summary>
        /// Get the feeds from the command
        /// </summary>
        public IEnumerable<FeedModel> Feeds { get; private set; }

        public FeedsResult(IEnumerable<FeedModel> feeds)
        {
            Feeds = feeds;
        }

        public FeedsResult(ErrorModel errorMessage) : base(errorMessage)
        {
        }
    }
}
