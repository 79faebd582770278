/*
 * Carries the reply to an import-packages request. On success the body is a JSON object whose only
 * field is "jobId". The message is built either from a job id or from an Error, and both forms are
 * addressed to the requester's ReplyTo with its CorrelationId. The body is parsed lazily from
 * BodyString and cached, in the same way as the request. ToLv and FromLv re-encode a
 * GenericMessage body between the default converters and the LabVIEW converter.
 */
using System.Globalization;
using System.Text;
using Newtonsoft.Json;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using NationalInstruments.Skyline.MessageBus.JsonConverters;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    /// <summary>
    /// The JSON shape of the response body. JsonProperty fixes the key as "jobId" regardless of the
    /// C# property name.
    /// </summary>
    public class RepositoryImportPackagesResponseBody
    {
        [JsonProperty("jobId")]
        public string JobId { get; set; }
    }

    /// <summary>
    /// Class representing messages to repository.import_packages
    /// </summary>
    [Message(Name = Name)]
    public class RepositoryImportPackagesResponse : ResponseMessage
    {
        /// <summary>
        /// Message name
        /// </summary>
        public const string Name = "RepositoryImportPackagesResponse";

        private RepositoryImportPackagesResponseBody _body;

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryImportPackagesResponse"/> class.
        /// </summary>
        /// <param name="header">The message header</param>
        /// <param name="body">The message body</param>
        [JsonConstructor]
        public RepositoryImportPackagesResponse(MessageHeader header, byte[] body) : base(header, body)
        {
        }
        
        /// <summary>
        /// Success reply. Copying CorrelationId from the routing source lets the receiver match
        /// this reply to its request.
        /// </summary>
        public RepositoryImportPackagesResponse(IRoutingSource routingSource, string jobId) : base(Name, "application/json", routingSource.ReplyTo)
        {
            CorrelationId = routingSource.CorrelationId;
            JobId = jobId;
        }

        /// <summary>
        /// Failure reply. Only the base Error is set, and MessageBody is not touched here. When the
        /// message is serialized, the body is therefore created empty and JobId is left unset.
        /// </summary>
        public RepositoryImportPackagesResponse(IRoutingSource routingSource, Error error) : base(Name, "application/json", routingSource.ReplyTo)
        {
            CorrelationId = routingSource.CorrelationId;
            Error = error;
        }

        [JsonIgnore]
        public string JobId { get { return MessageBody.JobId; } set { MessageBody.JobId = value; } }

        [JsonIgnore]
        private RepositoryImportPackagesResponseBody MessageBody {
            get {
                // After the first parse the cached object is reused, so setting JobId changes what
                // GetMessageBodyAsBytes later emits.
                if (_body == null)
                {
                    var bodyString = BodyString;
                    _body = string.IsNullOrEmpty(bodyString) ? new RepositoryImportPackagesResponseBody() : (JsonConvert.DeserializeObject<RepositoryImportPackagesResponseBody>(bodyString, DefaultConverters));
                }
                return _body;
            }
        }

        /// <inheritdoc/>
        protected override byte[] GetMessageBodyAsBytes()
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, DefaultConverters));
        }

        /// <inheritdoc/>
        public static void ToLv(GenericMessage generic)
        {
            // Converts the body bytes in place: the default converters on input, the LabVIEW
            // converter on output. FromLv below reverses this.
            var body = JsonConvert.DeserializeObject<RepositoryImportPackagesResponseBody>(Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, LabviewJsonConverter.Instance));
        }

        /// <inheritdoc/>
        public static void FromLv(GenericMessage generic)
        {
            var body = JsonConvert.DeserializeObject<RepositoryImportPackagesResponseBody>(Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, DefaultConverters));
        }

        /// <summary>
        /// Returns a string representing the message body for logging
        /// </summary>
        /// <returns>Returns a string containing all relevant information about the message body</returns>
        public string GetBodyLogString()
        {
            // For JobId "42" this returns "JobId=42 | ". For a null JobId it returns "JobId= | ".
            return string.Empty + string.Format(CultureInfo.InvariantCulture, "JobId={0} | ", JobId);
        }
    }
}
