/*
 * Feed name paired with a URI string, mapped to JSON keys feedName and uri.
 */
using Newtonsoft.Json;
using System;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    public class StoreItemFeed
    {
        #region JsonConstructor

        [JsonConstructor]
        public StoreItemFeed() { }

        #endregion


        #region Properties

        [JsonProperty("feedName")]
        public string FeedName { get; set; }

        [JsonProperty("uri")]
        public string Uri { get; set; }

        #endregion
    }
}
