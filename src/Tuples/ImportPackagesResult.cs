/*
 * Reports the outcome of a package import: an error built through RepositoryTuple, the import
 * metadata with the set of package URIs that went in, or both when the import completed partially.
 * Readers check HasError and CompletedPartially before trusting the data properties.
 */
using NationalInstruments.Skyline.Repository.Model;
using System.Collections.Generic;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    public class ImportPackagesResult : RepositoryTuple
    {
        public PackageAdditionMetadata PackageData { get; private set; }
        
        /// <summary>
        /// Accessor for the uris of successfully imported packages
        /// </summary>
        public HashSet<string> SuccessfullyImportedPackageUris { get; private set; }
        
        /// <summary>
        /// Error-only result: PackageData and SuccessfullyImportedPackageUris stay null.
        /// </summary>
        public ImportPackagesResult(ErrorModel errorMessage) : base(errorMessage)
        {
        }

        /// <summary>
        /// Constructor for aggregate error
        /// </summary>
        public ImportPackagesResult(IEnumerable<ErrorModel> errors) : base(errors)
        {
        }

        /// <summary>
        /// Constructor for aggregate error
        /// </summary>
        public ImportPackagesResult(ErrorModel errorMessage, PackageAdditionMetadata packageData, HashSet<string> successfullyImportedPackageUris, bool completedPartially) :base(errorMessage, completedPartially)
        {
            // The base setter ignores a null error, so a null errorMessage here leaves HasError
            // false even when completedPartially is true.
            PackageData = packageData;
            SuccessfullyImportedPackageUris = successfullyImportedPackageUris;
        }

        /// <summary>
        /// Constructor for aggregate errors
        /// </summary>
        public ImportPackagesResult(IEnumerable<ErrorModel> errors, PackageAdditionMetadata packageData, HashSet<string> successfullyImportedPackageUris, bool completedPartially) : base(errors, completedPartially)
        {
            PackageData = packageData;
            SuccessfullyImportedPackageUris = successfullyImportedPackageUris;
        }

        /// <summary>
        /// Success result through the parameterless base constructor, so HasError and
        /// CompletedPartially are both false.
        /// </summary>
        public ImportPackagesResult(PackageAdditionMetadata packageData, HashSet<string> successfullyImportedPackageUris)
        {
            PackageData = packageData;
            SuccessfullyImportedPackageUris = successfullyImportedPackageUris;
        }
    }
}
