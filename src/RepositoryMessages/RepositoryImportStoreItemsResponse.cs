using Newtonsoft.Json;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using System.Globalization;
using System.Text;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    using MessageBus;

    public class RepositoryImportStoreItemsResponseBody
    {
        /// <summary>
        /// Optional job id.
        /// </summary>
        [JsonProperty("jobId")]
        public string JobId { get; set; }
    }

    /// <summary>
    /// ImportStoreItemsResponse message.
    /// </summary>
    [MessageAttribute(Name = RepositoryImportStoreItemsResponse.Name)]
    public class RepositoryImportStoreItemsResponse : ResponseMessage
    {
        /// <summary>
        /// The message name.
        /// </summary>
        public const string Name = "RepositoryImportStoreItemsResponse";

        /// <summary> The message body. </summary>
        private RepositoryImportStoreItemsResponseBody _body = null;
        
        [JsonConstructor]
        /// <summary>
        /// Initializes a new instance of the RepositoryImportStoreItemsResponse type.
        /// </summary> 
        ///
        /// <param name="header">  The header. </param>
        /// <param name="body">    The body. </param>
        public RepositoryImportStoreItemsResponse(MessageHeader header, byte[] body) : base(header, body)
        {
        }

        /// <summary> Initializes a new instance of the RepositoryImportStoreItemsResponse type. </summary>
        /// <param name="routingSource"> Source for the routing. </param>
        /// <param name="jobId">         Identifier for the job. </param>
        public RepositoryImportStoreItemsResponse(IRoutingSource routingSource, string jobId) : base(Name, "application/json", routingSource.ReplyTo)
        {
            this.CorrelationId = routingSource.CorrelationId;
            this.JobId = jobId;
        }

        /// <summary> Initializes a new instance of the RepositoryImportStoreItemsResponse type. </summary>
        /// <param name="routingSource">    Source for the routing. </param>
        /// <param name="error">            The error. </param>
        public RepositoryImportStoreItemsResponse(IRoutingSource routingSource, Error error) : base(Name, "application/json", routingSource.ReplyTo)
        {
            this.CorrelationId = routingSource.CorrelationId;
            this.Error = error;
        }
        
        /// <summary> Gets or sets the identifier of the job. </summary> 
        ///
        /// <value> The identifier of the job. </value>
        [JsonIgnore]
        public string JobId
        {
            get
            {
                return this.MessageBody.JobId;
            }
            set
            {
                this.MessageBody.JobId = value;
            }
        }
        
        /// <summary> Gets the message body. </summary> 
        ///
        /// <value> The message body. </value>
        [JsonIgnore]
        private RepositoryImportStoreItemsResponseBody MessageBody
        {
            get
            {
                if (null == this._body)
                {
                    string jsonBody = BodyString;
                    _body = (string.IsNullOrEmpty(jsonBody) ?
                        new RepositoryImportStoreItemsResponseBody() :
                        JsonConvert.DeserializeObject<RepositoryImportStoreItemsResponseBody>(jsonBody, DefaultConverters));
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
            RepositoryImportStoreItemsResponseBody body = JsonConvert.DeserializeObject<RepositoryImportStoreItemsResponseBody>(Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, JsonConverters.LabviewJsonConverter.Instance));
        }

        /// <summary> From lv. </summary> 
        ///
        /// <param name="generic"> The generic. </param>
        public static void FromLv(GenericMessage generic)
        {
            RepositoryImportStoreItemsResponseBody body = JsonConvert.DeserializeObject<RepositoryImportStoreItemsResponseBody>(Encoding.UTF8.GetString(generic.BodyBytes), JsonConverters.LabviewJsonConverter.Instance);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, DefaultConverters));
        }

        /// <summary> Gets body log string. </summary> 
        ///
        /// <returns> The body log string. </returns>
        public string GetBodyLogString()
        {
            return string.Empty
              + string.Format(CultureInfo.InvariantCulture, "JobId={0} | ", this.JobId);
        }
    }
}
