/*
 * Three strings that name a store item, one of its download versions and one installer within it,
 * kept as a JSON object with no checks.
 */
using Newtonsoft.Json;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    public class StoreItemDescriptor
    {
        #region JsonConstructor

        [JsonConstructor]
        public StoreItemDescriptor() { }

        #endregion


        #region Properties

        [JsonProperty("storeItemId")]
        public string StoreItemId { get; set; }

        [JsonProperty("downloadItemVersion")]
        public string DownloadItemVersion { get; set; }

        [JsonProperty("storeItemInstallerGuid")]
        public string StoreItemInstallerGuid { get; set; }

        #endregion
    }
}
