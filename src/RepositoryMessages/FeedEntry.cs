/*
 * Feed record that serves both as a JSON message and as a MongoDB document. The BSON attributes on
 * Id let the same class be stored as-is, while the JSON attributes fix the wire names. Its lists
 * hold plain strings that are not checked here.
 */
using MongoDB.Bson.Serialization.Attributes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    public class FeedEntry
    {
        #region JsonConstructor

        [JsonConstructor]
        public FeedEntry() { }

        #endregion


        #region Properties

        /// <summary>
        /// Id stays a string in C# but is stored as the document's _id of type ObjectId. The
        /// MongoDB driver therefore needs a valid 24-hex-digit ObjectId string when it writes the
        /// document.
        /// </summary>
        [BsonId]
        [BsonRepresentation(MongoDB.Bson.BsonType.ObjectId)]
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("feedName")]
        public string FeedName { get; set; }

        [JsonProperty("directoryUri")]
        public string DirectoryUri { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("platform")]
        public string Platform { get; set; }

        /// <summary>
        /// References are kept as raw strings. Nothing here checks that they point to existing
        /// records.
        /// </summary>
        [JsonProperty("packageReferences")]
        public List<String> PackageReferences { get; set; }

        [JsonProperty("packageSources")]
        public List<String> PackageSources { get; set; }

        /// <summary>
        /// This is a non-nullable DateTime, so a missing key leaves it at DateTime.MinValue instead
        /// of null.
        /// </summary>
        [JsonProperty("lastUpdated")]
        public DateTime LastUpdated { get; set; }

        /// <summary>
        /// Ready defaults to false when the key is absent.
        /// </summary>
        [JsonProperty("ready")]
        public bool Ready { get; set; }

        #endregion
    }
}
