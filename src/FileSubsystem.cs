using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using NationalInstruments.Skyline.Repository.Model;
using NationalInstruments.Skyline.Repository.Tuples;

namespace NationalInstruments.Skyline.Repository
{
    /// <summary>
    /// This subsystem provides functions to interact with the repository's files and with remote feeds.
    /// </summary>
    internal class FileSubsystem
    {
        private const string PackagePoolDirectoryName = "pool";
        private const string FeedIndexFileName = "Packages";

        private readonly RepositoryContext _context;

        /// <summary>
        /// The directory holding the feed directories and the package pool, ending with a directory separator.
        /// </summary>
        internal static string RepositoryBasePath { get; private set; }

        /// <summary>
        /// Initializes an instance of the <see cref="FileSubsystem"/> class.
        /// </summary>
        /// <param name="context"><see cref="RepositoryContext"/> this subsystem will use.</param>
        /// <param name="repositoryBasePath">Directory holding the feed directories and the package pool.</param>
        internal FileSubsystem(RepositoryContext context, string repositoryBasePath)
        {
            _context = context;
            RepositoryBasePath = Path.TrimEndingDirectorySeparator(Path.GetFullPath(repositoryBasePath)) + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// The directory that holds every package file of the repository.
        /// </summary>
        internal string PackagePoolPath => Path.Combine(RepositoryBasePath, PackagePoolDirectoryName);

        /// <summary>
        /// Gets the path of a package file in the package pool.
        /// </summary>
        internal string GetPackagePath(string fileName)
        {
            return Path.Combine(PackagePoolPath, fileName);
        }

        /// <summary>
        /// Gets the URI of a package file in the package pool.
        /// </summary>
        internal string GetPackageUri(string fileName)
        {
            return new Uri(GetPackagePath(fileName)).AbsoluteUri;
        }

        /// <summary>
        /// Gets the path of a feed's directory from the feed's directory name.
        /// </summary>
        internal string GetFeedDirectoryPathFromName(string name)
        {
            return Path.Combine(RepositoryBasePath, name);
        }

        /// <summary>
        /// Reads the feed index of a remote feed and groups its packages by version.
        /// </summary>
        /// <param name="feedUri">URI of the feed.</param>
        /// <returns>Task that provides an instance of <see cref="ParseVersionInfoResult"/> when complete.</returns>
        internal async Task<ParseVersionInfoResult> GetRemoteFeedVersionInfo(string feedUri)
        {
            var packages = new List<PackageVersionMetadata>();
            var error = await ReadRemoteFeedIndex(feedUri, packages);
            if (error != null)
            {
                return new ParseVersionInfoResult(error);
            }

            var grouper = new PackageVersionGrouper();
            packages.ForEach(grouper.AddPackage);
            return new ParseVersionInfoResult(grouper);
        }

        /// <summary>
        /// Reads the feed index of a remote feed for the URIs of its packages.
        /// </summary>
        /// <param name="feedUri">URI of the feed.</param>
        /// <returns>Task that provides an instance of <see cref="ParseFeedIndexFileForPathsResult"/> when complete.</returns>
        internal async Task<ParseFeedIndexFileForPathsResult> GetRemoteFeedPackagePaths(string feedUri)
        {
            var packages = new List<PackageVersionMetadata>();
            var error = await ReadRemoteFeedIndex(feedUri, packages);
            return error != null
                ? new ParseFeedIndexFileForPathsResult(error)
                : new ParseFeedIndexFileForPathsResult(packages.Select(t => t.PackageUri).ToList());
        }

        /// <summary>
        /// Downloads a file.
        /// </summary>
        /// <param name="uri">URI of the file.</param>
        /// <param name="path">Where the file is written.</param>
        /// <returns>Task that provides the path of the file, or the error, when complete.</returns>
        internal async Task<StringResult> DownloadFileAsync(string uri, string path)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (var client = new WebClient())
                {
                    await client.DownloadFileTaskAsync(new Uri(uri), path);
                }
                return new StringResult(path);
            }
            catch (WebException e)
            {
                File.Delete(path);
                return new StringResult(_context.ErrorSubsystem.MakeWebExceptionError(uri, e));
            }
            catch (UriFormatException e)
            {
                return new StringResult(_context.ErrorSubsystem.MakeInvalidFilenameError(uri, e));
            }
            catch (IOException e)
            {
                return new StringResult(_context.ErrorSubsystem.MakeIOExceptionError(path, e));
            }
        }

        /// <summary>
        /// Reads the stanzas of a remote feed's index into package descriptions.
        /// </summary>
        /// <returns>Task that provides the error, or null, when complete.</returns>
        private async Task<ErrorModel> ReadRemoteFeedIndex(string feedUri, List<PackageVersionMetadata> packages)
        {
            Uri feedDirectoryUri;
            string indexUri = null;
            string index;
            try
            {
                feedDirectoryUri = new Uri(feedUri.TrimEnd('/') + "/");
                indexUri = new Uri(feedDirectoryUri, FeedIndexFileName).AbsoluteUri;
                using (var client = new WebClient())
                {
                    index = await client.DownloadStringTaskAsync(indexUri);
                }
            }
            catch (UriFormatException e)
            {
                return _context.ErrorSubsystem.MakeInvalidFeedUriError(feedUri, e);
            }
            catch (WebException e)
            {
                return _context.ErrorSubsystem.MakeCouldNotDownloadFeedIndexFileError(indexUri, e);
            }

            var stanzas = index.Replace("\r", string.Empty).Split("\n\n", StringSplitOptions.RemoveEmptyEntries);
            foreach (var lines in stanzas.Select(t => t.Split('\n')).Where(t => t.Any(line => line.Trim().Length > 0)))
            {
                var architecture = RegexHelpers.ParseArchitectureLine(lines);
                var package = RegexHelpers.ParsePackageLine(lines);
                var version = RegexHelpers.ParseVersionLine(lines);
                var fileName = RegexHelpers.ParseFilenameLine(lines);
                var checksum = RegexHelpers.ParseChecksumLine(lines);
                if (architecture == null || package == null || version == null || fileName == null)
                {
                    return _context.ErrorSubsystem.MakeInvalidFeedIndexFileError(indexUri);
                }

                var filePath = fileName[2].Value.Trim();
                packages.Add(new PackageVersionMetadata(architecture[2].Value.Trim(), package[2].Value.Trim(),
                    Path.GetFileName(filePath), version[2].Value.Trim(), new Uri(feedDirectoryUri, filePath).AbsoluteUri,
                    checksum?[2].Value.Trim() ?? string.Empty));
            }
            return null;
        }
    }
}
