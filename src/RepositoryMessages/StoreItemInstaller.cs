/*
 * One installer of a download version, as JSON data. It gives the installer's id, its bitness and
 * language options as id/value pairs, any suite contents and the feeds it draws from.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    public class StoreItemInstaller
    {
        #region JsonConstructor

        [JsonConstructor]
        public StoreItemInstaller() { }

        #endregion


        #region Properties

        /// <summary>
        /// Kept as a string, not System.Guid, so any text is accepted without format checks.
        /// </summary>
        [JsonProperty("guid")]
        public string Guid { get; set; }

        [JsonProperty("bitnesses")]
        public List<StoreIdValue> Bitnesses { get; set; }

        [JsonProperty("languages")]
        public List<StoreIdValue> Languages { get; set; }

        /// <summary>
        /// This list is null when the JSON omits it.
        /// </summary>
        [JsonProperty("suiteContents")]
        public List<StoreItemSuiteContentEntry> SuiteContents { get; set; }

        [JsonProperty("feeds")]
        public List<StoreItemFeed> Feeds { get; set; }

        #endregion
    }
}
