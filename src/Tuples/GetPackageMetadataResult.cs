using NationalInstruments.Skyline.Repository.Model;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    /// <summary>
    /// Tuple holding the result of a command to get package metadata
    /// </summary>
    public class GetPackageMetadataResult : RepositoryTuple
    {
        /// <summary>
        /// Get the package metadata from the query command
        /// </summary>
        public PackageEntryMetadataModel Metadata { get; private set; }

        public GetPackageMetadataResult(PackageEntryMetadataModel metadata)
        {
            Metadata = metadata;
        }

        /// <summary>
        /// Construct a result with the given errorMessage. This is for failed attempts. 
        /// </summary>
        public GetPackageMetadataResult(ErrorModel errorMessage) : base(errorMessage)
        {
        }
    }
}
