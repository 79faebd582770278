/*
 * Error record that Newtonsoft.Json reads from and writes to JSON. It holds a name, a message,
 * string arguments and nested errors.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    public class ErrorEntry
    {
        #region JsonConstructor

        [JsonConstructor]
        public ErrorEntry() { }

        #endregion


        #region Properties

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("args")]
        public List<string> Args { get; set; }

        /// <summary>
        /// Holds more ErrorEntry objects, so one error can carry a tree of causes of any depth. It
        /// is null when the key is absent.
        /// </summary>
        [JsonProperty("innerErrors")]
        public List<ErrorEntry> InnerErrors { get; set; }

        #endregion
    }
}
