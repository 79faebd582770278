using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.Repository.RepositoryMessages;


namespace NationalInstruments.Skyline.Repository.Model
{
    /// <summary>
    /// The MongoDB update descriptor model
    /// </summary>
    public class UpdateDescriptorModel
    {
        /// <summary>
        /// The name of the package
        /// </summary>
        public string PackageName { get; set; }

        /// <summary>
        /// The update type of this descriptor to apply
        /// </summary>
        public PackageUpdateType Operation { get; set; }

        /// <summary>
        /// The current version of the package to allow the packageManager to filter the packages for
        /// </summary>
        public string FromVersion { get; set; }

        /// <summary>
        /// The version of the package you wish to update to
        /// </summary>
        public string ToVersion { get; set; }

        /// <summary>
        /// The URI to the package to import
        /// </summary>
        public string PackageUri { get; set; }

        /// <summary>
        /// The Id of the package to update to
        /// </summary>
        public string PackageId { get; set; }

        /// <summary>
        /// The hint describing which package to replace
        /// </summary>
        public string PackageToReplace { get; set; }

        /// <summary>
        /// The Id of the destination feed
        /// </summary>
        public string DestinationFeedId { get; set; }

        /// <summary>
        /// Will the update descriptor reference a local package
        /// </summary>
        public bool IsLocal { get; set; }

        /// <summary>
        /// Returns a Repository.RepositoryMessages.UpdateDescriptor
        /// </summary>
        public UpdateDescriptor ToUpdateDescriptor()
        {
            return new UpdateDescriptor
            {
                PackageName = PackageName,
                Operation = Operation,
                FromVersion = FromVersion,
                ToVersion = ToVersion,
                PackageUri = PackageUri,
                PackageId = PackageId,
                PackageToReplace = PackageToReplace,
                DestinationFeedId = DestinationFeedId,
                IsLocal = IsLocal
            };
        }

        /// <summary>
        /// Initializes a new model from the given Repository.RepositoryMessages.UpdateDescriptor
        /// </summary>
        public UpdateDescriptorModel(UpdateDescriptor descriptor)
        {
            PackageName = descriptor.PackageName;

            Operation = descriptor.Operation;
            FromVersion = descriptor.FromVersion;
            ToVersion = descriptor.ToVersion;
            PackageUri = descriptor.PackageUri;
            PackageId = descriptor.PackageId;
            PackageToReplace = descriptor.PackageToReplace;
            DestinationFeedId = descriptor.DestinationFeedId;
            IsLocal = descriptor.IsLocal;
        }

        /// <summary>
        /// Creates a new instance of the NationalInstruments.Skyline.Repository.Model.UpdateDescriptorModel
        /// </summary>
        public UpdateDescriptorModel()
        { }

        /// <summary>
        /// Validates an update descriptor, returning false if required fields are null
        /// or invalid, true otherwise. Additionally returns false if the destination feed id
        /// of the descriptor does not match the supplied one.
        /// </summary>
        public bool Validate(string destinationFeedId)
        {
            if(!string.IsNullOrEmpty(destinationFeedId) && !StringExtension.EqualsIgnoringCase(destinationFeedId, DestinationFeedId))
            {
                return false;
            }
            if(IsLocal && string.IsNullOrEmpty(PackageId))
            {
                return false;
            }
            if(string.IsNullOrEmpty(PackageUri))
            {
                return false;
            }
            return true;
        }
    }
}
