/*
 * One planned package change as JSON data. It gives the package name, an operation kind, source
 * and target versions, the package's location and id, a package to replace, a destination feed id
 * and a local flag.
 */
using Newtonsoft.Json;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    public class UpdateDescriptor
    {
        #region JsonConstructor

        [JsonConstructor]
        public UpdateDescriptor() { }

        #endregion


        #region Properties

        [JsonProperty("packageName")]
        public string PackageName { get; set; }

        /// <summary>
        /// Operation is typed as PackageUpdateType, so a JSON value that the serializer cannot map
        /// to that type fails the whole deserialization.
        /// </summary>
        [JsonProperty("operation")]
        public PackageUpdateType Operation { get; set; }

        /// <summary>
        /// FromVersion and ToVersion are plain strings and are not compared or parsed here.
        /// </summary>
        [JsonProperty("fromVersion")]
        public string FromVersion { get; set; }

        [JsonProperty("toVersion")]
        public string ToVersion { get; set; }

        [JsonProperty("packageUri")]
        public string PackageUri { get; set; }

        [JsonProperty("packageId")]
        public string PackageId { get; set; }

        [JsonProperty("packageToReplace")]
        public string PackageToReplace { get; set; }

        [JsonProperty("destinationFeedId")]
        public string DestinationFeedId { get; set; }

        /// <summary>
        /// A missing key leaves IsLocal false.
        /// </summary>
        [JsonProperty("isLocal")]
        public bool IsLocal { get; set; }

        #endregion
    }
}
