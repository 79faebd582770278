using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using NationalInstruments;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using NationalInstruments.Skyline.MessageBus.JsonConverters;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    /// <inheritdoc />
    public class RepositoryRemovePackageReferencesRequestBody
    {
        /// <summary>
        /// Feed Id of the package references to remove
        /// </summary>
        [JsonProperty("feedId")]
        public string FeedId { get; set; }
        /// <summary>
        /// List of package references to remove from the feed
        /// </summary>
        [JsonProperty("packageReferences")]
        public List<string> PackageReferences { get; set; }
        /// <summary>
        /// Indicates that the package should be deleted from server database if this is the last reference
        /// </summary>
        [JsonProperty("deleteIfLastReference")]
        public bool DeleteIfLastReference { get; set; }
    }
}
