/*
 * Body type with one string, JobId, which Newtonsoft.Json serializes under the JSON element name
 * "jobId".
 */
using Newtonsoft.Json;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    public class RepositoryCheckForUpdatesResponseBody
    {
        /// <summary>
        /// JSON element nameof(RepositoryCheckForUpdatesResponseBody.JobId)
        /// </summary>
        [JsonProperty("jobId")]
        public string JobId { get; set; }
    }
} 
