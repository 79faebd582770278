/*
 * Applies a list of update descriptors to one feed. It validates the descriptors and splits them
 * into packages already in the repository and remote URIs to import. It imports the remote ones,
 * adds all resulting packages to the feed, then removes the packages each descriptor says it
 * replaces. ExecuteAsync marks the job running, takes the feed lock and clears the feed's ready
 * flag before the work, and restores the flag and releases the lock in finally blocks on every
 * exit after those points. ApplyUpdates holds package locks over the import, add and remove steps,
 * and undoes the import when the add or remove fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NationalInstruments.Skyline.Repository.Commands.HelperCommands;
using NationalInstruments.Skyline.Repository.Model;
using NationalInstruments.Skyline.Repository.RepositoryMessages;
using NationalInstruments.Skyline.Repository.Tuples;
using Newtonsoft.Json;

namespace NationalInstruments.Skyline.Repository.Commands.RequestCommands
{
    internal class ApplyUpdatesRequestCommand : IRequestCommand
    {
        private readonly RepositoryApplyUpdatesRequest _request;
        private readonly RepositoryContext _context;
        private readonly string _jobId;

        internal ApplyUpdatesRequestCommand(RepositoryContext context, RepositoryApplyUpdatesRequest request, string jobId)
        {
            _context = context;
            _request = request;
            _jobId = jobId;
        }

        public async Task<JobResult> ExecuteAsync()
        {
            // Marks the job running before any lock is taken, so a job waiting on the feed lock
            // already shows as running.
            await _context.DatabaseSubsystem.UpdateJobStatus(_jobId, JobStatus.Running);

            RepositoryLock feedLock = null;
            try
            {
                // The feed lock is held until the outer finally, serializing this job against the
                // other commands that take the same feed lock.
                feedLock = await _context.SynchronizationSubsystem.GetFeedLockAsync(_request.FeedId);

                var feedResult = await _context.DatabaseSubsystem.GetFeedByIdAsync(_request.FeedId);
                // A lookup error and a missing feed both end the job here, before the ready flag
                // is touched, so the inner finally never runs with a null feed.
                if (feedResult.HasError)
                    return new FeedJobResult(_jobId, feedResult.ErrorMessage);

                if (feedResult.Feed == null)
                    return new FeedJobResult(_jobId, _context.ErrorSubsystem.MakeFeedWithIdNotFoundError(_request.FeedId));

                try
                {
                    // Clears the ready flag for the duration of the update; the inner finally sets
                    // it back even when the descriptor check below fails.
                    await _context.DatabaseSubsystem.SetFeedReadyAsync(feedResult.Feed.Id, false);
                    if (_request.UpdateDescriptors == null || !_request.UpdateDescriptors.Any())
                    {
                        return new FeedJobResult(_jobId, _context.ErrorSubsystem.MakeMissingUpdateDescriptorsError());
                    }

                    // Each request descriptor is wrapped in an UpdateDescriptorModel, and the
                    // FeedResult from ApplyUpdates is turned into the job result.
                    return FeedJobResult.BuildFeedJobResult(await ApplyUpdates(feedResult.Feed, _request.UpdateDescriptors.Select(t => new UpdateDescriptorModel(t)).ToList()), _jobId);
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

        /// <summary>
        /// Returns an error result on invalid descriptors or failed steps, null when parsing yields
        /// no package URIs, and otherwise the feed as re-read after the changes.
        /// </summary>
        private async Task<FeedResult> ApplyUpdates(FeedModel feed, List<UpdateDescriptorModel> updateDescriptors)
        {
            var parseUpdateDescriptorsResult = ParseUpdateDescriptors(updateDescriptors, feed);
            if (parseUpdateDescriptorsResult.HasError)
            {
                return new FeedResult(parseUpdateDescriptorsResult.ErrorMessage);
            }

            // With no URIs there is nothing to lock or import, so it returns before taking package
            // locks.
            if (!parseUpdateDescriptorsResult.PackageUris.Any())
                return null;

            List<RepositoryLock> packageLocks = null;

            try
            {
                // Locks every descriptor's normalized package URI, local and remote alike, for the
                // rest of the method; the finally releases them.
                packageLocks = await _context.SynchronizationSubsystem.GetPackageLocksAsync(parseUpdateDescriptorsResult.PackageUris);
                // Resolves the local package ids against the feed; the resulting metadata is the
                // set added to the feed, grown below by any imported packages.
                var getPackageDataResult = await _context.FeedSubsystem.GetCompatiblePackageData(feed, parseUpdateDescriptorsResult.LocalPackageIds);
                if (getPackageDataResult.HasError)
                {
                    return new FeedResult(getPackageDataResult.ErrorMessage);
                }
                var localPackageData = getPackageDataResult.PackageAdditionMetadata;
                ImportPackagesResult remotePackageImportResult = null;

                ImportPackagesCommand packageImportCommand = null;
                var errors = new List<ErrorModel>();
                // Remote URIs are imported first so their package data can be merged into
                // localPackageData before the single add step.
                if (parseUpdateDescriptorsResult.RemotePackageUris.Any())
                {
                    packageImportCommand = new ImportPackagesCommand(_context, null, parseUpdateDescriptorsResult.RemotePackageUris, _request.ShouldOverwrite, feed);
                    remotePackageImportResult = await packageImportCommand.ExecuteAsync();
                    if (remotePackageImportResult.HasError)
                    {
                        errors.Add(remotePackageImportResult.ErrorMessage);
                        // Without IgnoreImportErrors any import error rolls back the import and
                        // stops; with it, the error is kept and whatever package data was imported
                        // is still merged and added.
                        if (!_request.IgnoreImportErrors)
                        {
                            await packageImportCommand.UnexecuteAsync();
                            return new FeedResult(errors);
                        }
                    }
                    if (remotePackageImportResult.PackageData != null)
                    {
                        localPackageData.Combine(remotePackageImportResult.PackageData);
                    }
                }

                // Adds local and imported packages in one call; on failure the import is undone
                // and the errors collected so far are returned.
                var addPackagesCommand = new AddPackagesToFeedCommand(_context, feed.Id, localPackageData.PackageIds, true);
                var addPackagesResult = await addPackagesCommand.ExecuteAsync();
                if (addPackagesResult.HasError)
                {
                    if (packageImportCommand != null)
                    {
                        await packageImportCommand.UnexecuteAsync();
                    }
                    errors.Add(addPackagesResult.ErrorMessage);
                    return new FeedResult(errors);
                }

                // Replacements are chosen only for descriptors whose new package actually got in,
                // so a failed remote import does not remove the package it would have replaced.
                var replacedPackages = GetReplacedPackages(updateDescriptors, localPackageData.PackageIds,
                    remotePackageImportResult?.SuccessfullyImportedPackageUris);
                // Removal runs only after the add succeeded, so the feed holds the new version
                // before the old one is taken out; a failed removal also undoes the import.
                var removePackagesCommand = new RemovePackagesFromFeedCommand(_context, feed.Id, replacedPackages, true);
                var removeResult = await removePackagesCommand.ExecuteAsync();
                if (removeResult.HasError)
                {
                    if (packageImportCommand != null)
                    {
                        await packageImportCommand.UnexecuteAsync();
                    }
                    errors.Add(removeResult.ErrorMessage);
                    return new FeedResult(errors);
                }

                // Reaching here with errors means import errors were tolerated; the result then
                // carries both the errors and the feed re-read after the changes.
                if (errors.Any())
                {
                    return _request.IgnoreImportErrors ?
                        new FeedResult(errors, (await _context.DatabaseSubsystem.GetFeedByIdAsync(_request.FeedId)).Feed, true) :
                        new FeedResult(errors);
                }

                // Re-reads the feed so the result reflects the added and removed packages.
                return await _context.DatabaseSubsystem.GetFeedByIdAsync(feed.Id);
            }
            finally
            {
                _context.SynchronizationSubsystem.ReleasePackageLocks(packageLocks);
            }
        }

        /// <summary>
        /// Validates all descriptors first, then splits them: local ones contribute their
        /// PackageId, remote ones their raw PackageUri, and every one contributes a normalized URI
        /// used for locking.
        /// </summary>
        private ParseUpdateDescriptorsResult ParseUpdateDescriptors(List<UpdateDescriptorModel> updateDescriptors, FeedModel destinationFeed)
        {
            ErrorModel error = ValidateUpdateDescriptors(updateDescriptors, destinationFeed);

            if (error != null)
            {
                return new ParseUpdateDescriptorsResult(error);
            }
            List<string> localPackageIds = new List<string>();
            List<string> remotePackageUris = new List<string>();
            List<string> allPackageUris = new List<string>();

            foreach (var update in updateDescriptors)
            {
                if (update.IsLocal)
                {
                    localPackageIds.Add(update.PackageId);
                }
                else
                {
                    remotePackageUris.Add(update.PackageUri);
                }
                // Normalizes by file name: a descriptor whose PackageUri ends in pkg_1.0.ipk is
                // locked under GetPackageUri("pkg_1.0.ipk"), the same form GetReplacedPackages
                // compares against imported URIs.
                allPackageUris.Add(_context.FileSubsystem.GetPackageUri(Path.GetFileName(update.PackageUri)));
            }

            return new ParseUpdateDescriptorsResult(localPackageIds, remotePackageUris, allPackageUris);
        }

        /// <summary>
        /// Collects PackageToReplace for descriptors that name one and whose package was added.
        /// Local descriptors are matched by PackageId in the added ids, others by normalized URI in
        /// the imported URIs. A local descriptor whose id was not added can still match through its
        /// URI. Descriptors with no PackageToReplace, such as plain additions, are skipped.
        /// </summary>
        private List<string> GetReplacedPackages(IEnumerable<UpdateDescriptorModel> updateDescriptors, ICollection<string> successfullyAddedLocalPackageIds, ICollection<string> successfullyAddedRemotePackageUris)
        {
            var replacedPackages = new List<string>();
            foreach (var update in updateDescriptors)
            {

                if (!string.IsNullOrEmpty(update.PackageToReplace))
                {
                    if(update.IsLocal && successfullyAddedLocalPackageIds.Contains(update.PackageId))
                    {
                        replacedPackages.Add(update.PackageToReplace);
                    }
                    else if((!string.IsNullOrEmpty(update.PackageUri)) && successfullyAddedRemotePackageUris != null
                        && successfullyAddedRemotePackageUris.Contains(_context.FileSubsystem.GetPackageUri(Path.GetFileName(update.PackageUri))))
                    {
                        replacedPackages.Add(update.PackageToReplace);
                    }
                }
            }
            return replacedPackages;
        }

        /// <summary>
        /// Returns the error for the first descriptor that fails Validate against the destination
        /// feed id, after logging it as JSON; null descriptors are passed over, and a null return
        /// means the rest passed.
        /// </summary>
        private ErrorModel ValidateUpdateDescriptors(IEnumerable<UpdateDescriptorModel> updateDescriptors, FeedModel destinationFeed)
        {
            foreach (var descriptor in updateDescriptors)
            {
                if (descriptor != null && !descriptor.Validate(destinationFeed.Id))
                {
                    _context.LogInfo($"The following update descriptor was invalid: {JsonConvert.SerializeObject(descriptor.ToUpdateDescriptor())}");
                    return _context.ErrorSubsystem.MakeInvalidUpdateDescriptorError();
                }

            }
            return null;
        }
    }
}
