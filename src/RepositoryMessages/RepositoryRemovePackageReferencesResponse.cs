using System.Globalization;
using System.Text;
using Newtonsoft.Json;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using NationalInstruments.Skyline.MessageBus.JsonConverters;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    /// <summary>
    /// The repository_remove_package_references_response body.
    /// </summary>
    public class RepositoryRemovePackageReferencesResponseBody
    {
        /// <summary>
        /// Gets or sets the id of the job.
        /// </summary>
        [JsonProperty("jobId")]
        public string JobId
        {
            // jobId is the only body member, and its wire name must stay fixed for the peer. The
            // Error constructor does not set it.
            get;
            set;
        }
    }

    /// <summary>
    /// The repository_remove_package_references_response message.
    /// </summary>
    [Message(Name = "RepositoryRemovePackageReferencesResponse")]
    public class RepositoryRemovePackageReferencesResponse : ResponseMessage
    {
        /// <summary>
        /// The name of the message.
        /// </summary>
        public const string Name = "RepositoryRemovePackageReferencesResponse";

        /// <summary>
        /// Backing body for the message.
        /// </summary>
        private RepositoryRemovePackageReferencesResponseBody _body;

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryRemovePackageReferencesResponse"/> class.
        /// </summary>
        /// <remarks>
        /// This constructor is used for deserializing the message.
        /// </remarks>
        /// <param name="header">The decoded header portion of the message.</param>
        /// <param name="body">The decoded body portion of the message.</param>
        [JsonConstructor]
        public RepositoryRemovePackageReferencesResponse(MessageHeader header, byte[] body)
            : base(header, body)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryRemovePackageReferencesResponse"/> class.
        /// </summary>
        /// <remarks>
        /// This routingSource-based constructor is used for creating a response for a request.
        /// </remarks>
        /// <param name="routingSource">Request message.</param>
        /// <param name="jobId">The id of the job.</param>
        public RepositoryRemovePackageReferencesResponse(
            IRoutingSource routingSource,
            string jobId)
            : base(Name, MessageBase.JsonContentType, routingSource.ReplyTo)
        {
            // Copies the request's correlation id so the requester can match this reply.
            // routingSource must not be null, since ReplyTo is already read from it in the base
            // call.
            CorrelationId = routingSource.CorrelationId;
            JobId = jobId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryRemovePackageReferencesResponse"/> class.
        /// </summary>
        /// <remarks>
        /// This routingSource-based constructor is used for creating a error-response for a request.
        /// </remarks>
        /// <param name="routingSource">Request message.</param>
        /// <param name="error">The error content of the response.</param>
        public RepositoryRemovePackageReferencesResponse(
            IRoutingSource routingSource,
            Error error)
            : base(Name, MessageBase.JsonContentType, routingSource.ReplyTo)
        {
            // Same routing as the success reply. Only Error is assigned, so JobId remains unset
            // unless set afterwards.
            CorrelationId = routingSource.CorrelationId;
            Error = error;
        }

        /// <summary>
        /// Gets or sets the id of the job.
        /// </summary>
        [JsonIgnore]
        public string JobId
        {
            get
            {
                // JsonIgnore keeps this off the message object when Json.NET serializes it. The
                // value lives only in the body JSON.
                return MessageBody.JobId;
            }

            set
            {
                MessageBody.JobId = value;
            }
        }

        /// <summary>
        /// Gets a representation of the message body.
        /// </summary>
        [JsonIgnore]
        private RepositoryRemovePackageReferencesResponseBody MessageBody
        {
            get
            {
                // The body is parsed on first access and cached. A null or empty BodyString yields
                // a fresh body whose JobId is null.
                if (_body == null)
                {
                    string bodyStr = BodyString;
                    _body = string.IsNullOrEmpty(bodyStr) ? new RepositoryRemovePackageReferencesResponseBody() : JsonConvert.DeserializeObject<RepositoryRemovePackageReferencesResponseBody>(bodyStr, DefaultConverters);
                }

                return _body;
            }
        }

        /// <summary>
        /// Serializes the message and creates a serialized byte[].
        /// </summary>
        /// <returns>The serialized message body.</returns>
        protected override byte[] GetMessageBodyAsBytes()
        {
            // This serializes the cached body, so a JobId assigned after construction is included.
            // If MessageBody was never read, BodyString is parsed here first.
            string bodyStr = JsonConvert.SerializeObject(MessageBody, DefaultConverters);
            return Encoding.UTF8.GetBytes(bodyStr);
        }

        /// <summary>
        /// Translate an outgoing C# message into LabVIEW.
        /// </summary>
        /// <param name="generic">The message to be translated.</param>
        public static void ToLv(GenericMessage generic)
        {
            // Rewrites BodyBytes in place, from the DefaultConverters form to the
            // LabviewJsonConverter form. Members the body class lacks are not carried over.
            string bodyStr = Encoding.UTF8.GetString(generic.BodyBytes);
            var toConvert = JsonConvert.DeserializeObject<RepositoryRemovePackageReferencesResponseBody>(bodyStr, DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(toConvert, LabviewJsonConverter.Instance));
        }

        /// <summary>
        /// Translate an incoming LabVIEW message into C#.
        /// </summary>
        /// <param name="generic">The message to be translated.</param>
        public static void FromLv(GenericMessage generic)
        {
            // Reverse of ToLv, with the two converters swapped.
            string bodyStr = Encoding.UTF8.GetString(generic.BodyBytes);
            var toConvert = JsonConvert.DeserializeObject<RepositoryRemovePackageReferencesResponseBody>(bodyStr, LabviewJsonConverter.Instance);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(toConvert, MessageBase.DefaultConverters));
        }

        /// <summary>
        /// Returns a log string of the variables in the message body.
        /// </summary>
        /// <remarks>
        /// This method should be overriden by every message. The return value
        /// will be added to the log any time this message is logged.
        /// Messages must include all relevant fields (including routing and timestamp)
        /// in the string.
        /// </remarks>
        /// <returns>A string that should be appended to the log string.</returns>
        public string GetBodyLogString()
        {
            string retval = string.Empty;
                // InvariantCulture keeps the output culture-independent, and a null JobId prints
                // as nothing. Example: "JobId=7 | ".
                retval += string.Format(CultureInfo.InvariantCulture, "JobId={0} | ", JobId);
            return retval;
        }
    }
}
