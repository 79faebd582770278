/*
 * Builds the ErrorModel values that the repository service returns when something fails. Each
 * wraps an Error with a code from ErrorCodes and, for most, positional string arguments taken from
 * the failing input. Most factory methods pass the new model through a private LogError or
 * LogCriticalError helper, which writes a message through the shared RepositoryContext and hands
 * back the same instance, so callers can log and return in one expression. LogError writes through
 * _context.LogInfo, while LogCriticalError writes through _context.Logger.Error and adds either
 * the exception or the current stack trace. A few methods log their own message directly, and two
 * return the model without logging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using NationalInstruments.PackageManagement.Api;
using NationalInstruments.Skyline.Repository.Model;
using NationalInstruments.Skyline.MessageBus;

namespace NationalInstruments.Skyline.Repository.Errors
{
    internal class ErrorSubsystem
    {
        /// <summary>
        /// Supplies both logging routes and, for the pool file conflict error, the
        /// DatabaseSubsystem used to look up feed names; it is set only in the constructor.
        /// </summary>
        private readonly RepositoryContext _context;

        internal ErrorSubsystem(RepositoryContext context)
        {
            _context = context;
        }

        internal ErrorModel ProcessDatabaseException(Exception databaseException)
        {
            // Database exceptions take the critical path, so they reach Logger.Error with the
            // exception text instead of the info-level log used by most other factories.
            return LogCriticalError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceMongoDbError)),
                databaseException);
        }

        internal ErrorModel MakeDatabaseDidNotRespondError()
        {
            // With no exception available, the critical overload records Environment.StackTrace so
            // the log shows where the missing response was detected.
            return LogCriticalError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceDatabaseDidNotRespond)));
        }

        internal ErrorModel MakeNoCompatiblePackagesError(FeedModel feed)
        {
            // Arguments are positional: feed name, then platform. A null feed throws
            // NullReferenceException before anything is logged.
            return LogError(
                new ErrorModel(new Error(ErrorCodes.RepositoryServiceNoCompatiblePackagesFromPool, new[] { feed.FeedName, feed.Platform })));
        }

        internal ErrorModel MakeNoCompatiblePackagesFromFeedError(string uri, FeedModel feed)
        {
            // Same data as the pool error, prefixed with the source uri, giving three arguments in
            // the order uri, feed name, platform.
            return LogError(
                new ErrorModel(
                    new Error(ErrorCodes.RepositoryServiceNoCompatiblePackagesFromFeed, new[] { uri, feed.FeedName, feed.Platform })));
        }

        internal ErrorModel MakeDuplicateFeedError(string feedName)
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceDuplicateFeedName, new[] { feedName })));
        }

        internal ErrorModel MakeGenericNiPackageManagerError(NIPkgException e)
        {
            // Logs the full exception at error level here rather than through a helper; the
            // returned error carries no arguments, so the exception details reach only the log,
            // not the caller.
            _context.Logger.Error(string.Format("An NIPKG exception occurred in the repository service. Exception: {0}", e));
            return new ErrorModel(new Error(ErrorCodes.RepositoryServiceGenericNiPackageManagerError));
        }

        internal ErrorModel MakeNiPackageManagerAddPackagesError(NIPkgResult result, string feedPath, IEnumerable<string> packagePaths)
        {
            // A result code carries no stack, so the current stack trace is logged alongside it.
            // Package paths are joined with ", ", for example "a.nipkg" and "b.nipkg" become
            // "a.nipkg, b.nipkg". Only feedPath is placed in the returned error.
            _context.Logger.Error(string.Format("Package manager API failed to add the packages at {0} to the feed at {1}, returning a result of {2}. Stack trace: {3}", string.Join(", ", packagePaths), feedPath, result, Environment.StackTrace));
            return new ErrorModel(new Error(ErrorCodes.RepositoryServiceNiPackageManagerAddPackagesError, new[] { feedPath }));
        }

        internal ErrorModel MakeNiPackageManagerCreateFeedError(NIPkgResult result, string feedPath)
        {
            // Follows the add-packages pattern: the result code and stack trace go only to the
            // log, and the feed path is the error's single argument.
            _context.Logger.Error(string.Format("Package manager API failed to create a feed at {0}, returning a result of {1}. Stack trace: {2}", feedPath, result, Environment.StackTrace));
            return new ErrorModel(new Error(ErrorCodes.RepositoryServiceNiPackageManagerCreateFeedError, new[] { feedPath }));
        }

        internal ErrorModel MakeFeedWithIdNotFoundError(string id)
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceFeedNotFound, new[] { id })));
        }

        internal ErrorModel MakePackageWithIdNotFoundError(string id)
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServicePackageNotFound, new[] { id })));
        }

        internal ErrorModel MakeIOExceptionError(string filename, Exception e)
        {
            // The file-system factories from here down to the directory error use the exception
            // overload of LogError, so the exception text is logged at info level next to the
            // error's file name argument.
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceIOException, new[] { filename })), e);
        }

        internal ErrorModel MakeUnauthorizedAccessExceptionError(string filename, Exception e)
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceUnauthorizedAccessException, new[] { filename })), e);
        }

        internal ErrorModel MakeInvalidFilenameError(string filename, Exception e)
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceInvalidFileName, new[] { filename })), e);
        }

        internal ErrorModel MakeDirectoryDoesNotExistError(string directory, Exception e)
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceDirectoryDoesNotExist, new[] { directory })), e);
        }

        internal ErrorModel MakeWebExceptionError(string uri, WebException e)
        {
            // When the exception carries an HTTP response, the numeric status code is reported,
            // for example HttpStatusCode.NotFound becomes "404".
            if (e.Response is HttpWebResponse response)
            {
                return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceWebException, new[] { ((int)response.StatusCode).ToString(), uri })), e);
            }

            // Without an HTTP response, the WebExceptionStatus enum name is used instead, such as
            // "Timeout". The uri is always the second argument.
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceWebException, new[] { e.Status.ToString(), uri })), e);
        }

        internal ErrorModel MakeCouldNotDownloadFeedIndexFileError(string indexFilePath, WebException e)
        {
            // Only the index file path goes into the error; the web exception is kept for the log.
            return LogError(
                new ErrorModel(new Error(ErrorCodes.RepositoryServiceCouldNotDownloadFeedIndexFile, new[] { indexFilePath })),
                e);
        }

        internal ErrorModel MakeInvalidFeedUriError(string uri, Exception e)
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceInvalidFeedUri, new[] { uri })), e);
        }

        internal ErrorModel MakeJobWithIdNotFoundError(string id)
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceJobNotFound, new[] { id })));
        }

        internal ErrorModel MakeMissingFileNameError()
        {
            // The missing-field errors below carry no arguments, so the message comes from the
            // code alone.
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceMissingFileName)));
        }

        internal ErrorModel MakeMissingJobIdError()
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceMissingJobId)));
        }

        internal ErrorModel MakeMissingUpdateDescriptorsError()
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceMissingUpdateDescriptors)));
        }

        internal ErrorModel MakeMissingFeedIdsAndFeedUrisError()
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceMissingFeedIdsAndFeedUris)));
        }

        internal ErrorModel MakeInvalidIdError(string id)
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceInvalidId, new[] { id })));
        }

        internal ErrorModel MakeInvalidPackageFileNameError(string filename)
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceInvalidPackageFileName, new[] { filename })));
        }

        internal ErrorModel MakeFileNotFoundError(string filename)
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceFileNotFound, new[] { filename })));
        }

        internal ErrorModel MakeInvalidFeedNameError(string feedName)
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceInvalidFeedName, new[] { feedName })));
        }

        internal ErrorModel MakeInvalidPlatformError(string platform)
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceInvalidPlatform, new[] { platform })));
        }

        internal ErrorModel MakePackageMissingFileNameError(string packageName)
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServicePackageMissingFileName, new[] { packageName })));
        }

        internal ErrorModel MakeInvalidPackageError(string packageUri)
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceInvalidPackage, new[] { packageUri })));
        }

        internal ErrorModel MakeFeedRebuildFailureError(PackageModel package, IEnumerable<string> feedsNotFixed)
        {
            // feedsNotFixed is joined with ", ". An empty sequence yields an empty third argument.
            // package.Metadata must be non-null or this throws before logging.
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceFeedRebuildFailure, new[] { package.Metadata.PackageName, package.Metadata.FileName, string.Join(", ", feedsNotFixed) })));
        }

        internal ErrorModel MakeCannotDeletePackageInUseError(PackageModel package)
        {
            // Arguments are the file name, then the package id.
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceCannotDeletePackageInUse, new[] { package.Metadata.FileName, package.Id })));
        }

        internal ErrorModel MakeInvalidFeedIndexFileError(string path)
        {
            // An unreadable index file is treated as critical and logged with the current stack
            // trace.
            return LogCriticalError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceInvalidFeedIndexFile, new[] { path })));
        }

        internal ErrorModel MakeInvalidUpdateDescriptorError()
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceInvalidUpdateDescriptor)));
        }

        internal ErrorModel MakePackagePoolFileConflictError(PackageModel conflictingPackage)
        {
            // Resolves the conflicting package's FeedReferences to feeds and takes their names;
            // string.Join enumerates the deferred Select at once. For example, feeds "A" and "B"
            // become "A, B". Nothing here catches an exception from GetFeedsById, so one would
            // reach the caller instead of producing an error model.
            var feedNames = _context.DatabaseSubsystem.GetFeedsById(conflictingPackage.FeedReferences).Feeds.Select(t => t.FeedName);
            var stringified = string.Join(", ", feedNames);
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServicePackagePoolFileConflict, new[] { conflictingPackage.Metadata.FileName, stringified })));
        }

        internal ErrorModel MakePackageMetadataNotFoundError(string path)
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServicePackageMetadataNotFound, new[] { path })));
        }

        internal ErrorModel MakeLocalIncompatiblePackageError(string packageFileName, FeedModel destination)
        {
            // The two incompatible-package factories return the model without logging. Only the
            // destination's Platform is read from the feed.
            return new ErrorModel(
                new Error(ErrorCodes.RepositoryServiceLocalIncompatiblePackage, new[] { packageFileName, destination.Platform }));
        }

        internal ErrorModel MakeRemoteIncompatiblePackageError(string packageUri, FeedModel destination)
        {
            return new ErrorModel(
                new Error(ErrorCodes.RepositoryServiceRemoteIncompatiblePackage, new[] { packageUri, destination.Platform }));
        }

        internal ErrorModel MakeMultipleErrorsError()
        {
            // Aggregate code with no arguments, so it carries no detail of the individual errors.
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceMultipleErrors)));
        }

        internal ErrorModel MakeInternalErrorError(SkylineException e)
        {
            // Shares the unknown-error code with MakeUnknownErrorError but also logs the
            // exception, so the two are told apart only in the log.
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceUnknownError)), e);
        }

        internal ErrorModel MakeStoreApiExceptionError(Exception e)
        {
            // Store API failures are critical and logged with the exception at error level.
            return LogCriticalError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceStoreApiException)), e);
        }

        internal ErrorModel MakeDownloadItemNotFoundError(string downloadItemVersion)
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceDownloadItemNotFound, new[] { downloadItemVersion })));
        }

        internal ErrorModel MakeStoreItemInstallerNotFoundError(string storeItemInstallerGuid)
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceStoreItemInstallerNotFound, new[] { storeItemInstallerGuid })));
        }

        internal ErrorModel MakeStoreItemWithIdNotFoundError(string storeItemId)
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceStoreItemWithIdNotFound, new[] { storeItemId })));
        }

        internal ErrorModel MakeInvalidStoreItemIdError(string storeItemId)
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceInvalidStoreItemId, new[] { storeItemId })));
        }

        internal ErrorModel MakeUnknownErrorError()
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceUnknownError)));
        }

        internal ErrorModel MakeFeedNameTooLongError(string feedName, int maxFeedNameLength)
        {
            // The maximum length is sent as its decimal string, for example 64 becomes "64", after
            // the feed name.
            return LogError(
                new ErrorModel(new Error(ErrorCodes.RepositoryServiceFeedNameTooLong, new[] { feedName, maxFeedNameLength.ToString() })));
        }

        internal ErrorModel MakeMissingFeedUriError()
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceMissingFeedUri)));
        }

        internal ErrorModel MakeMissingPackageImportDescriptorsError()
        {
            return LogError(new ErrorModel(new Error(ErrorCodes.RepositoryServiceMissingPackageImportDescriptors)));
        }

        /// <summary>
        /// Despite the name, this writes at info level. Interpolating ex calls its ToString, which
        /// includes type, message and stack trace; the same model instance is returned unchanged.
        /// </summary>
        private ErrorModel LogError(ErrorModel error, Exception ex)
        {
            _context.LogInfo($"An error occurred in the Repository service. Exception: {ex}\n Error: {error.MessageBusError}");
            return error;
        }

        private ErrorModel LogError(ErrorModel error)
        {
            // The info-level variant for errors with no exception; only the error's
            // MessageBusError text is logged.
            _context.LogInfo($"An error occurred in the Repository service. Error: {error.MessageBusError}");
            return error;
        }

        private ErrorModel LogCriticalError(ErrorModel error)
        {
            // Environment.StackTrace is captured inside this helper, so its top frames are the
            // helpers themselves, followed by the factory and its caller.
            return LogCriticalError(error, $"An error occurred in the Repository service. Error: {error.MessageBusError}\n Stack trace: {Environment.StackTrace}");
        }

        private ErrorModel LogCriticalError(ErrorModel error, Exception e)
        {
            // Used when an exception exists, so its own trace replaces the current stack trace.
            return LogCriticalError(error, $"An error occurred in the Repository service. Error: {error.MessageBusError}\n Exception: {e}");
        }

        private ErrorModel LogCriticalError(ErrorModel error, string message)
        {
            // The single place where critical messages are written; both critical overloads finish
            // here and return the model untouched.
            _context.Logger.Error(message);
            return error;
        }
    }
}
