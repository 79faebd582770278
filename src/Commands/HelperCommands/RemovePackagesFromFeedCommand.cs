using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NationalInstruments.Skyline.Repository.Tuples;

namespace NationalInstruments.Skyline.Repository.Commands.HelperCommands
{
    /// <summary>
    /// Removes packages from a feed: the feed's package references, each package's feed references and, when asked,
    /// the feed index, which is rebuilt from the packages that stay.
    /// </summary>
    internal class RemovePackagesFromFeedCommand
    {
        private readonly RepositoryContext _context;
        private readonly string _feedId;
        private readonly List<string> _packageIds;
        private readonly bool _updateFeedIndex;

        /// <summary>
        /// Initializes an instance of the <see cref="RemovePackagesFromFeedCommand"/> class.
        /// </summary>
        /// <param name="context"><see cref="RepositoryContext"/> this command will use.</param>
        /// <param name="feedId">Id of the feed.</param>
        /// <param name="packageIds">Ids of the packages to remove.</param>
        /// <param name="updateFeedIndex">True to rebuild the feed index too, not only the database.</param>
        internal RemovePackagesFromFeedCommand(RepositoryContext context, string feedId, List<string> packageIds, bool updateFeedIndex)
        {
            _context = context;
            _feedId = feedId;
            _packageIds = packageIds;
            _updateFeedIndex = updateFeedIndex;
        }

        /// <summary>
        /// Removes the packages.
        /// </summary>
        /// <returns>Task that provides the updated feed when complete.</returns>
        internal async Task<FeedResult> ExecuteAsync()
        {
            var feedResult = await _context.DatabaseSubsystem.GetFeedByIdAsync(_feedId);
            if (feedResult.HasError || feedResult.Feed == null)
            {
                return feedResult.HasError ? feedResult : new FeedResult(_context.ErrorSubsystem.MakeFeedWithIdNotFoundError(_feedId));
            }

            feedResult = await _context.DatabaseSubsystem.RemovePackageReferencesAsync(_feedId, _packageIds);
            if (feedResult.HasError || !_updateFeedIndex)
            {
                return feedResult;
            }

            var packagesResult = await _context.DatabaseSubsystem.GetPackagesByIdAsync(feedResult.Feed.PackageReferences);
            if (packagesResult.HasError)
            {
                return new FeedResult(packagesResult.ErrorMessage);
            }

            var feedPath = _context.FileSubsystem.GetFeedDirectoryPathFromName(feedResult.Feed.DirectoryName);
            var packagePaths = packagesResult.Packages.Select(t => _context.FileSubsystem.GetPackagePath(t.Metadata.FileName)).ToArray();
            var error = await _context.NiPkgSubsystem.CreateFeedIndexAsync(feedPath);
            if (error == null && packagePaths.Any())
            {
                error = await _context.NiPkgSubsystem.AddPackagesToFeedIndexAsync(feedPath, packagePaths);
            }
            return error == null ? feedResult : new FeedResult(error);
        }
    }
}
