using System.IO;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Api;
using NationalInstruments.Skyline.Repository.Model;
using NationalInstruments.Skyline.Repository.Tuples;

namespace NationalInstruments.Skyline.Repository
{
    /// <summary>
    /// This subsystem calls the NI Package Manager API, and turns its failures into errors.
    /// </summary>
    internal class NiPkgSubsystem
    {
        private const string FeedIndexFileName = "Packages";

        private readonly RepositoryContext _context;

        /// <summary>
        /// Initializes an instance of the <see cref="NiPkgSubsystem"/> class.
        /// </summary>
        /// <param name="context"><see cref="RepositoryContext"/> this subsystem will use.</param>
        internal NiPkgSubsystem(RepositoryContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Adds packages to the index of a feed.
        /// </summary>
        internal Task<NIPkgResult> NiPkgAddPackagesToFeed(PackageManager packageManager, string feedPath, string[] packagePaths)
        {
            return Task.Run(() => packageManager.AddPackagesToFeed(feedPath, packagePaths));
        }

        /// <summary>
        /// Creates the index of a feed from the package files in a directory.
        /// </summary>
        internal Task<NIPkgResult> NiPkgCreateFeed(PackageManager packageManager, string feedPath, string packagesPath)
        {
            return Task.Run(() => packageManager.CreateFeed(feedPath, packagesPath));
        }

        /// <summary>
        /// Reads the control fields of a package file.
        /// </summary>
        /// <returns>Task that provides an instance of <see cref="ListPackageFieldsResult"/> when complete.</returns>
        internal async Task<ListPackageFieldsResult> NiPkgListPackageFields(string packagePath)
        {
            try
            {
                return new ListPackageFieldsResult(await Task.Run(() => PackageManager.Instance.ListPackageFields(packagePath)));
            }
            catch (NIPkgException e)
            {
                return new ListPackageFieldsResult(_context.ErrorSubsystem.MakeGenericNiPackageManagerError(e));
            }
        }

        /// <summary>
        /// Adds package files to a feed's index, creating the index when the feed has none.
        /// </summary>
        /// <returns>Task that provides the error, or null, when complete.</returns>
        internal async Task<ErrorModel> AddPackagesToFeedIndexAsync(string feedPath, string[] packagePaths)
        {
            if (!File.Exists(Path.Combine(feedPath, FeedIndexFileName)))
            {
                var error = await CreateFeedIndexAsync(feedPath);
                if (error != null)
                {
                    return error;
                }
            }

            try
            {
                var result = await _context.FeedSubsystem.NiPkgAddPackagesToFeed(PackageManager.Instance, feedPath, packagePaths);
                return result == NIPkgResult.Success ? null : _context.ErrorSubsystem.MakeNiPackageManagerAddPackagesError(result, feedPath, packagePaths);
            }
            catch (NIPkgException e)
            {
                return _context.ErrorSubsystem.MakeGenericNiPackageManagerError(e);
            }
        }

        /// <summary>
        /// Writes an empty index for a feed, creating its directory.
        /// </summary>
        /// <returns>Task that provides the error, or null, when complete.</returns>
        internal async Task<ErrorModel> CreateFeedIndexAsync(string feedPath)
        {
            try
            {
                var result = await _context.FeedSubsystem.NiPkgCreateFeed(PackageManager.Instance, feedPath, feedPath);
                return result == NIPkgResult.Success ? null : _context.ErrorSubsystem.MakeNiPackageManagerCreateFeedError(result, feedPath);
            }
            catch (NIPkgException e)
            {
                return _context.ErrorSubsystem.MakeGenericNiPackageManagerError(e);
            }
        }
    }
}
