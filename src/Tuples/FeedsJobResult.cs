/*
 * Pairs a job id with either a list of feeds or an error. Feeds stays null on the error path.
 */
using System.Collections.Generic;
using NationalInstruments.Skyline.Repository.Model;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    public class FeedsJobResult : JobResult
    {
        public List<FeedModel> Feeds { get; private set; }

        public FeedsJobResult(string jobId, List<FeedModel> feeds) : base(jobId)
        {
            Feeds = feeds;
        }

        public FeedsJobResult(string jobId, ErrorModel errorMessage) : base(jobId, errorMessage)
        {
        }
    }
}
