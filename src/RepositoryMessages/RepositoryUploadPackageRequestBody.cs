/*
 * Holds the JSON body for a package upload request: an overwrite flag, a file name, an upload id
 * and a defer-job flag, each under a fixed camelCase key.
 */
namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    public class RepositoryUploadPackageRequestBody
    {
        [Newtonsoft.Json.JsonProperty("shouldOverwrite")]
        public bool ShouldOverwrite { get; set; }
        [Newtonsoft.Json.JsonProperty("fileName")]
        public string FileName { get; set; }
        [Newtonsoft.Json.JsonProperty("uploadId")]
        public string UploadId { get; set; }
        [Newtonsoft.Json.JsonProperty("deferJob")]
        public bool DeferJob { get; set; }
    }
}
