using NationalInstruments.Skyline.Repository.RepositoryMessages;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Collections.Generic;

namespace NationalInstruments.Skyline.Repository.Model
{
    /// <summary>
    /// The MongoDB feed model
    /// </summary>
    public class FeedModel
    {
        /// <summary>
        /// The feed ID
        /// </summary>
        [BsonId, BsonRepresentation(BsonType.ObjectId)]
        public string Id { get; set; }

        /// <summary>
        /// The feed name
        /// </summary>
        public string FeedName { get; set; }

        /// <summary>
        /// The directory name on disk
        /// </summary>
        public string DirectoryName { get; set; }

        /// <summary>
        /// The feed URI
        /// </summary>
        public string Uri { get; set; }

        /// <summary>
        /// The feed description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The feed platform
        /// </summary>
        public string Platform { get; set; }

        /// <summary>
        /// The list of package references
        /// </summary>
        public List<string> PackageReferences { get; set; }

        /// <summary>
        /// The list of package sources
        /// </summary>
        public List<string> PackageSources { get; set; }

        /// <summary>
        /// The date and time which the feed was last updated
        /// </summary>
        public DateTime LastUpdated { get; set; }

        /// <summary>
        /// True if the feed is ready, false if an operation is in progress
        /// </summary>
        public bool Ready { get; set; }

        /// <summary>
        /// The list of package Ids and names that will be ignored by the feed
        /// </summary>
        public List<PackageClassIdentifierModel> RemovedPackages { get; set; }

        /// <summary>
        /// Returns a Repository.RepositoryMessages.FeedEntry
        /// </summary>
        public FeedEntry ToFeedEntry()
        {
            return new FeedEntry
            {
                Id = Id,
                FeedName = FeedName,
                DirectoryUri = Uri,
                Description = Description,
                Platform = Platform,
                PackageReferences = PackageReferences,
                PackageSources = PackageSources,
                LastUpdated = LastUpdated,
                Ready = Ready
            };
        }
    }
}
