using NationalInstruments.Skyline.Repository.Model;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    /// <summary>
    /// A ParseVersionInfoResult is return value from a version info command and if no error occurs will be result of the entire ParseVersionInfo operation.
    /// </summary>
    public class ParseVersionInfoResult : RepositoryTuple
    {
        /// <summary>
        /// Returns PackagesGroupedByVersion object associated with this result.
        /// </summary>
        public PackageVersionGrouper PackagesGroupedByVersion { get; private set; }

        /// <summary>
        /// Construct a result with the given errorMessage. This is for failed attempts.
        /// </summary>
        public ParseVersionInfoResult(ErrorModel errorMessage) : base(errorMessage)
        {
        }

        /// <summary>
        /// Construct a result with the given packages grouped by version. This is for successful operations.
        /// </summary>
        public ParseVersionInfoResult(PackageVersionGrouper packagesGroupedByVersion)
        {
            PackagesGroupedByVersion = packagesGroupedByVersion;
        }
    }
}
