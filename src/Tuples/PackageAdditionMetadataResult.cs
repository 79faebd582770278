using NationalInstruments.Skyline.Repository.Model;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    /// <summary>
    /// A PackageAdditionMetadataResult is return value from an import grain to the repository control and if no error occurs will be result of the entire package import operation.
    /// </summary>
    public class PackageAdditionMetadataResult : RepositoryTuple
    {
        /// <summary>
        /// Returns PackageAdditionMetadata object associated with this result.
        /// </summary>
        public PackageAdditionMetadata PackageAdditionMetadata { get; private set; }

        /// <summary>
        /// Construct a result with the given package addition metadata. This is for successful operations.
        /// </summary>
        public PackageAdditionMetadataResult(PackageAdditionMetadata packageAdditionMetadata)
        {
            PackageAdditionMetadata = packageAdditionMetadata;
        }

        /// <summary>
        /// Construct a result with the given errorMessage. This is for failed attempts.
        /// </summary>
        public PackageAdditionMetadataResult(ErrorModel errorMessage) : base(errorMessage)
        {
        }
    }
}
