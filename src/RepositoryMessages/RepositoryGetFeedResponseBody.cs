using Newtonsoft.Json;
using MB = NationalInstruments.Skyline.MessageBus;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
public class RepositoryGetFeedResponseBody
    {
        
        /// <summary>
        /// Gets or sets the feed.
        /// </summary>
        [JsonProperty("feed")]
        public FeedEntry Feed { get; set; }
    }
}
