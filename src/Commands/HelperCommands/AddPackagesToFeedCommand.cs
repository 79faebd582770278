using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NationalInstruments.Skyline.Repository.Tuples;

namespace NationalInstruments.Skyline.Repository.Commands.HelperCommands
{
    /// <summary>
    /// Adds pooled packages to a feed: the feed's package references, each package's feed references, the feed's
    /// package sources and, when asked, the feed index.
    /// </summary>
    internal class AddPackagesToFeedCommand
    {
        private readonly RepositoryContext _context;
        private readonly string _feedId;
        private readonly IEnumerable<string> _packageIds;
        private readonly bool _updateFeedIndex;
        private readonly string[] _feedUris;

        /// <summary>
        /// Initializes an instance of the <see cref="AddPackagesToFeedCommand"/> class.
        /// </summary>
        /// <param name="context"><see cref="RepositoryContext"/> this command will use.</param>
        /// <param name="feedId">Id of the feed.</param>
        /// <param name="packageIds">Ids of the packages to add.</param>
        /// <param name="updateFeedIndex">True to add the packages to the feed index too, not only to the database.</param>
        /// <param name="feedUris">URIs of the feeds the packages came from, recorded as the feed's package sources.</param>
        internal AddPackagesToFeedCommand(RepositoryContext context, string feedId, IEnumerable<string> packageIds, bool updateFeedIndex, params string[] feedUris)
        {
            _context = context;
            _feedId = feedId;
            _packageIds = packageIds;
            _updateFeedIndex = updateFeedIndex;
            _feedUris = feedUris;
        }

        /// <summary>
        /// Adds the packages that the feed's platform takes; the others are named in the result's metadata.
        /// </summary>
        /// <returns>Task that provides an instance of <see cref="AddPackagesToFeedResult"/> when complete.</returns>
        internal async Task<AddPackagesToFeedResult> ExecuteAsync()
        {
            var feedResult = await _context.DatabaseSubsystem.GetFeedByIdAsync(_feedId);
            if (feedResult.HasError)
            {
                return new AddPackagesToFeedResult(feedResult.ErrorMessage);
            }

            if (feedResult.Feed == null)
            {
                return new AddPackagesToFeedResult(_context.ErrorSubsystem.MakeFeedWithIdNotFoundError(_feedId));
            }

            var packageDataResult = await _context.FeedSubsystem.GetCompatiblePackageData(feedResult.Feed, _packageIds);
            if (packageDataResult.HasError)
            {
                return new AddPackagesToFeedResult(packageDataResult.ErrorMessage);
            }

            var metadata = packageDataResult.PackageAdditionMetadata;
            var feedUris = _feedUris.Where(t => !string.IsNullOrEmpty(t));
            feedResult = await _context.DatabaseSubsystem.AddPackageReferencesAsync(_feedId, metadata.PackageIds, feedUris);
            if (feedResult.HasError)
            {
                return new AddPackagesToFeedResult(feedResult.ErrorMessage);
            }

            if (_updateFeedIndex && metadata.FilePaths.Any())
            {
                var error = await _context.NiPkgSubsystem.AddPackagesToFeedIndexAsync(
                    _context.FileSubsystem.GetFeedDirectoryPathFromName(feedResult.Feed.DirectoryName), metadata.FilePaths.ToArray());
                if (error != null)
                {
                    return new AddPackagesToFeedResult(error);
                }
            }

            return new AddPackagesToFeedResult(feedResult.Feed, metadata);
        }
    }
}
