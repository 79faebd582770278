/*
 * Computes which packages in a feed's sources are newer than, or absent from, the feed and stores
 * the result as a new update descriptor list. ExecuteAsync locks the feed, clears its ready flag,
 * narrows the request's package sources to those configured on the feed, and restores the flag and
 * lock in finally blocks. CheckForUpdates reduces the feed and each source to their most recent
 * versions and drops the feed's RemovedPackages from the source side. GenerateUpdateDescriptors
 * then turns each remaining package into an Add or Upgrade descriptor. Upgrade descriptors carry
 * the PackageToReplace that ApplyUpdatesRequestCommand later removes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NationalInstruments.Skyline.Repository.Model;
using NationalInstruments.Skyline.Repository.RepositoryMessages;
using NationalInstruments.Skyline.Repository.Tuples;

namespace NationalInstruments.Skyline.Repository.Commands.RequestCommands
{
    internal class CheckForUpdatesRequestCommand : IRequestCommand
    {
        private readonly RepositoryContext _context;
        private readonly RepositoryCheckForUpdatesRequest _request;
        private readonly string _jobId;

        internal CheckForUpdatesRequestCommand(RepositoryContext context,
            RepositoryCheckForUpdatesRequest request, string jobId)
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

                var feedResult = await _context.DatabaseSubsystem.GetFeedByIdAsync(_request.FeedId);
                // Lookup errors and a missing feed return before the ready flag is cleared, so the
                // finally never sees a null feed.
                if (feedResult.HasError)
                    return new UpdateDescriptorJobResult(_jobId, feedResult.ErrorMessage);


                if (feedResult.Feed == null)
                    return new UpdateDescriptorJobResult(_jobId, _context.ErrorSubsystem.MakeFeedWithIdNotFoundError(_request.FeedId));

                try
                {
                    await _context.DatabaseSubsystem.SetFeedReadyAsync(feedResult.Feed.Id, false);
                    // A caller can only narrow the feed's configured sources: requested [A, X]
                    // against feed [A, B] leaves [A], and an empty intersection checks no sources.
                    // A null or empty request uses all the feed's sources. The request object is
                    // overwritten with the chosen list.
                    if (_request.PackageSources != null && _request.PackageSources.Any())
                    {
                        _request.PackageSources = _request.PackageSources.Intersect(feedResult.Feed.PackageSources).ToList();
                    }
                    else
                    {
                        _request.PackageSources = feedResult.Feed.PackageSources;
                    }

                    return new UpdateDescriptorJobResult(_jobId, await CheckForUpdates(feedResult.Feed, _request.PackageSources));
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
        /// The stored list gets a fresh database id and a UTC creation time, and it is saved even
        /// when it holds no descriptors.
        /// </summary>
        private async Task<UpdateDescriptorListModel> CheckForUpdates(FeedModel destination, IEnumerable<string> packageSources)
        {
            var mostRecentPackagesInDestination = (await _context.FeedSubsystem.GetPackageVersionMetadata(destination)).PackagesGroupedByVersion.GetMostRecentVersions();

            var sourcePackageData = await GetLatestPackageData(packageSources);

            // Packages listed in the feed's RemovedPackages are taken out of the source data, so
            // no descriptor proposes them again.
            sourcePackageData.Remove(destination.RemovedPackages);
            var updateDescriptors = GenerateUpdateDescriptors(destination, mostRecentPackagesInDestination, sourcePackageData);
            UpdateDescriptorListModel updateDescriptorList = new UpdateDescriptorListModel()
            {
                Created = System.DateTime.UtcNow,
                UpdateDescriptors = updateDescriptors,
                Id = _context.DatabaseSubsystem.GetId()
            };
            await _context.DatabaseSubsystem.InsertUpdateDescriptorList(updateDescriptorList);
            return updateDescriptorList;
        }

        private List<UpdateDescriptorModel> GenerateUpdateDescriptors(FeedModel destinationFeed, PackageVersionGrouper packagesInDestination, PackageVersionGrouper packagesInSources)
        {
            var updateDescriptors = new List<UpdateDescriptorModel>();
            var comparer = new PackageVersionMetadataComparer();
            // Each key is one package grouping; the last entry of its list is the source version
            // compared against the feed.
            foreach (var package in packagesInSources.PackagesGroupedByVersion)
            {
                var sourcePackageToCompare = package.Value.LastOrDefault();
                // Only packages whose file extension is compatible with the feed's platform
                // produce descriptors.
                if (_context.FeedSubsystem.IsCompatiblePackage(destinationFeed.Platform, Path.GetExtension(sourcePackageToCompare.FileName)))
                {
                    // A source package with a PackageId is already in the repository, so the
                    // descriptor is marked local and applying it uses that id instead of importing
                    // the URI.
                    bool isLocal = !string.IsNullOrEmpty(sourcePackageToCompare.PackageId);
                    // A key absent from the feed becomes an Add with no FromVersion or
                    // PackageToReplace.
                    if (!packagesInDestination.PackagesGroupedByVersion.TryGetValue(package.Key, out var destinationPackageToCompare))
                    {
                        updateDescriptors.Add(new UpdateDescriptorModel()
                        {
                            ToVersion = sourcePackageToCompare.Version,
                            Operation = PackageUpdateType.Add,
                            PackageUri = sourcePackageToCompare.PackageUri,
                            PackageName = sourcePackageToCompare.PackageName,
                            IsLocal = isLocal,
                            PackageId = sourcePackageToCompare.PackageId,
                            DestinationFeedId = destinationFeed.Id
                        });

                    }
                    else
                    {
                        var lastPackageInDestination = destinationPackageToCompare.Last();
                        // An Upgrade is made only when the source entry sorts strictly after the
                        // feed's last entry for the key; equal or older versions produce nothing.
                        // The Upgrade replaces that feed entry's PackageId and keeps its
                        // PackageName.
                        if (comparer.Compare(sourcePackageToCompare, lastPackageInDestination) > 0)
                        {
                            updateDescriptors.Add(new UpdateDescriptorModel()
                            {
                                FromVersion = lastPackageInDestination.Version,
                                Operation = PackageUpdateType.Upgrade,
                                PackageUri = sourcePackageToCompare.PackageUri,
                                PackageName = lastPackageInDestination.PackageName,
                                ToVersion = sourcePackageToCompare.Version,
                                PackageToReplace = lastPackageInDestination.PackageId,
                                IsLocal = isLocal,
                                PackageId = sourcePackageToCompare.PackageId,
                                DestinationFeedId = destinationFeed.Id
                            });
                        }
                    }
                }
            }
            return updateDescriptors;
        }

        /// <summary>
        /// Sources that are database ids are read as other feeds, and anything else as a remote
        /// feed through the file subsystem. A missing or unavailable source is logged and skipped
        /// rather than failing the check. Each source is reduced to its most recent versions, and
        /// the union is reduced again so the newest version across all sources wins.
        /// </summary>
        private async Task<PackageVersionGrouper> GetLatestPackageData(IEnumerable<string> packageSources)
        {
            PackageVersionGrouper latestPackages = new PackageVersionGrouper();

            foreach (var packageSource in packageSources)
            {
                if (_context.DatabaseSubsystem.IsDatabaseId(packageSource))
                {
                    var feedResult = await _context.DatabaseSubsystem.GetFeedByIdAsync(packageSource);
                    if (feedResult.HasError || feedResult.Feed == null)
                    {
                        _context.LogInfo($"Package source {packageSource} not found.");
                        continue;
                    }

                    latestPackages.UnionWith((await _context.FeedSubsystem.GetPackageVersionMetadata(feedResult.Feed)).PackagesGroupedByVersion.GetMostRecentVersions());
                }
                else
                {
                    var getVersionsResult = await _context.FileSubsystem.GetRemoteFeedVersionInfo(packageSource);
                    if (getVersionsResult.HasError)
                    {
                        _context.LogInfo($"Package source {packageSource} unavailable: {getVersionsResult.ErrorMessage.MessageBusError} ");
                        continue;
                    }
                    latestPackages.UnionWith(getVersionsResult.PackagesGroupedByVersion.GetMostRecentVersions());
                }
            }

            return latestPackages.GetMostRecentVersions();
        }
    }
}
