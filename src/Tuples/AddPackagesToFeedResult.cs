using System.Linq;
using System.Collections.Generic;
using NationalInstruments.Skyline.Repository.Model;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    /// <summary>
    /// An AddPackagesToFeedResult is a return value from the repository, indicating the updated feed on the 
    /// repository. If the result contains an error caused while adding the packages to the feed, it's returned
    /// among the errors list. 
    /// </summary>
    public class AddPackagesToFeedResult : RepositoryTuple
    {
        /// <summary>
        /// Returns the Repository feed.
        /// </summary>
        public FeedModel Feed { get; private set; }
        
        /// <summary>
        /// Returns the metadata for the added packages.
        /// </summary>
        public PackageAdditionMetadata Metadata { get; private set; }

        /// <summary>
        /// Accessor for a bool value determining if this result contains incompatible packages. 
        /// If the metadata is null, this is false. 
        /// </summary>
        public bool HasIncompatiblePackages
        {
            get
            {
                return Metadata != null && Metadata.IncompatiblePackageFileNames.Any();
            }
        }

        /// <summary>
        /// Construct a result with the given errorMessage. This is for failed attempts. 
        /// </summary>
        public AddPackagesToFeedResult(ErrorModel errorMessage) : base(errorMessage)
        {
        }

        /// <summary>
        /// Construct a result with the given package. This is for a successful operation.
        /// </summary>
        public AddPackagesToFeedResult(FeedModel feed, PackageAdditionMetadata metadata)
        {
            Feed = feed;
            Metadata = metadata;
        }

        /// <summary>
        /// Constructor for aggregate errors
        /// </summary>
        public AddPackagesToFeedResult(IEnumerable<ErrorModel> errors) : base(errors)
        {
        }

        /// <summary>
        /// Constructor for aggregate errors
        /// </summary>
        public AddPackagesToFeedResult(IEnumerable<ErrorModel> errors, FeedModel feed, PackageAdditionMetadata metadata, bool completedPartially) : base(errors, completedPartially)
        {
            Feed = feed;
            Metadata = metadata;
        }
    }
}
