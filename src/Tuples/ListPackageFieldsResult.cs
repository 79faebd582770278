using NationalInstruments.PackageManagement.Api;
using NationalInstruments.Skyline.Repository.Model;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    /// <summary>
    /// Tuple holding the result of a command to list package fields
    /// </summary>
    public class ListPackageFieldsResult : RepositoryTuple
    {
        /// <summary>
        /// Get the package metadata from the query command
        /// </summary>
        public PackageMetadata Metadata { get; private set; }

        /// <summary>
        /// Constructor for failure
        /// </summary>
        public ListPackageFieldsResult(ErrorModel errorMessage) : base(errorMessage)
        {
        }

        public ListPackageFieldsResult(PackageMetadata metadata)
        {
            Metadata = metadata;
        }
    }
}
