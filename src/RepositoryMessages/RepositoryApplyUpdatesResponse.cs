/*
 * Defines the reply to an apply-updates request: a body holding only a job identifier, and a bus
 * response message that carries either that identifier or an Error. Both value constructors
 * address the reply to the requester's ReplyTo and copy its CorrelationId. As in the request type,
 * JobId reads and writes a lazily parsed, cached body, which GetMessageBodyAsBytes serializes on
 * send. ToLv and FromLv convert a generic message's body between the default JSON converters and
 * LabviewJsonConverter.
 */
namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    public class RepositoryApplyUpdatesResponseBody
    {
        [Newtonsoft.Json.JsonProperty("jobId")]
        public string JobId { get; set; }
    }
    [NationalInstruments.Skyline.MessageBus.MessageAttribute(Name = "RepositoryApplyUpdatesResponse")]
    public class RepositoryApplyUpdatesResponse : NationalInstruments.Skyline.MessageBus.ResponseMessage
    {
        public const string Name = "RepositoryApplyUpdatesResponse";
        private NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryApplyUpdatesResponseBody _body;
        [Newtonsoft.Json.JsonConstructor()]
        public RepositoryApplyUpdatesResponse(NationalInstruments.Skyline.MessageBus.MessageHeader header, byte[] body) : 
                base(header, body)
        {
        }
        /// <summary>
        /// Success reply: the header goes to routingSource.ReplyTo, and setting JobId creates the
        /// body through MessageBody.
        /// </summary>
        public RepositoryApplyUpdatesResponse(NationalInstruments.Skyline.MessageBus.Interfaces.IRoutingSource routingSource, string jobId) : 
                base("RepositoryApplyUpdatesResponse", "application/json", routingSource.ReplyTo)
        {
            this.CorrelationId = routingSource.CorrelationId;
            this.JobId = jobId;
        }
        /// <summary>
        /// Failure reply: only CorrelationId and Error are set. The body is not touched here, so
        /// JobId is left unset and _body stays null until something reads it.
        /// </summary>
        public RepositoryApplyUpdatesResponse(NationalInstruments.Skyline.MessageBus.Interfaces.IRoutingSource routingSource, NationalInstruments.Skyline.MessageBus.Error error) : 
                base("RepositoryApplyUpdatesResponse", "application/json", routingSource.ReplyTo)
        {
            this.CorrelationId = routingSource.CorrelationId;
            this.Error = error;
        }
        [Newtonsoft.Json.JsonIgnore()]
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
        /// <summary>
        /// Parsed once from BodyString on first access, with an empty default body when the string
        /// is null or empty. Later reads and writes reuse the cached instance.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore()]
        private NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryApplyUpdatesResponseBody MessageBody
        {
            get
            {
                if (_body == null)
                {
                    string body = this.BodyString;
                    _body = string.IsNullOrEmpty(body) ? new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryApplyUpdatesResponseBody() : Newtonsoft.Json.JsonConvert.DeserializeObject<NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryApplyUpdatesResponseBody>(body, NationalInstruments.Skyline.MessageBus.MessageBase.DefaultConverters);
                }
                return _body;
            }
        }
        /// <summary>
        /// Reads through MessageBody, so a body that was never accessed is parsed or created here
        /// before it is written out as UTF-8 JSON.
        /// </summary>
        protected override byte[] GetMessageBodyAsBytes()
        {
            return System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(this.MessageBody, NationalInstruments.Skyline.MessageBus.MessageBase.DefaultConverters));
        }
        /// <summary>
        /// In-place conversion of a generic message's body from default-converter JSON to the
        /// LabviewJsonConverter form. FromLv below does the same two steps with the converters
        /// swapped.
        /// </summary>
        public static void ToLv(NationalInstruments.Skyline.MessageBus.GenericMessage generic)
        {
            NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryApplyUpdatesResponseBody body = Newtonsoft.Json.JsonConvert.DeserializeObject<NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryApplyUpdatesResponseBody>(System.Text.Encoding.UTF8.GetString(generic.BodyBytes), NationalInstruments.Skyline.MessageBus.MessageBase.DefaultConverters);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(body, NationalInstruments.Skyline.MessageBus.JsonConverters.LabviewJsonConverter.Instance));
        }
        public static void FromLv(NationalInstruments.Skyline.MessageBus.GenericMessage generic)
        {
            NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryApplyUpdatesResponseBody body = Newtonsoft.Json.JsonConvert.DeserializeObject<NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryApplyUpdatesResponseBody>(System.Text.Encoding.UTF8.GetString(generic.BodyBytes), NationalInstruments.Skyline.MessageBus.JsonConverters.LabviewJsonConverter.Instance);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(body, NationalInstruments.Skyline.MessageBus.MessageBase.DefaultConverters));
        }
        /// <summary>
        /// Returns a single "JobId=value | " pair formatted with the invariant culture, such as
        /// "JobId=42 | ". A null JobId leaves nothing after the equals sign, because string.Format
        /// writes null arguments as empty text.
        /// </summary>
        public string GetBodyLogString()
        {
            string logStr = string.Empty;
            logStr += string.Format(System.Globalization.CultureInfo.InvariantCulture, "JobId={0} | ", this.JobId);
            return logStr;
        }
    }
}
