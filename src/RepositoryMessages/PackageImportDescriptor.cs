/*
 * Flat JSON object with six string fields describing a package to import. These are name, version,
 * architecture, description and two URIs. None of the values are checked or parsed here.
 */
using Newtonsoft.Json;
using System;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    public class PackageImportDescriptor
    {
        #region JsonConstructor

        [JsonConstructor]
        public PackageImportDescriptor() { }

        #endregion


        #region Properties

        [JsonProperty("architecture")]
        public string Architecture { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// FeedUri and PackageUri are kept as plain strings, so malformed URIs pass through
        /// unchanged.
        /// </summary>
        [JsonProperty("feedUri")]
        public string FeedUri { get; set; }

        [JsonProperty("packageName")]
        public string PackageName { get; set; }

        [JsonProperty("packageUri")]
        public string PackageUri { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        #endregion
    }
}
