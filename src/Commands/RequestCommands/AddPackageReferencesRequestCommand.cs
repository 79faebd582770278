/*
 * Runs a job that adds referenced packages to a feed and returns the outcome as a FeedJobResult.
 * It marks the job running, locks the feed, resolves the package ids to URIs, locks those packages
 * and marks the feed not ready. It then hands the work to AddPackagesToFeedCommand. The finally
 * block marks the feed ready again and releases the locks on every exit from the try.
 */
using System.Threading.Tasks;
using NationalInstruments.Skyline.Repository.Commands.HelperCommands;
using NationalInstruments.Skyline.Repository.RepositoryMessages;
using NationalInstruments.Skyline.Repository.Tuples;
using System.Collections.Generic;
using NationalInstruments.Skyline.Repository.Model;

namespace NationalInstruments.Skyline.Repository.Commands.RequestCommands
{
    internal class AddPackageReferencesRequestCommand : IRequestCommand
    {
        private readonly RepositoryAddPackageReferencesRequest _request;
        private readonly RepositoryContext _context;
        private readonly string _jobId;

        internal AddPackageReferencesRequestCommand(RepositoryContext context, RepositoryAddPackageReferencesRequest request, string jobId)
        {
            _context = context;
            _request = request;
            _jobId = jobId;
        }

        public async Task<JobResult> ExecuteAsync()
        {
            // This runs before the try, so if it throws, no locks are taken and the finally block
            // does not run.
            await _context.DatabaseSubsystem.UpdateJobStatus(_jobId, JobStatus.Running);

            // The locks start as null so the finally block can still run if an error comes before
            // they are taken; the release calls may then receive null.
            RepositoryLock feedLock = null;
            List<RepositoryLock> packageLocks = null;
            try
            {
                feedLock = await _context.SynchronizationSubsystem.GetFeedLockAsync(_request.FeedId);

                var getPackageUrisResult = await _context.DatabaseSubsystem.GetPackageUrisFromIdsAsync(_request.PackageReferences);
                if (getPackageUrisResult.HasError)
                    return new FeedJobResult(_jobId, getPackageUrisResult.ErrorMessage);

                // Packages are locked by URI rather than by id. An error return before this line
                // leaves packageLocks null.
                packageLocks = await _context.SynchronizationSubsystem.GetPackageLocksAsync(getPackageUrisResult.Strings);

                // The readiness flag is cleared only around the add. The finally block sets it
                // back to true even on the URI-error return, which leaves before this line.
                await _context.DatabaseSubsystem.SetFeedReadyAsync(_request.FeedId, false);

                var addPackagesCommand =
                    new AddPackagesToFeedCommand(_context, _request.FeedId, _request.PackageReferences, true);
                var addPackageResult = await addPackagesCommand.ExecuteAsync();
                if (addPackageResult.HasError)
                {
                    return new FeedJobResult(_jobId, addPackageResult.ErrorMessage);
                }

                if (addPackageResult.HasIncompatiblePackages)
                {
                    // An empty Metadata gives a single no-compatible-packages error instead of one
                    // error per file.
                    if (addPackageResult.Metadata.IsEmpty)
                    {
                        return new FeedJobResult(_jobId, _context.ErrorSubsystem.MakeNoCompatiblePackagesError(addPackageResult.Feed));
                    }

                    // Each incompatible file name becomes its own error, and these are wrapped in
                    // one combined ErrorModel.
                    var errors = new List<ErrorModel>();
                    foreach (var packageFileName in addPackageResult.Metadata.IncompatiblePackageFileNames)
                    {
                        errors.Add(_context.ErrorSubsystem.MakeLocalIncompatiblePackageError(packageFileName, addPackageResult.Feed));
                    }

                    return new FeedJobResult(_jobId, new ErrorModel(errors));
                }

                return new FeedJobResult(_jobId, addPackageResult.Feed);
            }
            finally
            {
                await _context.DatabaseSubsystem.SetFeedReadyAsync(_request.FeedId, true);

                // Package locks are released before the feed lock, the reverse of the order they
                // were taken in.
                _context.SynchronizationSubsystem.ReleasePackageLocks(packageLocks);
                _context.SynchronizationSubsystem.ReleaseFeedLock(feedLock);
            }
        }
    }
}
