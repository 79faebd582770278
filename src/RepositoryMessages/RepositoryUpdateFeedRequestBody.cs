using Newtonsoft.Json;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.Interfaces;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    /// <summary>
    /// The repository_update_feed_request body.
    /// </summary>
    public class RepositoryUpdateFeedRequestBody
    {
        /// <summary>
        /// Gets or sets the id of the feed.
        /// </summary>
        [JsonProperty("id")]
        public string Id
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to update the name of the feed.
        /// </summary>
        [JsonProperty("setName")]
        public bool SetName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the feed.
        /// </summary>
        [JsonProperty("feedName")]
        public string FeedName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to update the description of the feed.
        /// </summary>
        [JsonProperty("setDescription")]
        public bool SetDescription
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the description of the feed.
        /// </summary>
        [JsonProperty("description")]
        public string Description
        {
            get;
            set;
        }
    }
}
