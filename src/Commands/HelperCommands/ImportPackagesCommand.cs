using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NationalInstruments.Skyline.Repository.Model;
using NationalInstruments.Skyline.Repository.Tuples;

namespace NationalInstruments.Skyline.Repository.Commands.HelperCommands
{
    /// <summary>
    /// Imports remote packages into the package pool, for a feed; what it created can be undone.
    /// </summary>
    internal class ImportPackagesCommand
    {
        private readonly RepositoryContext _context;
        private readonly List<string> _packageUris;
        private readonly bool _shouldOverwrite;
        private readonly FeedModel _feed;
        private readonly List<ImportPackageCommand> _executedCommands = new List<ImportPackageCommand>();

        /// <summary>
        /// Initializes an instance of the <see cref="ImportPackagesCommand"/> class.
        /// </summary>
        /// <param name="context"><see cref="RepositoryContext"/> this command will use.</param>
        /// <param name="packageLocks">Locks of the packages that the caller holds; the callers lock the packages themselves.</param>
        /// <param name="packageUris">URIs of the packages to import.</param>
        /// <param name="shouldOverwrite">True to overwrite a pooled package file of the same name with other content.</param>
        /// <param name="feed">The feed the packages are imported for; its platform must take them.</param>
        internal ImportPackagesCommand(RepositoryContext context, List<RepositoryLock> packageLocks, List<string> packageUris, bool shouldOverwrite, FeedModel feed)
        {
            _context = context;
            _packageUris = packageUris;
            _shouldOverwrite = shouldOverwrite;
            _feed = feed;
        }

        /// <summary>
        /// Imports each package; the result completed partially when some of them failed.
        /// </summary>
        /// <returns>Task that provides an instance of <see cref="ImportPackagesResult"/> when complete.</returns>
        internal async Task<ImportPackagesResult> ExecuteAsync()
        {
            var packageData = new PackageAdditionMetadata();
            var importedPackageUris = new HashSet<string>();
            var errors = new List<ErrorModel>();
            foreach (var packageUri in _packageUris)
            {
                var result = await new ImportPackageCommand(_context, packageUri, _shouldOverwrite, _feed).ExecuteAsync();
                if (result.HasError)
                {
                    errors.Add(result.ErrorMessage);
                    continue;
                }

                _executedCommands.Add(result.Command);
                packageData.AddCompatiblePackageMetadata(result.Package, _context.FileSubsystem.GetPackagePath(result.Package.Metadata.FileName));
                importedPackageUris.Add(result.Package.Uri);
            }

            return errors.Any()
                ? new ImportPackagesResult(errors, packageData, importedPackageUris, importedPackageUris.Any())
                : new ImportPackagesResult(packageData, importedPackageUris);
        }

        /// <summary>
        /// Undoes what <see cref="ExecuteAsync"/> created.
        /// </summary>
        internal async Task UnexecuteAsync()
        {
            for (var i = _executedCommands.Count - 1; i >= 0; i--)
            {
                await _executedCommands[i].UnexecuteAsync();
            }
            _executedCommands.Clear();
        }
    }
}
