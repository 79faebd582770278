/*
 * Defines the body and the bus request message that asks the Repository route to clean one feed,
 * identified by FeedId alone. The message keeps its FeedId in a lazily parsed, cached body object.
 * GetMessageBodyAsBytes serializes that object on send, and a received message parses its raw
 * bytes only when FeedId is first read. ToLv and FromLv translate a generic message's body between
 * the default JSON converters and LabviewJsonConverter.
 */
namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    public class RepositoryCleanFeedRequestBody
    {
        [Newtonsoft.Json.JsonProperty("feedId")]
        public string FeedId { get; set; }
    }
    [NationalInstruments.Skyline.MessageBus.MessageAttribute(Name = "RepositoryCleanFeedRequest")]
    public class RepositoryCleanFeedRequest : NationalInstruments.Skyline.MessageBus.RequestMessage
    {
        public const string Name = "RepositoryCleanFeedRequest";
        /// <summary>
        /// Routing value handed to the base constructor by the value constructor only; the
        /// header-and-bytes constructor does not use it.
        /// </summary>
        private const string RoutingParam = "Repository";
        private NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCleanFeedRequestBody _body;
        /// <summary>
        /// Chosen by Json.NET when the message itself is deserialized. The body bytes stay unparsed
        /// until MessageBody is first read.
        /// </summary>
        [Newtonsoft.Json.JsonConstructor()]
        public RepositoryCleanFeedRequest(NationalInstruments.Skyline.MessageBus.MessageHeader header, byte[] body) : 
                base(header, body)
        {
        }
        /// <summary>
        /// Setting FeedId goes through MessageBody, which creates the body object before the value
        /// is stored in it.
        /// </summary>
        public RepositoryCleanFeedRequest(string feedId) : 
                base("RepositoryCleanFeedRequest", "application/json", RoutingParam)
        {
            this.FeedId = feedId;
        }
        [Newtonsoft.Json.JsonIgnore()]
        public string FeedId
        {
            get
            {
                return this.MessageBody.FeedId;
            }
            set
            {
                this.MessageBody.FeedId = value;
            }
        }
        /// <summary>
        /// Lazy, cached body. A null or empty BodyString gives a new body whose FeedId is null; any
        /// other string is deserialized once with DefaultConverters, and the result is reused.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore()]
        private NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCleanFeedRequestBody MessageBody
        {
            get
            {
                if (_body == null)
                {
                    string body = this.BodyString;
                    _body = string.IsNullOrEmpty(body) ? new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCleanFeedRequestBody() : Newtonsoft.Json.JsonConvert.DeserializeObject<NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCleanFeedRequestBody>(body, NationalInstruments.Skyline.MessageBus.MessageBase.DefaultConverters);
                }
                return _body;
            }
        }
        /// <summary>
        /// Always serializes through MessageBody, so the bytes reflect the FeedId currently held in
        /// the cached body.
        /// </summary>
        protected override byte[] GetMessageBodyAsBytes()
        {
            return System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(this.MessageBody, NationalInstruments.Skyline.MessageBus.MessageBase.DefaultConverters));
        }
        /// <summary>
        /// Converts the generic message's body bytes in place from default-converter JSON to
        /// LabviewJsonConverter JSON. FromLv performs the reverse pair of steps.
        /// </summary>
        public static void ToLv(NationalInstruments.Skyline.MessageBus.GenericMessage generic)
        {
            NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCleanFeedRequestBody body = Newtonsoft.Json.JsonConvert.DeserializeObject<NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCleanFeedRequestBody>(System.Text.Encoding.UTF8.GetString(generic.BodyBytes), NationalInstruments.Skyline.MessageBus.MessageBase.DefaultConverters);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(body, NationalInstruments.Skyline.MessageBus.JsonConverters.LabviewJsonConverter.Instance));
        }
        public static void FromLv(NationalInstruments.Skyline.MessageBus.GenericMessage generic)
        {
            NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCleanFeedRequestBody body = Newtonsoft.Json.JsonConvert.DeserializeObject<NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCleanFeedRequestBody>(System.Text.Encoding.UTF8.GetString(generic.BodyBytes), NationalInstruments.Skyline.MessageBus.JsonConverters.LabviewJsonConverter.Instance);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(body, NationalInstruments.Skyline.MessageBus.MessageBase.DefaultConverters));
        }
        /// <summary>
        /// Produces "FeedId=value | " with the invariant culture, for example "FeedId=feed1 | ".
        /// </summary>
        public string GetBodyLogString()
        {
            string logStr = string.Empty;
            logStr += string.Format(System.Globalization.CultureInfo.InvariantCulture, "FeedId={0} | ", this.FeedId);
            return logStr;
        }
    }
}
