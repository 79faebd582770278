using NationalInstruments.Skyline.Repository.RepositoryMessages;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Collections.Generic;

namespace NationalInstruments.Skyline.Repository.Model
{
    /// <summary>
    /// The MongoDB package model
    /// </summary>
    public class PackageModel
    {
        /// <summary>
        /// The package ID
        /// </summary>
        [BsonId, BsonRepresentation(BsonType.ObjectId)]
        public string Id { get; set; }

        /// <summary>
        /// The package URI
        /// </summary>
        public string Uri { get; set; }

        /// <summary>
        /// A list of feed references for the package
        /// </summary>
        public List<string> FeedReferences { get; set; }

        /// <summary>
        /// The date and time which the package was last updated
        /// </summary>
        public DateTime LastUpdated { get; set; }

        /// <summary>
        /// Package meta-data stored in MongoDB
        /// </summary>
        public PackageEntryMetadataModel Metadata { get; set; }

        /// <summary>
        /// Returns a Repository.RepositoryMessages.PackageEntry
        /// </summary>
        public PackageEntry ToPackageEntry()
        {
            return new PackageEntry
            {
                Id = this.Id,
                FileUri = this.Uri,
                FeedReferences = this.FeedReferences,
                LastUpdated = this.LastUpdated,
                Metadata = this.Metadata.ToPackageEntryMetadata()
            };
        }
    }
}
