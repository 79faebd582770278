/*
 * JSON body type holding a single job id under the key jobId. It has the same shape as the
 * add-package-references reply body.
 */
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using Newtonsoft.Json;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    public class RepositoryCreateFeedResponseBody
    {
        [JsonProperty("jobId")]
        public string JobId { get; set; }

        public RepositoryCreateFeedResponseBody()
        {
        }
    }
}
