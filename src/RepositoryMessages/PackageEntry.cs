/*
 * Package record that serves as a JSON message and as a MongoDB document. It stores a file
 * location, the feeds that reference the package and its descriptive metadata in a nested object.
 */
using MongoDB.Bson.Serialization.Attributes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    public class PackageEntry
    {
        #region JsonConstructor

        [JsonConstructor]
        public PackageEntry() { }

        #endregion


        #region Properties

        /// <summary>
        /// The string id becomes an ObjectId _id in MongoDB and must have valid ObjectId text when
        /// written.
        /// </summary>
        [BsonId]
        [BsonRepresentation(MongoDB.Bson.BsonType.ObjectId)]
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("fileUri")]
        public string FileUri { get; set; }

        /// <summary>
        /// Feed references are plain strings with no check against stored feeds.
        /// </summary>
        [JsonProperty("feedReferences")]
        public List<string> FeedReferences { get; set; }

        [JsonProperty("lastUpdated")]
        public DateTime LastUpdated { get; set; }

        /// <summary>
        /// Metadata nests a PackageEntryMetadata object, which is null when the key is absent.
        /// </summary>
        [JsonProperty("metadata")]
        public PackageEntryMetadata Metadata { get; set; }

        #endregion
    }
}
