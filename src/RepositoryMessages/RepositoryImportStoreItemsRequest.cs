using Newtonsoft.Json;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    using MessageBus;

    public class RepositoryImportStoreItemsRequestBody
    {
        /// <summary>
        /// Target feed id.
        /// </summary>
        [JsonProperty("targetFeedId")]
        public string TargetFeedId { get; set; }

        /// <summary>
        /// StoreItemDescriptors.
        /// </summary>
        [JsonProperty("storeItemDescriptors")]
        public List<StoreItemDescriptor> StoreItemDescriptors { get; set; }

        /// <summary>
        /// True if existing should be overwritten.
        /// </summary>
        [JsonProperty("shouldOverwrite")]
        public bool ShouldOverwrite { get; set; }
    }

    /// <summary>
    /// ImportStoreItemsRequest message.
    /// </summary>
    [MessageAttribute(Name = RepositoryImportStoreItemsRequest.Name)]
    public class RepositoryImportStoreItemsRequest : RequestMessage
    {
        /// <summary>
        /// The message name.
        /// </summary>
        public const string Name = "RepositoryImportStoreItemsRequest";

        /// <summary>
        /// The routing param.
        /// </summary>
        private const string RoutingParam = "Repository";

        /// <summary> The message body. </summary>
        private RepositoryImportStoreItemsRequestBody _body = null;

        [JsonConstructor]
        /// <summary>
        /// Initializes a new instance of the RepositoryImportStoreItemsRequest type.
        /// </summary> 
        ///
        /// <param name="header">  The header. </param>
        /// <param name="body">    The body. </param>
        public RepositoryImportStoreItemsRequest(MessageHeader header, byte[] body) : base(header, body)
        {
        }

        /// <summary> Initializes a new instance of the RepositoryImportStoreItemsRequest type. </summary>
        /// <param name="targetFeedId">         The target feed identifier. </param>
        /// <param name="storeItemDescriptors"> Information describing the store item.</param>
        /// <param name="shouldOverwrite">      True to overwrite existing items. </param>
        public RepositoryImportStoreItemsRequest(string targetFeedId, List<StoreItemDescriptor> storeItemDescriptors, bool shouldOverwrite) : base(Name, "application/json", RoutingParam)
        {
            this.TargetFeedId = targetFeedId;
            this.StoreItemDescriptors = storeItemDescriptors;
            this.ShouldOverwrite = shouldOverwrite;
        }
        
        /// <summary> Gets or sets the target feed identifier. </summary> 
        ///
        /// <value> Identifier for the target feed. </value>
        [JsonIgnore]
        public string TargetFeedId
        {
            get
            {
                return this.MessageBody.TargetFeedId;
            }
            set
            {
                this.MessageBody.TargetFeedId = value;
            }
        }
        /// <summary> Gets or sets the information describing the store item. </summary> 
        ///
        /// <value> Information describing the store item. </value>
        [JsonIgnore]
        public List<StoreItemDescriptor> StoreItemDescriptors
        {
            get
            {
                return this.MessageBody.StoreItemDescriptors;
            }
            set
            {
                this.MessageBody.StoreItemDescriptors = value;
            }
        }
        /// <summary> Gets or sets a value indicating whether the should overwrite. </summary> 
        ///
        /// <value> true if should overwrite, false if not. </value>
        [JsonIgnore]
        public bool ShouldOverwrite
        {
            get
            {
                return this.MessageBody.ShouldOverwrite;
            }
            set
            {
                this.MessageBody.ShouldOverwrite = value;
            }
        }
        
        /// <summary> Gets the message body. </summary> 
        ///
        /// <value> The message body. </value>
        [JsonIgnore]
        private RepositoryImportStoreItemsRequestBody MessageBody
        {
            get
            {
                if (null == this._body)
                {
                    string jsonBody = BodyString;
                    _body = (string.IsNullOrEmpty(jsonBody) ?
                        new RepositoryImportStoreItemsRequestBody() :
                        JsonConvert.DeserializeObject<RepositoryImportStoreItemsRequestBody>(jsonBody, DefaultConverters));
                }
                return this._body;
            }
        }

        /// <summary> Gets the message body as a byte array. </summary> 
        ///
        /// <returns> The message body as a byte array. </returns>
        protected override byte[] GetMessageBodyAsBytes()
        {
            string jsonBody = JsonConvert.SerializeObject(MessageBody, DefaultConverters);
            byte[] buffer = Encoding.UTF8.GetBytes(jsonBody);
            return buffer;
        }

        /// <summary> To lv. </summary> 
        ///
        /// <param name="generic"> The generic. </param>
        public static void ToLv(GenericMessage generic)
        {
            RepositoryImportStoreItemsRequestBody body = JsonConvert.DeserializeObject<RepositoryImportStoreItemsRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, JsonConverters.LabviewJsonConverter.Instance));
        }

        /// <summary> From lv. </summary> 
        ///
        /// <param name="generic"> The generic. </param>
        public static void FromLv(GenericMessage generic)
        {
            RepositoryImportStoreItemsRequestBody body = JsonConvert.DeserializeObject<RepositoryImportStoreItemsRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), JsonConverters.LabviewJsonConverter.Instance);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, DefaultConverters));
        }

        /// <summary> Gets body log string. </summary> 
        ///
        /// <returns> The body log string. </returns>
        public string GetBodyLogString()
        {
            return string.Empty
              + string.Format(CultureInfo.InvariantCulture, "TargetFeedId={0} | ", this.TargetFeedId)
              + string.Format(CultureInfo.InvariantCulture, "StoreItemDescriptors={0} | ", this.StoreItemDescriptors)
              + string.Format(CultureInfo.InvariantCulture, "ShouldOverwrite={0} | ", this.ShouldOverwrite);
        }
    }
}
