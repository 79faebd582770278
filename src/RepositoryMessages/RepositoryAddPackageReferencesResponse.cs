/*
 * Message-bus reply that carries a job id in a JSON body. One constructor builds a success reply
 * and another builds an error reply. Both address the reply using the sender's routing source. The
 * body lives in a separate class that is parsed from the message's body string on first access,
 * edited through wrapper properties and serialized again when the base class asks for bytes. The
 * static ToLv and FromLv methods rewrite a generic message's body between the default JSON form
 * and the form produced by the LabVIEW converter.
 */
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using Newtonsoft.Json;
using System.Globalization;
using System.Text;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    /// <summary>
    /// JSON shape of the reply body, a single jobId key. ToLv and FromLv also use this type to
    /// round-trip raw bodies.
    /// </summary>
    public class RepositoryAddPackageReferencesResponseBody
    {
        [JsonProperty("jobId")]
        public string JobId { get; set; }

        public RepositoryAddPackageReferencesResponseBody()
        {
        }
    }

    [Message(Name = RepositoryAddPackageReferencesResponse.Name)]
    public class RepositoryAddPackageReferencesResponse : ResponseMessage
    {
        #region JsonConstructor

        [JsonConstructor]
        public RepositoryAddPackageReferencesResponse(MessageHeader header, byte[] body)
                : base(header, body)
        {
        }

        #endregion

        public const string Name = "RepositoryAddPackageReferencesResponse";

        /// <summary>
        /// The reply goes to the requester's ReplyTo and copies its CorrelationId, so the reply can
        /// be matched to the request that caused it.
        /// </summary>
        public RepositoryAddPackageReferencesResponse(
                IRoutingSource routingSource,
                string jobId
            )
            : base(Name, "application/json", routingSource.ReplyTo)
        {
            this.CorrelationId = routingSource.CorrelationId;
            JobId = jobId;
        }


        /// <summary>
        /// The error form sets Error and never touches JobId, so the body keeps a null job id.
        /// </summary>
        public RepositoryAddPackageReferencesResponse(
                IRoutingSource routingSource,
                Error error
            )
            : base(Name, "application/json", routingSource.ReplyTo)
        {
            this.CorrelationId = routingSource.CorrelationId;
            this.Error = error;
        }
        /// <summary>
        /// Cache for the parsed body. It is null until MessageBody is first read, and from then on
        /// it is the only copy that JobId reads and writes.
        /// </summary>
        RepositoryAddPackageReferencesResponseBody _body;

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


        [JsonIgnore]
        private RepositoryAddPackageReferencesResponseBody MessageBody
        {
            get
            {
                // The body is parsed at most once. Later reads and writes of JobId use the cached
                // object and never the body string again.
                if (_body == null)
                {
                    string bodyString = this.BodyString;
                    // A null or empty body string gives a fresh body with JobId null, as in a
                    // newly built reply. Otherwise the string is parsed with DefaultConverters.
                    _body = string.IsNullOrEmpty(bodyString) ? new RepositoryAddPackageReferencesResponseBody() : JsonConvert.DeserializeObject<RepositoryAddPackageReferencesResponseBody>(bodyString, DefaultConverters);
                }

                return _body;
            }
        }

        protected override byte[] GetMessageBodyAsBytes()
        {
            // Reading MessageBody here forces the lazy parse, so a message whose properties were
            // never touched is still parsed and serialized again.
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, DefaultConverters));
        }
        /// <summary>
        /// Mutates the generic message in place. It parses the body with DefaultConverters and
        /// replaces BodyBytes with the same data written through LabviewJsonConverter.
        /// </summary>
        public static void ToLv(GenericMessage generic)
        {
            var body = JsonConvert.DeserializeObject<RepositoryAddPackageReferencesResponseBody>(
                Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters
            );
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(
                    body, JsonConverters.LabviewJsonConverter.Instance
                ));
        }
        
        /// <summary>
        /// The inverse of ToLv: it parses with LabviewJsonConverter and writes the result back with
        /// DefaultConverters.
        /// </summary>
        public static void FromLv(GenericMessage generic)
        {
            var body = JsonConvert.DeserializeObject<RepositoryAddPackageReferencesResponseBody>(
                Encoding.UTF8.GetString(generic.BodyBytes), JsonConverters.LabviewJsonConverter.Instance
            );
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(
                    body, DefaultConverters
                ));
        }
        /// <summary>
        /// Gives one field per segment, each followed by " | ". A job id of abc gives "JobId=abc |
        /// ", and a null id gives "JobId= | ".
        /// </summary>
        public string GetBodyLogString()
        {
            string logString = string.Empty;
            logString += string.Format(CultureInfo.InvariantCulture, "JobId={0} | ", JobId);
            return logString;
        }
    }
}
