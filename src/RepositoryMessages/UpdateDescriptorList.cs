/*
 * Stored batch of UpdateDescriptor entries with a creation time. It serves both as a JSON message
 * and as a MongoDB document.
 */
using MongoDB.Bson.Serialization.Attributes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    public class UpdateDescriptorList
    {
        #region JsonConstructor

        [JsonConstructor]
        public UpdateDescriptorList() { }

        #endregion


        #region Properties

        /// <summary>
        /// The string id is stored as an ObjectId _id and must be valid ObjectId text when written.
        /// </summary>
        [BsonId]
        [BsonRepresentation(MongoDB.Bson.BsonType.ObjectId)]
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("updateDescriptors")]
        public List<UpdateDescriptor> UpdateDescriptors { get; set; }

        /// <summary>
        /// This is a non-nullable DateTime, so a missing key leaves it at DateTime.MinValue.
        /// </summary>
        [JsonProperty("created")]
        public DateTime Created { get; set; }

        #endregion
    }
}
