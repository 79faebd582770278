/*
 * Data object for one downloadable version of a store item. It links a versioned product id to the
 * installers offered for it, and Newtonsoft.Json maps each property to the camel-case key named in
 * its attribute.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    public class DownloadItem
    {
        #region JsonConstructor

        [JsonConstructor]
        public DownloadItem() { }

        #endregion


        #region Properties

        [JsonProperty("downloadItemVersion")]
        public string DownloadItemVersion { get; set; }

        [JsonProperty("productVersionedId")]
        public string ProductVersionedId { get; set; }

        /// <summary>
        /// Each entry nests its own installer data. The list stays null when the key is absent from
        /// the JSON.
        /// </summary>
        [JsonProperty("storeItemInstallers")]
        public List<StoreItemInstaller> StoreItemInstallers { get; set; }

        #endregion
    }
}
