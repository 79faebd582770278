using Newtonsoft.Json;
using System.Globalization;
using System.Text;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    using MessageBus;

    public class RepositoryGetPackageImportDescriptorsRequestBody
    {
        /// <summary>
        /// URI of feed repository.
        /// </summary>
        [JsonProperty("feedUri")]
        public string FeedUri { get; set; }
    }

    /// <summary>
    /// GetPackageImportDescriptorsRequest message.
    /// </summary>
    [MessageAttribute(Name = RepositoryGetPackageImportDescriptorsRequest.Name)]
    public class RepositoryGetPackageImportDescriptorsRequest : RequestMessage
    {
        /// <summary>
        /// The message name.
        /// </summary>
        public const string Name = "RepositoryGetPackageImportDescriptorsRequest";

        /// <summary>
        /// The routing param.
        /// </summary>
        private const string RoutingParam = "Repository";

        /// <summary> The message body. </summary>
        private RepositoryGetPackageImportDescriptorsRequestBody _body = null;

        [JsonConstructor]
        /// <summary>
        /// Initializes a new instance of the RepositoryGetPackageImportDescriptorsRequest type.
        /// </summary> 
        ///
        /// <param name="header">  The header. </param>
        /// <param name="body">    The body. </param>
        public RepositoryGetPackageImportDescriptorsRequest(MessageHeader header, byte[] body) : base(header, body)
        {
        }
        /// <summary>
        /// Initializes a new instance of the RepositoryGetPackageImportDescriptorsRequest type.
        /// </summary> 
        ///
        /// <param name="feedUri"> URI of the feed. </param>
        public RepositoryGetPackageImportDescriptorsRequest(string feedUri) : base(Name, "application/json", RoutingParam)
        {
            this.FeedUri = feedUri;
        }
        
        /// <summary> Gets or sets URI of the feed. </summary> 
        ///
        /// <value> URI of the feed. </value>
        [JsonIgnore]
        public string FeedUri
        {
            get
            {
                return this.MessageBody.FeedUri;
            }
            set
            {
                this.MessageBody.FeedUri = value;
            }
        }
        
        /// <summary> Gets the message body. </summary> 
        ///
        /// <value> The message body. </value>
        [JsonIgnore]
        private RepositoryGetPackageImportDescriptorsRequestBody MessageBody
        {
            get
            {
                if (null == this._body)
                {
                    string jsonBody = BodyString;
                    _body = (string.IsNullOrEmpty(jsonBody) ?
                        new RepositoryGetPackageImportDescriptorsRequestBody() :
                        JsonConvert.DeserializeObject<RepositoryGetPackageImportDescriptorsRequestBody>(jsonBody, DefaultConverters));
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
            RepositoryGetPackageImportDescriptorsRequestBody body = JsonConvert.DeserializeObject<RepositoryGetPackageImportDescriptorsRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, JsonConverters.LabviewJsonConverter.Instance));
        }

        /// <summary> From lv. </summary> 
        ///
        /// <param name="generic"> The generic. </param>
        public static void FromLv(GenericMessage generic)
        {
            RepositoryGetPackageImportDescriptorsRequestBody body = JsonConvert.DeserializeObject<RepositoryGetPackageImportDescriptorsRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), JsonConverters.LabviewJsonConverter.Instance);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, DefaultConverters));
        }

        /// <summary> Gets body log string. </summary> 
        ///
        /// <returns> The body log string. </returns>
        public string GetBodyLogString()
        {
            return string.Empty
              + string.Format(CultureInfo.InvariantCulture, "FeedUri={0} | ", this.FeedUri);
        }
    }
}
