/*
 * Store item as a JSON object. It holds text fields for name, descriptions and icon, a suite flag,
 * and the downloadable versions nested below it.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    public class StoreItem
    {
        #region JsonConstructor

        [JsonConstructor]
        public StoreItem() { }

        #endregion


        #region Properties

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("storeItemName")]
        public string StoreItemName { get; set; }

        [JsonProperty("shortDescription")]
        public string ShortDescription { get; set; }

        [JsonProperty("longDescription")]
        public string LongDescription { get; set; }

        [JsonProperty("iconUri")]
        public string IconUri { get; set; }

        /// <summary>
        /// This is false when the key is absent from the JSON.
        /// </summary>
        [JsonProperty("isSuite")]
        public bool IsSuite { get; set; }

        /// <summary>
        /// Each DownloadItem carries its own installers, so the data nests as item, then version,
        /// then installer.
        /// </summary>
        [JsonProperty("downloadItems")]
        public List<DownloadItem> DownloadItems { get; set; }

        #endregion
    }
}
