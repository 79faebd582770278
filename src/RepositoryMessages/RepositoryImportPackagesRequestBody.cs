using Newtonsoft.Json;
using System.Collections.Generic;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    using MessageBus;

    public class RepositoryImportPackagesRequestBody
    {
        /// <summary>
        /// Target feed id.
        /// </summary>
        [JsonProperty("feedId")]
        public string FeedId { get; set; }

        /// <summary>
        /// Package import descriptors.
        /// </summary>
        [JsonProperty("packageImportDescriptors")]
        public List<PackageImportDescriptor> PackageImportDescriptors { get; set; }

        /// <summary>
        /// True if existing should be overwritten.
        /// </summary>
        [JsonProperty("shouldOverwrite")]
        public bool ShouldOverwrite { get; set; }

        /// <summary>
        /// True if errors should be ignored.
        /// </summary>
        [JsonProperty("ignoreImportErrors")]
        public bool IgnoreImportErrors { get; set; }

    }
}
