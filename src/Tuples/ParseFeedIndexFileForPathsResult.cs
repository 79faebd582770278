using System.Collections.Generic;
using NationalInstruments.Skyline.Repository.Model;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    /// <summary>
    /// A ParseFeedIndexFileForPathsResult is return value from a parse feed index file for paths grain to the repository control and if no error occurs will be result of the entire parse feed index file for paths operation.
    /// </summary>
    public class ParseFeedIndexFileForPathsResult : RepositoryTuple
    {
        /// <summary>
        /// Returns list of package URI's associated with this result.
        /// </summary>
        public List<string> PackageUris { get; private set; }

        /// <summary>
        /// Construct a result with the given errorMessage. This is for failed attempts.
        /// </summary>
        public ParseFeedIndexFileForPathsResult(ErrorModel errorMessage) : base(errorMessage)
        {
        }

        /// <summary>
        /// Construct a result with the given packageUris. This is for successful operations.
        /// </summary>
        public ParseFeedIndexFileForPathsResult(List<string> packageUris)
        {
            PackageUris = packageUris;
        }
    }
}
