/*
 * One member of a suite as JSON data. It names the store item, product, description, download
 * version and the package name and version behind it, plus the feeds where that package can be
 * found.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    public class StoreItemSuiteContentEntry
    {
        #region JsonConstructor

        [JsonConstructor]
        public StoreItemSuiteContentEntry() { }

        #endregion


        #region Properties

        [JsonProperty("storeItemId")]
        public string StoreItemId { get; set; }

        [JsonProperty("productName")]
        public string ProductName { get; set; }

        [JsonProperty("shortDescription")]
        public string ShortDescription { get; set; }

        [JsonProperty("downloadItemVersion")]
        public string DownloadItemVersion { get; set; }

        [JsonProperty("packageName")]
        public string PackageName { get; set; }

        [JsonProperty("packageVersion")]
        public string PackageVersion { get; set; }

        /// <summary>
        /// Uses the same StoreItemFeed shape as installers. It is null when absent.
        /// </summary>
        [JsonProperty("feeds")]
        public List<StoreItemFeed> Feeds { get; set; }

        #endregion
    }
}
