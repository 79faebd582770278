/*
 * Defines the reply to a clean-feed request: a body carrying one job identifier, and a bus
 * response message that holds either that JobId or an Error. Each value constructor sends the
 * reply to the requester's ReplyTo and copies the requester's CorrelationId. JobId is stored in a
 * body object that is parsed from BodyString on first access and then cached.
 * GetMessageBodyAsBytes serializes that cached object. ToLv and FromLv move a generic message's
 * body between the default converters and LabviewJsonConverter.
 */
namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    public class RepositoryCleanFeedResponseBody
    {
        [Newtonsoft.Json.JsonProperty("jobId")]
        public string JobId { get; set; }
    }
    [NationalInstruments.Skyline.MessageBus.MessageAttribute(Name = "RepositoryCleanFeedResponse")]
    public class RepositoryCleanFeedResponse : NationalInstruments.Skyline.MessageBus.ResponseMessage
    {
        public const string Name = "RepositoryCleanFeedResponse";
        private NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCleanFeedResponseBody _body;
        [Newtonsoft.Json.JsonConstructor()]
        public RepositoryCleanFeedResponse(NationalInstruments.Skyline.MessageBus.MessageHeader header, byte[] body) : 
                base(header, body)
        {
        }
        /// <summary>
        /// Success reply: routed to routingSource.ReplyTo. Assigning JobId makes MessageBody create
        /// the body object.
        /// </summary>
        public RepositoryCleanFeedResponse(NationalInstruments.Skyline.MessageBus.Interfaces.IRoutingSource routingSource, string jobId) : 
                base("RepositoryCleanFeedResponse", "application/json", routingSource.ReplyTo)
        {
            this.CorrelationId = routingSource.CorrelationId;
            this.JobId = jobId;
        }
        /// <summary>
        /// Error reply: sets CorrelationId and Error only, and leaves the body and its JobId
        /// untouched, so _body is still null when this constructor returns.
        /// </summary>
        public RepositoryCleanFeedResponse(NationalInstruments.Skyline.MessageBus.Interfaces.IRoutingSource routingSource, NationalInstruments.Skyline.MessageBus.Error error) : 
                base("RepositoryCleanFeedResponse", "application/json", routingSource.ReplyTo)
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
        /// On first access it reads BodyString once, creating a default body when that is null or
        /// empty and otherwise deserializing with DefaultConverters. Every later access returns the
        /// same cached object.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore()]
        private NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCleanFeedResponseBody MessageBody
        {
            get
            {
                if (_body == null)
                {
                    string body = this.BodyString;
                    _body = string.IsNullOrEmpty(body) ? new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCleanFeedResponseBody() : Newtonsoft.Json.JsonConvert.DeserializeObject<NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCleanFeedResponseBody>(body, NationalInstruments.Skyline.MessageBus.MessageBase.DefaultConverters);
                }
                return _body;
            }
        }
        /// <summary>
        /// Goes through MessageBody, so even a reply whose body was never read is parsed or created
        /// at this point before it is encoded as UTF-8 JSON.
        /// </summary>
        protected override byte[] GetMessageBodyAsBytes()
        {
            return System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(this.MessageBody, NationalInstruments.Skyline.MessageBus.MessageBase.DefaultConverters));
        }
        /// <summary>
        /// Parses the generic message's body with the default converters and rewrites it with
        /// LabviewJsonConverter. FromLv swaps the two converters.
        /// </summary>
        public static void ToLv(NationalInstruments.Skyline.MessageBus.GenericMessage generic)
        {
            NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCleanFeedResponseBody body = Newtonsoft.Json.JsonConvert.DeserializeObject<NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCleanFeedResponseBody>(System.Text.Encoding.UTF8.GetString(generic.BodyBytes), NationalInstruments.Skyline.MessageBus.MessageBase.DefaultConverters);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(body, NationalInstruments.Skyline.MessageBus.JsonConverters.LabviewJsonConverter.Instance));
        }
        public static void FromLv(NationalInstruments.Skyline.MessageBus.GenericMessage generic)
        {
            NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCleanFeedResponseBody body = Newtonsoft.Json.JsonConvert.DeserializeObject<NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCleanFeedResponseBody>(System.Text.Encoding.UTF8.GetString(generic.BodyBytes), NationalInstruments.Skyline.MessageBus.JsonConverters.LabviewJsonConverter.Instance);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(body, NationalInstruments.Skyline.MessageBus.MessageBase.DefaultConverters));
        }
        /// <summary>
        /// Gives "JobId=value | " in the invariant culture; for example, a job id of "j7" yields
        /// "JobId=j7 | ".
        /// </summary>
        public string GetBodyLogString()
        {
            string logStr = string.Empty;
            logStr += string.Format(System.Globalization.CultureInfo.InvariantCulture, "JobId={0} | ", this.JobId);
            return logStr;
        }
    }
}
