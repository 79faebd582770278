using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using NationalInstruments.Skyline.Repository.Model;
using NationalInstruments.Skyline.Repository.Tuples;

namespace NationalInstruments.Skyline.Repository.Commands.HelperCommands
{
    /// <summary>
    /// Imports one remote package into the package pool: downloads it, reads its metadata and creates or reuses its
    /// package record; what it created can be undone.
    /// </summary>
    public class ImportPackageCommand
    {
        private readonly RepositoryContext _context;
        private readonly string _packageUri;
        private readonly bool _shouldOverwrite;
        private readonly FeedModel _feed;
        private PackageModel _createdPackage;

        /// <summary>
        /// Initializes an instance of the <see cref="ImportPackageCommand"/> class.
        /// </summary>
        /// <param name="context"><see cref="RepositoryContext"/> this command will use.</param>
        /// <param name="packageUri">URI of the package to import.</param>
        /// <param name="shouldOverwrite">True to overwrite a pooled package file of the same name with other content.</param>
        /// <param name="feed">The feed the package is imported for; its platform must take it.</param>
        internal ImportPackageCommand(RepositoryContext context, string packageUri, bool shouldOverwrite, FeedModel feed)
        {
            _context = context;
            _packageUri = packageUri;
            _shouldOverwrite = shouldOverwrite;
            _feed = feed;
        }

        /// <summary>
        /// Imports the package.
        /// </summary>
        /// <returns>Task that provides the package and this command, or the error, when complete.</returns>
        internal async Task<CreatePackageResult> ExecuteAsync()
        {
            var fileName = Path.GetFileName(_packageUri ?? string.Empty);
            if (!_context.FeedSubsystem.IsCompatiblePackage(_feed.Platform, Path.GetExtension(fileName)))
            {
                return new CreatePackageResult(_context.ErrorSubsystem.MakeRemoteIncompatiblePackageError(_packageUri, _feed));
            }

            var downloadPath = _context.FileSubsystem.GetPackagePath($".{Guid.NewGuid():N}.download");
            var downloadResult = await _context.FileSubsystem.DownloadFileAsync(_packageUri, downloadPath);
            if (downloadResult.HasError)
            {
                return new CreatePackageResult(downloadResult.ErrorMessage);
            }

            try
            {
                return await PoolPackage(downloadPath, fileName);
            }
            finally
            {
                File.Delete(downloadPath);
            }
        }

        /// <summary>
        /// Deletes the package record and pooled file that <see cref="ExecuteAsync"/> created.
        /// </summary>
        internal async Task UnexecuteAsync()
        {
            if (_createdPackage != null)
            {
                await _context.DatabaseSubsystem.DeletePackageAsync(_createdPackage.Id);
                File.Delete(_context.FileSubsystem.GetPackagePath(_createdPackage.Metadata.FileName));
                _createdPackage = null;
            }
        }

        private async Task<CreatePackageResult> PoolPackage(string downloadPath, string fileName)
        {
            var metadataResult = await _context.PackageSubsystem.GetPackageMetadataAsync(downloadPath, _packageUri);
            if (metadataResult.HasError)
            {
                return new CreatePackageResult(metadataResult.ErrorMessage);
            }

            var packagePath = _context.FileSubsystem.GetPackagePath(fileName);
            var packageUri = _context.FileSubsystem.GetPackageUri(fileName);
            var existingResult = await _context.DatabaseSubsystem.GetPackageByUriAsync(packageUri);
            if (existingResult.HasError)
            {
                return new CreatePackageResult(existingResult.ErrorMessage);
            }

            var existing = existingResult.Package;
            if (existing != null && File.Exists(packagePath))
            {
                if (PackageSubsystem.GetChecksum(existing.Metadata) == PackageSubsystem.GetChecksum(metadataResult.Metadata))
                {
                    return new CreatePackageResult(existing, this);
                }

                if (!_shouldOverwrite)
                {
                    return new CreatePackageResult(_context.ErrorSubsystem.MakePackagePoolFileConflictError(existing));
                }
            }

            try
            {
                File.Move(downloadPath, packagePath, true);
            }
            catch (IOException e)
            {
                return new CreatePackageResult(_context.ErrorSubsystem.MakeIOExceptionError(packagePath, e));
            }

            var package = new PackageModel
            {
                Id = existing?.Id ?? _context.DatabaseSubsystem.GetId(),
                Uri = packageUri,
                FeedReferences = existing?.FeedReferences ?? new List<string>(),
                Metadata = metadataResult.Metadata
            };
            var saveResult = await _context.DatabaseSubsystem.SavePackageAsync(package);
            if (saveResult.HasError)
            {
                return new CreatePackageResult(saveResult.ErrorMessage);
            }

            _createdPackage = existing == null ? package : null;
            return new CreatePackageResult(package, this);
        }
    }
}
