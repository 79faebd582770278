/*
 * Pair of strings, an id and a value, read from and written to JSON. Installers use it for lists
 * such as bitnesses and languages.
 */
using Newtonsoft.Json;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    public class StoreIdValue
    {
        #region JsonConstructor

        [JsonConstructor]
        public StoreIdValue() { }

        #endregion


        #region Properties

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }

        #endregion
    }
}
