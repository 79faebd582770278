using NationalInstruments.PackageManagement.Api;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.Repository.Model;
using NationalInstruments.Skyline.Repository.Tuples;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace NationalInstruments.Skyline.Repository
{
    /// <summary>
    /// This subsystem provides functions to interact with the Repository Feeds.
    /// </summary>
    internal class FeedSubsystem
    {
        private readonly RepositoryContext _context;

        private const int FeedNameMaxLength = 240;

        internal const string LinuxPlatform = "ni-linux-rt";
        internal const string WindowsPlatform = "windows";

        internal IReadOnlyCollection<string> ValidPlatforms { get; }

        /// <summary>
        /// Initializes an instance of the <see cref="FeedSubsystem"/> class.
        /// </summary>
        /// <param name="context"><see cref="RepositoryContext"/> this subsystem will use.</param>
        internal FeedSubsystem(RepositoryContext context)
        {
            _context = context;
            // These canonical lower-case values are the only platforms that ValidatePlatform
            // accepts.
            ValidPlatforms = new[] { LinuxPlatform, WindowsPlatform };
        }

        /// <summary>
        /// Get the packages contained in the specified feed, grouped by version.
        /// </summary>
        /// <param name="feed"><see cref="FeedModel"/> containing the package references to process.</param>
        /// <returns>Task that provides an instance of <see cref="ParseVersionInfoResult"/> when complete.</returns>
        internal async Task<ParseVersionInfoResult> GetPackageVersionMetadata(FeedModel feed)
        {
            PackagesResult packagesResult = await _context.DatabaseSubsystem.GetPackagesByIdAsync(feed.PackageReferences);
            // A database error is returned as the result, and no partial grouping is produced.
            if (packagesResult.HasError)
            {
                return new ParseVersionInfoResult(packagesResult.ErrorMessage);
            }

            var grouper = new PackageVersionGrouper();
            foreach (var package in packagesResult.Packages)
            {
                grouper.AddPackage(package);
            }

            return new ParseVersionInfoResult(grouper);
        }

        /// <summary>
        /// Given a collection of packages, explain the result of what would happen if the packages were added to the feed.
        /// This includes packages that were already in the feed and packages that are not compatible with the feed platform.
        /// </summary>
        /// <param name="feed"><see cref="FeedModel"/> containing the package references to process.</param>
        /// <param name="packageIds">Collection of package IDs to process.</param>
        /// <returns>Task that provides an instance of <see cref="PackageAdditionMetadataResult"/> when complete.</returns>
        internal async Task<PackageAdditionMetadataResult> GetCompatiblePackageData(FeedModel feed, IEnumerable<string> packageIds)
        {
            PackagesResult packagesResult = await _context.DatabaseSubsystem.GetPackagesByIdAsync(packageIds);
            // A lookup error stops all classification, so no package is reported as either
            // compatible or incompatible.
            if (packagesResult.HasError)
            {
                return new PackageAdditionMetadataResult(packagesResult.ErrorMessage);
            }

            var metadata = new PackageAdditionMetadata();
            foreach (var package in packagesResult.Packages)
            {
                // Path.GetExtension keeps the leading dot (for example, "a.nipkg" gives ".nipkg").
                // It returns an empty string when the file name has no extension, and such a
                // package is treated as incompatible.
                if (IsCompatiblePackage(feed.Platform, Path.GetExtension(package.Metadata.FileName)))
                {
                    metadata.AddCompatiblePackageMetadata(
                        package,
                        _context.FileSubsystem.GetPackagePath(package.Metadata.FileName));
                }
                else
                {
                    metadata.AddIncompatiblePackageMetadata(package);
                }
            }

            return new PackageAdditionMetadataResult(metadata);
        }

        /// <summary>
        /// Determines if a package is compatible with a specified feed.
        /// </summary>
        /// <param name="feedPlatform">Feed platform.</param>
        /// <param name="packageExtension">Package extension.</param>
        /// <returns>True if the package is compatible with the feed, otherwise false.</returns>
        internal bool IsCompatiblePackage(string feedPlatform, string packageExtension)
        {
            // Both the platform and the extension are compared case-insensitively. A feed whose
            // platform is neither constant falls through to false, so every package is reported as
            // incompatible for it.
            if (WindowsPlatform.EqualsIgnoringCase(feedPlatform) &&
                _context.PackageSubsystem.WindowsPlatformExtensions.Contains(
                    packageExtension, System.StringComparer.OrdinalIgnoreCase))
            {
                return true;
            }

            if (LinuxPlatform.EqualsIgnoringCase(feedPlatform) &&
                _context.PackageSubsystem.LinuxPlatformExtensions.Contains(
                    packageExtension, System.StringComparer.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Local wrapper for <see cref="PackageManager.AddPackagesToFeed(string, string[])"/>.
        /// </summary>
        /// <param name="packageManager">Instance of <see cref="PackageManager"/> to use to add packages to a feed.</param>
        /// <param name="feedPath">Path to the feed to add packages to.</param>
        /// <param name="packagePathsList">List of paths to packages that are being added to the feed.</param>
        /// <returns>Task that returns an instance of <see cref="NIPkgResult"/> when complete.</returns>
        internal async Task<NIPkgResult> NiPkgAddPackagesToFeed(PackageManager packageManager, string feedPath,
            string[] packagePathsList)
        {
            try
            {
                // Entering the lock inside the try makes the finally release it even when the
                // package manager call throws. This serializes all package manager calls that go
                // through this lock.
                await _context.SynchronizationSubsystem.EnterNiPkgLock();
                return await _context.NiPkgSubsystem.NiPkgAddPackagesToFeed(packageManager, feedPath, packagePathsList);
            }
            finally
            {
                _context.SynchronizationSubsystem.ExitNiPkgLock();
            }
        }

        /// <summary>
        /// Local wrapper for <see cref="PackageManager.CreateFeed(string, string)"/>.
        /// </summary>
        /// <param name="packageManager">Instance of <see cref="PackageManager"/> to use to create a feed.</param>
        /// <param name="feedPath">Location of the new feed.</param>
        /// <param name="packagesPath">Directory the packages belonging to the feed are stored in.</param>
        /// <returns>Task that returns an instance of <see cref="NIPkgResult"/> when complete.</returns>
        internal async Task<NIPkgResult> NiPkgCreateFeed(PackageManager packageManager, string feedPath,
            string packagesPath)
        {
            try
            {
                // As in NiPkgAddPackagesToFeed, the finally releases the lock on both success and
                // failure.
                await _context.SynchronizationSubsystem.EnterNiPkgLock();
                return await _context.NiPkgSubsystem.NiPkgCreateFeed(packageManager, feedPath, packagesPath);
            }
            finally
            {
                _context.SynchronizationSubsystem.ExitNiPkgLock();
            }
        }

        /// <summary>
        /// Retrieve a list of all of the package paths contained in the provided feeds.
        /// </summary>
        /// <param name="feedUris">Collection of feed URIs.</param>
        /// <returns>Task that returns an instance of <see cref="StringsResult"/> when complete.</returns>
        internal async Task<StringsResult> GetPackagePathsFromFeeds(IEnumerable<string> feedUris)
        {
            var packagePaths = new List<string>();
            foreach (var uri in feedUris)
            {
                // The first feed that fails aborts the whole call, and paths already gathered from
                // earlier feeds are discarded.
                var packageUrisResult = await _context.FileSubsystem.GetRemoteFeedPackagePaths(uri);
                if (packageUrisResult.HasError)
                {
                    return new StringsResult(packageUrisResult.ErrorMessage);
                }

                packagePaths.AddRange(packageUrisResult.PackageUris);
            }

            // The same package can appear in several feeds, so duplicate paths are removed before
            // returning.
            return new StringsResult(packagePaths.Distinct());
        }

        /// <summary>
        /// Validates name usage.
        /// </summary>
        /// <param name="str">String to validate.</param>
        /// <returns><see cref="ErrorModel"/> if invalid, otherwise null.</returns>
        internal ErrorModel ValidateName(string str)
        {
            // The limit applies to the full feed directory path derived from the name, not to the
            // name itself, and it is checked before the character rules. The error reports the
            // name budget left after the base path: with a 40-character base path, names may be up
            // to 200 characters.
            if (_context.FileSubsystem.GetFeedDirectoryPathFromName(str).Length > FeedNameMaxLength)
            {
                return _context.ErrorSubsystem.MakeFeedNameTooLongError(str,
                    FeedNameMaxLength - FileSubsystem.RepositoryBasePath.Length);
            }

            // Both the typographic and the straight apostrophe are rejected. IndexOfAny returns -1
            // only when none of these characters appear.
            string invalidChars = "?&^$#!()[],:;<>’'*";
            if (string.IsNullOrWhiteSpace(str) || str.IndexOfAny(invalidChars.ToCharArray()) != -1)
            {
                return _context.ErrorSubsystem.MakeInvalidFeedNameError(str);
            }
            return null;
        }

        /// <summary>
        /// Validates the provided platform.
        /// </summary>
        /// <param name="platform">Platform.</param>
        /// <returns>True if the provided platform is valid.</returns>
        internal bool ValidatePlatform(string platform)
        {
            // Platforms match case-insensitively, so "Windows" is valid. NormalizePlatform then
            // converts it to the lower-case constant.
            return platform != null && ValidPlatforms.Contains(platform, System.StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Normalizes platform descriptor.
        /// </summary>
        /// <param name="platform">Platform descriptor.</param>
        /// <returns>Normalized platform descriptor.</returns>
        internal string NormalizePlatform(string platform)
        {
            // Any value other than the Linux platform, in any casing, maps to the Windows
            // platform. Callers should run ValidatePlatform first so that an unknown platform is
            // not silently treated as Windows.
            return platform.EqualsIgnoringCase(LinuxPlatform) ? LinuxPlatform : WindowsPlatform;
        }

        /// <summary>
        /// Cuts the name to the same budget that ValidateName reports (FeedNameMaxLength minus the
        /// base path length). Names already within the budget are returned unchanged.
        /// </summary>
        internal string TruncateFeedName(string feedName)
        {
            return feedName.Substring(0, System.Math.Min(feedName.Length, FeedNameMaxLength - FileSubsystem.RepositoryBasePath.Length));
        }
    }
}
