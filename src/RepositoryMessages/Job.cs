/*
 * Job record that works both as a JSON message and as a MongoDB document. It carries an operation,
 * a status, an optional error, a creation time and one or more resource ids, plus a return type.
 */
using MongoDB.Bson.Serialization.Attributes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    public class Job
    {
        #region JsonConstructor

        [JsonConstructor]
        public Job() { }

        #endregion


        #region Properties

        /// <summary>
        /// The string id is mapped to a MongoDB ObjectId _id. Its text must be in valid ObjectId
        /// form when the driver serializes it.
        /// </summary>
        [BsonId]
        [BsonRepresentation(MongoDB.Bson.BsonType.ObjectId)]
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("operation")]
        public JobOperation Operation { get; set; }

        [JsonProperty("status")]
        public JobStatus Status { get; set; }

        /// <summary>
        /// Error is a nested ErrorEntry and stays null unless one is set or present in the JSON.
        /// </summary>
        [JsonProperty("error")]
        public ErrorEntry Error { get; set; }

        [JsonProperty("created")]
        public DateTime Created { get; set; }

        /// <summary>
        /// ResourceId and ResourceIds are separate properties. Setting one does not fill the other.
        /// </summary>
        [JsonProperty("resourceId")]
        public string ResourceId { get; set; }

        [JsonProperty("resourceIds")]
        public List<string> ResourceIds { get; set; }

        [JsonProperty("returnType")]
        public JobReturnType ReturnType { get; set; }

        #endregion
    }
}
