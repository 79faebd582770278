using NationalInstruments.Skyline.MessageBus;

namespace NationalInstruments.Skyline.Repository.Errors
{
    /// <summary>
    /// NationalInstruments.Skyline.Repository.Errors
    /// </summary>
    public static class ErrorCodes
    {
        /// <summary>
        /// RepositoryServiceUnknownError
        /// </summary>
        public static readonly ErrorCode RepositoryServiceUnknownError = ErrorCode.Register("Repository", "Unknown",
            "Internal Skyline service error.");
        /// <summary>
        /// RepositoryServiceFeedNotFound
        /// </summary>
        public static readonly ErrorCode RepositoryServiceFeedNotFound = ErrorCode.Register("Repository", "FeedNotFound",
            "A feed with the Id '{0}' was not found.");
        /// <summary>
        /// RepositoryServicePackageNotFound
        /// </summary>
        public static readonly ErrorCode RepositoryServicePackageNotFound = ErrorCode.Register("Repository",
            "PackageNotFound",
            "A package with the Id '{0}' was not found.");
        /// <summary>
        /// RepositoryServiceJobNotFound
        /// </summary>
        public static readonly ErrorCode RepositoryServiceJobNotFound = ErrorCode.Register("Repository", "JobNotFound",
            "A job with the Id '{0}' was not found.");
        /// <summary>
        /// RepositoryServiceIOException
        /// </summary>
        public static readonly ErrorCode RepositoryServiceIOException = ErrorCode.Register("Repository", "IOException",
            "An IOException occurred while trying to access the file or directory at '{0}'.");
        /// <summary>
        /// RepositoryServiceFileNotFound
        /// </summary>
        public static readonly ErrorCode RepositoryServiceFileNotFound = ErrorCode.Register("Repository", "FileNotFound",
            "Could not find a file at the path '{0}'.");
        /// <summary>
        /// RepositoryServiceWebException
        /// </summary>
        public static readonly ErrorCode RepositoryServiceWebException = ErrorCode.Register("Repository", "WebException",
            "A web exception with status code '{0}' occurred while trying to access the URL at '{1}'.");
        /// <summary>
        /// RepositoryServiceCouldNotDownloadFeedIndexFile
        /// </summary>
        public static readonly ErrorCode RepositoryServiceCouldNotDownloadFeedIndexFile = ErrorCode.Register("Repository",
            "CouldNotDownloadFeedIndexFile", "Unable to download feed index file at URI '{0}'.");
        /// <summary>
        /// RepositoryServiceUnauthorizedAccessException
        /// </summary>
        public static readonly ErrorCode RepositoryServiceUnauthorizedAccessException = ErrorCode.Register("Repository",
            "UnauthorizedAccessException",
            "Could not access the file or directory at '{0}' due to an UnauthorizedAccessException.");
        /// <summary>
        /// RepositoryServiceDirectoryDoesNotExist
        /// </summary>
        public static readonly ErrorCode RepositoryServiceDirectoryDoesNotExist = ErrorCode.Register("Repository",
            "DirectoryDoesNotExist",
            "The directory at '{0}' does not exist.");
        /// <summary>
        /// RepositoryServiceInvalidPackageFileName
        /// </summary>
        public static readonly ErrorCode RepositoryServiceInvalidPackageFileName = ErrorCode.Register("Repository",
            "InvalidPackageFileName", "'{0}' is not a valid package filename. Package filenames must not contain spaces, " +
            "and must end in either .nipkg or .ipk.");
        /// <summary>
        /// RepositoryServiceInvalidPackage
        /// </summary>
        public static readonly ErrorCode RepositoryServiceInvalidPackage = ErrorCode.Register("Repository",
            "InvalidPackage",
            "The package at '{0}' is not valid. A package must contain fileName, architecture, and version fields in" +
            " its metadata.");
        /// <summary>
        /// RepositoryServiceGenericNiPackageManagerError
        /// </summary>
        public static readonly ErrorCode RepositoryServiceGenericNiPackageManagerError = ErrorCode.Register("Repository",
            "GenericNIPackageManagerError",
            "An internal error occurred while accessing the package management API. " +
            "Check the log for more information.");
        /// <summary>
        /// RepositoryServiceNiPackageManagerCreateFeedError
        /// </summary>
        public static readonly ErrorCode RepositoryServiceNiPackageManagerCreateFeedError = ErrorCode.Register("Repository",
            "NIPackageManagerCreateFeedError",
            "The package management API was unable to create a feed at '{0}'. " +
            "Check the log for more information.");
        /// <summary>
        /// RepositoryServiceNiPackageManagerAddPackagesError
        /// </summary>
        public static readonly ErrorCode RepositoryServiceNiPackageManagerAddPackagesError = ErrorCode.Register("Repository",
            "NIPackageManagerAddPackagesError",
            "The package management API was unable to add packages to the feed at '{0}'. " +
            "Check the log for more information.");
        /// <summary>
        /// RepositoryServiceInvalidFeedName
        /// </summary>
        public static readonly ErrorCode RepositoryServiceInvalidFeedName = ErrorCode.Register("Repository", "InvalidFeedName",
        "The feed name '{0}' is invalid. Be sure the feed name begins with an alphabetical character and only " +
        "contains alphanumeric characters, spaces, underscores, and hyphens.");
        /// <summary>
        /// RepositoryServiceInvalidPlatform
        /// </summary>
        public static readonly ErrorCode RepositoryServiceInvalidPlatform = ErrorCode.Register("Repository",
        "InvalidPlatform",
        "'{0}' is not a valid platform. Valid platforms are 'windows' and 'ni-linux-rt'");
        /// <summary>
        /// RepositoryServiceMissingFileName
        /// </summary>
        public static readonly ErrorCode RepositoryServiceMissingFileName = ErrorCode.Register("Repository", "MissingFileName",
            "A filename must be provided.");
        /// <summary>
        /// RepositoryServiceMissingJobId
        /// </summary>
        public static readonly ErrorCode RepositoryServiceMissingJobId = ErrorCode.Register("Repository", "MissingJobId",
            "A jobId must be provided.");
        /// <summary>
        /// RepositoryServiceMissingFeedIdsAndFeedUris
        /// </summary>
        public static readonly ErrorCode RepositoryServiceMissingFeedIdsAndFeedUris = ErrorCode.Register("Repository", "MissingFeedIdsAndFeedUris",
            "Feed URIs and/or feed Ids must be provided when importing feeds.");
        /// <summary>
        /// RepositoryServiceInvalidId
        /// </summary>
        public static readonly ErrorCode RepositoryServiceInvalidId = ErrorCode.Register("Repository", "InvalidId",
            "'{0}' is not a valid Id.");
        /// <summary>
        /// RepositoryServiceCannotDeletePackageInUse
        /// </summary>
        public static readonly ErrorCode RepositoryServiceCannotDeletePackageInUse = ErrorCode.Register("Repository",
            "CannotDeletePackageInUse", "The package with filename '{0}' and Id '{1}' is currently being referenced by " +
            "one or more feeds, and cannot be deleted. If you understand the risks, retry your request with " +
            "'autoRemoveReferences' set to 'true' to delete the package anyway.");
        /// <summary>
        /// RepositoryServiceInvalidFeedUri
        /// </summary>
        public static readonly ErrorCode RepositoryServiceInvalidFeedUri = ErrorCode.Register("Repository",
            "InvalidFeedUri",
            "'{0}' is not a valid feed URI.");
        /// <summary>
        /// RepositoryServicePackageDownloadError
        /// </summary>
        public static readonly ErrorCode RepositoryServicePackageDownloadError = ErrorCode.Register("Repository",
            "PackageDownloadError",
            "An error occurred while trying to download the package at '{0}'.");
        /// <summary>
        /// RepositoryServiceNoCompatiblePackagesFromPool
        /// </summary>
        public static readonly ErrorCode RepositoryServiceNoCompatiblePackagesFromPool = ErrorCode.Register("Repository",
            "NoCompatiblePackagesFromPool", "None of the packages which you attempted to add to the feed with name '{0}', " +
            "whose platform is '{1}', were compatible with the feed.");
        /// <summary>
        /// RepositoryServiceNoCompatiblePackagesFromFeed
        /// </summary>
        public static readonly ErrorCode RepositoryServiceNoCompatiblePackagesFromFeed = ErrorCode.Register("Repository",
            "NoCompatiblePackagesFromFeed",
            "None of the packages from the feed at '{0}' were compatible with the feed named " +
            "'{1}', whose platform is '{2}'.");
        /// <summary>
        /// RepositoryServicePackageMetadataNotFound
        /// </summary>
        public static readonly ErrorCode RepositoryServicePackageMetadataNotFound = ErrorCode.Register("Repository",
            "PackageMetadataNotFound",
            "Package metadata for the package with filename '{0}' could not be found. This " +
            "usually occurs if the package is invalid, or if it is in a format that the service does not understand.");
        /// <summary>
        /// RepositoryServiceDuplicateFeedName
        /// </summary>
        public static readonly ErrorCode RepositoryServiceDuplicateFeedName = ErrorCode.Register("Repository", "DuplicateFeedName",
            "There is already a feed with the name '{0}'.");
        /// <summary>
        /// RepositoryServiceMongoDbError
        /// </summary>
        public static readonly ErrorCode RepositoryServiceMongoDbError = ErrorCode.Register("Repository",
            "MongoDbError", "An error occurred while accessing MongoDB. Check the log for more information.");
        /// <summary>
        /// RepositoryServiceInvalidFileName
        /// </summary>
        public static readonly ErrorCode RepositoryServiceInvalidFileName = ErrorCode.Register("Repository", "InvalidFileName",
            "'{0}' is not a valid filename.");
        /// <summary>
        /// RepositoryServicePackageMissingFileName
        /// </summary>
        public static readonly ErrorCode RepositoryServicePackageMissingFileName = ErrorCode.Register("Repository", "PackageMissingFileName",
            "The package with name '{0}' is invalid because it does not have a filename set in its metadata.");
        /// <summary>
        /// RepositoryServiceInvalidFeedIndexFile
        /// </summary>
        public static readonly ErrorCode RepositoryServiceInvalidFeedIndexFile = ErrorCode.Register("Repository", "InvalidFeedIndexFile",
            "The feed index file at '{0}' is not valid.");
        /// <summary>
        /// RepositoryServiceInvalidUpdateDescriptor
        /// </summary>
        public static readonly ErrorCode RepositoryServiceInvalidUpdateDescriptor = ErrorCode.Register("Repository", "InvalidUpdateDescriptor",
            "The service received an invalid update descriptor.");
        /// <summary>
        /// RepositoryServiceMissingUpdateDescriptors
        /// </summary>
        public static readonly ErrorCode RepositoryServiceMissingUpdateDescriptors = ErrorCode.Register("Repository", "MissingUpdateDescriptors",
            "A request to apply updates to a feed was received, but update descriptors were not supplied.");
        /// <summary>
        /// RepositoryServiceDatabaseDidNotRespond
        /// </summary>
        public static readonly ErrorCode RepositoryServiceDatabaseDidNotRespond = ErrorCode.Register("Repository", "DatabaseDidNotRespond",
            "A request was made to update the database, but the database did not respond. Ensure the database is running and retry your request.");
        /// <summary>
        /// RepositoryServicePackagePoolFileConflict
        /// </summary>
        public static readonly ErrorCode RepositoryServicePackagePoolFileConflict = ErrorCode.Register("Repository", "PackagePoolFileConflict",
            "A package with filename '{0}' already exists in the pool, and has a different checksum than the package you tried to add. " +
            "Overwriting this package will affect the following feeds: '{1}'.");
        /// <summary>
        /// RepositoryServiceFeedRebuildFailure
        /// </summary>
        public static readonly ErrorCode RepositoryServiceFeedRebuildFailure = ErrorCode.Register("Repository", "FeedRebuildFailure",
            "The package with name '{0}' and filename '{1}' was overwritten, but could not be added back to the referencing feed(s) with Id(s) '{2}'. " +
            "The feed(s) are likely broken, and will need to be deleted and rebuilt before they can be used.");
        /// <summary>
        /// RepositoryServiceInvalidConfiguration
        /// </summary>
        public static readonly ErrorCode RepositoryServiceInvalidConfiguration = ErrorCode.Register("Repository", "InvalidConfiguration",
            "The service was unable to start because its configuration file was not valid. Please check Repository.json in the " +
            "Config directory.");
        /// <summary>
        /// RepositoryServiceLocalIncompatiblePackage
        /// </summary>
        public static readonly ErrorCode RepositoryServiceLocalIncompatiblePackage = ErrorCode.Register("Repository", "LocalIncompatiblePackage",
            "The package with filename '{0}' is not compatible with the '{1}' platform.");
        /// <summary>
        /// RepositoryServiceRemoteIncompatiblePackage
        /// </summary>
        public static readonly ErrorCode RepositoryServiceRemoteIncompatiblePackage = ErrorCode.Register("Repository", "RemoteIncompatiblePackage",
            "The package at '{0}' is not compatible with the '{1}' platform.");
        /// <summary>
        /// RepositoryServiceMultipleErrors
        /// </summary>
        public static readonly ErrorCode RepositoryServiceMultipleErrors = ErrorCode.Register("Repository", "MultipleErrors",
            "Multiple errors occurred while processing your request.");
        /// <summary>
        /// RepositoryServiceStoreApiException
        /// </summary>
        public static readonly ErrorCode RepositoryServiceStoreApiException = ErrorCode.Register("Repository", "StoreApiException",
            "An error occurred while accessing the NIPKG Store API.");
        /// <summary>
        /// RepositoryServiceDownloadItemNotFound
        /// </summary>
        public static readonly ErrorCode RepositoryServiceDownloadItemNotFound = ErrorCode.Register("Repository", "StoreItemWithIdAndMajorVersionNotFound",
            "A download item with version '{0}' was not found.");
        /// <summary>
        /// RepositoryServiceStoreItemWithIdNotFound
        /// </summary>
        public static readonly ErrorCode RepositoryServiceStoreItemWithIdNotFound = ErrorCode.Register("Repository", "StoreItemWithIdNotFound",
            "A store item with Id '{0}' was not found.");
        /// <summary>
        /// RepositoryServiceInvalidStoreItemId
        /// </summary>
        public static readonly ErrorCode RepositoryServiceInvalidStoreItemId = ErrorCode.Register("Repository", "InvalidStoreItemId",
            "'{0}' is not a valid Id for a store item.");
        /// <summary>
        /// RepositoryServiceFeedNameTooLong
        /// </summary>
        public static readonly ErrorCode RepositoryServiceFeedNameTooLong = ErrorCode.Register("Repository", "FeedNameTooLong",
            "The feed name '{0}' is too long. Feed names must be shorter than '{1}' characters.");
        /// <summary>
        /// RepositoryServiceMissingFeedUri
        /// </summary>
        public static readonly ErrorCode RepositoryServiceMissingFeedUri = ErrorCode.Register("Repository", "MissingFeedUri",
            "A feedUri is required.");
        /// <summary>
        /// RepositoryServiceMissingPackageImportDescriptors
        /// </summary>
        public static readonly ErrorCode RepositoryServiceMissingPackageImportDescriptors = ErrorCode.Register("Repository", "MissingPackageImportDescriptors",
            "One or more package import descriptors are required.");
        /// <summary>
        /// RepositoryServiceStoreItemInstallerNotFound
        /// </summary>
        public static readonly ErrorCode RepositoryServiceStoreItemInstallerNotFound = ErrorCode.Register("Repository",
            "StoreItemInstallerNotFound",
            "A store item installer with GUID '{0}' was not found.");
    }
}
