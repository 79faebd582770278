/*
 * Imports packages from the URIs in the request's import descriptors and adds them to a feed.
 * ExecuteAsync rejects a request without descriptors. Otherwise it marks the job running, takes
 * the feed lock and clears the feed's ready flag, restoring both in finally blocks. ImportPackages
 * locks the package URIs, runs ImportPackagesCommand and then AddPackagesToFeedCommand. It undoes
 * the import when the add fails or when an import error is not tolerated.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NationalInstruments.Skyline.Repository.Commands.HelperCommands;
using NationalInstruments.Skyline.Repository.Model;
using NationalInstruments.Skyline.Repository.RepositoryMessages;
using NationalInstruments.Skyline.Repository.Tuples;

namespace NationalInstruments.Skyline.Repository.Commands.RequestCommands
{
    internal class ImportPackagesRequestCommand : IRequestCommand
    {
        private readonly RepositoryImportPackagesRequest _request;
        private readonly RepositoryContext _context;
        private readonly string _jobId;

        internal ImportPackagesRequestCommand(RepositoryContext context, RepositoryImportPackagesRequest request, string jobId)
        {
            _context = context;
            _request = request;
            _jobId = jobId;
        }

        public async Task<JobResult> ExecuteAsync()
        {
            // Missing descriptors fail the job before it is marked running or any lock is taken.
            if (_request.PackageImportDescriptors == null || !_request.PackageImportDescriptors.Any())
            {
                return new FeedJobResult(_jobId, _context.ErrorSubsystem.MakeMissingPackageImportDescriptorsError());
            }

            await _context.DatabaseSubsystem.UpdateJobStatus(_jobId, JobStatus.Running);

            RepositoryLock feedLock = null;
            try
            {
                feedLock = await _context.SynchronizationSubsystem.GetFeedLockAsync(_request.FeedId);

                var feedResult = await _context.DatabaseSubsystem.GetFeedByIdAsync(_request.FeedId);
                if (feedResult.HasError)
                    return new FeedJobResult(_jobId, feedResult.ErrorMessage);

                if (feedResult.Feed == null)
                    return new FeedJobResult(_jobId, _context.ErrorSubsystem.MakeFeedWithIdNotFoundError(_request.FeedId));

                try
                {
                    await _context.DatabaseSubsystem.SetFeedReadyAsync(feedResult.Feed.Id, false);
                    return FeedJobResult.BuildFeedJobResult(await ImportPackages(feedResult.Feed), _jobId);
                }
                finally
                {
                    await _context.DatabaseSubsystem.SetFeedReadyAsync(feedResult.Feed.Id, true);
                }
            }
            finally
            {
                _context.SynchronizationSubsystem.ReleaseFeedLock(feedLock);
            }
        }

        private async Task<FeedResult> ImportPackages(FeedModel feed)
        {
            List<RepositoryLock> packageLocks = null;
            try
            {
                // The raw PackageUri values are locked as given, without the file-name
                // normalization ApplyUpdatesRequestCommand applies.
                var packageUris = _request.PackageImportDescriptors.Select(t => t.PackageUri).ToList();
                packageLocks = await _context.SynchronizationSubsystem.GetPackageLocksAsync(packageUris);

                var partialImportErrors = new List<ErrorModel>();
                var packageImportCommand = new ImportPackagesCommand(_context, null, packageUris, _request.ShouldOverwrite, feed);
                var importResult = await packageImportCommand.ExecuteAsync();
                if (importResult.HasError)
                {
                    partialImportErrors.Add(importResult.ErrorMessage);
                    // Import errors are tolerated only when IgnoreImportErrors is set and the
                    // import completed partially; otherwise the import is undone and only the
                    // errors are returned.
                    if (!_request.IgnoreImportErrors || !importResult.CompletedPartially)
                    {
                        await packageImportCommand.UnexecuteAsync();
                        return new FeedResult(partialImportErrors);
                    }
                }

                // Adds the imported package ids together with each distinct FeedUri from the
                // descriptors; on failure the import is undone and the errors so far are returned.
                var addPackageReferencesCommand = new AddPackagesToFeedCommand(_context, feed.Id, importResult.PackageData.PackageIds, true, _request.PackageImportDescriptors.Select(t => t.FeedUri).Distinct().ToArray());
                var addPackageReferencesResult = await addPackageReferencesCommand.ExecuteAsync();
                if (addPackageReferencesResult.HasError)
                {
                    await packageImportCommand.UnexecuteAsync();
                    partialImportErrors.Add(addPackageReferencesResult.ErrorMessage);
                    return new FeedResult(partialImportErrors);
                }

                // With tolerated import errors the result carries both the errors and the feed as
                // returned by the add.
                if (partialImportErrors.Any())
                {
                    return _request.IgnoreImportErrors ? 
                        new FeedResult(partialImportErrors, addPackageReferencesResult.Feed, true) : 
                        new FeedResult(partialImportErrors);
                }

                return new FeedResult(addPackageReferencesResult.Feed);

            }
            finally
            {
                _context.SynchronizationSubsystem.ReleasePackageLocks(packageLocks);
            }
        }
    }
}
