/*
 * Removes duplicate package entries from a feed and returns the feed as re-read afterwards. Under
 * the feed lock and with the feed's ready flag cleared, it reads the feed's package version
 * metadata, asks it for duplicate package ids, and passes them to RemovePackagesFromFeedCommand.
 * Any error ends the job with that error, and the flag is set back and the lock released in
 * finally blocks.
 */
using System.Threading.Tasks;
using NationalInstruments.Skyline.Repository.Commands.HelperCommands;
using NationalInstruments.Skyline.Repository.RepositoryMessages;
using NationalInstruments.Skyline.Repository.Tuples;

namespace NationalInstruments.Skyline.Repository.Commands.RequestCommands
{
    internal class CleanFeedRequestCommand : IRequestCommand
    {
        private readonly RepositoryContext _context;
        private readonly RepositoryCleanFeedRequest _request;
        private readonly string _jobId;

        internal CleanFeedRequestCommand(RepositoryContext context, RepositoryCleanFeedRequest request, string jobId)
        {
            _context = context;
            _request = request;
            _jobId = jobId;
        }

        public async Task<JobResult> ExecuteAsync()
        {
            await _context.DatabaseSubsystem.UpdateJobStatus(_jobId, JobStatus.Running);

            RepositoryLock feedLock = null;
            try
            {
                feedLock = await _context.SynchronizationSubsystem.GetFeedLockAsync(_request.FeedId);

                // Lookup errors and a missing feed return before the ready flag is cleared, so the
                // inner finally always has a feed.
                var feedResult = await _context.DatabaseSubsystem.GetFeedByIdAsync(_request.FeedId);
                if (feedResult.HasError)
                    return new FeedJobResult(_jobId, feedResult.ErrorMessage);

                var feed = feedResult.Feed;
                if (feed == null)
                    return new FeedJobResult(_jobId, _context.ErrorSubsystem.MakeFeedWithIdNotFoundError(_request.FeedId));

                try
                {
                    await _context.DatabaseSubsystem.SetFeedReadyAsync(feed.Id, false);
                    var parseVersionInfoResult = await _context.FeedSubsystem.GetPackageVersionMetadata(feed);
                    if (parseVersionInfoResult.HasError)
                    {
                        return new FeedJobResult(_jobId, parseVersionInfoResult.ErrorMessage);
                    }
                    // Which ids count as duplicates is decided by GetDuplicatePackageIds on the
                    // version grouping; the list goes to the removal unchanged.
                    var packageIds = parseVersionInfoResult.PackagesGroupedByVersion.GetDuplicatePackageIds();
                    var removePackagesCommand = new RemovePackagesFromFeedCommand(_context, feed.Id, packageIds, true);
                    var removeResult = await removePackagesCommand.ExecuteAsync();
                    if (removeResult.HasError)
                    {
                        return new FeedJobResult(_jobId, removeResult.ErrorMessage);
                    }
                    // Re-reads the feed so the result shows it without the removed entries.
                    feedResult = await _context.DatabaseSubsystem.GetFeedByIdAsync(_request.FeedId);
                    if (feedResult.HasError)
                        return new FeedJobResult(_jobId, feedResult.ErrorMessage);

                    return new FeedJobResult(_jobId, feedResult.Feed);
                }
                finally
                {
                    await _context.DatabaseSubsystem.SetFeedReadyAsync(feed.Id, true);
                }
            }
            finally
            {
                _context.SynchronizationSubsystem.ReleaseFeedLock(feedLock);
            }
        }
    }
}
