/*
 * Bus request carrying a feed name, a description and a platform. The three-argument constructor
 * builds an outgoing request with a fixed routing parameter, and the header constructor rebuilds a
 * received one. Each public property reads and writes a body object that is parsed from the body
 * string the first time it is needed. GetMessageBodyAsBytes serializes that object for sending.
 * ToLv and FromLv convert a generic message's body between the default JSON form and the
 * LabVIEW-converter form.
 */
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using Newtonsoft.Json;
using System.Globalization;
using System.Text;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    /// <summary>
    /// JSON shape of the request body with keys feedName, description and platform. The static
    /// conversion methods also use it.
    /// </summary>
    public class RepositoryCreateFeedRequestBody
    {
        [JsonProperty("feedName")]
        public string FeedName { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("platform")]
        public string Platform { get; set; }

        public RepositoryCreateFeedRequestBody()
        {
        }
    }

    [Message(Name = RepositoryCreateFeedRequest.Name)]
    public class RepositoryCreateFeedRequest : RequestMessage
    {
        #region JsonConstructor

        [JsonConstructor]
        public RepositoryCreateFeedRequest(MessageHeader header, byte[] body)
                : base(header, body)
        {
        }

        #endregion

        public const string Name = "RepositoryCreateFeedRequest";
        /// <summary>
        /// Only the outgoing constructor uses this routing value. A message built from a header
        /// keeps the routing carried in that header.
        /// </summary>
        private const string RoutingParam = "Repository";

        /// <summary>
        /// Each assignment goes through MessageBody, so the first one triggers the lazy body build
        /// before any value is stored.
        /// </summary>
        public RepositoryCreateFeedRequest(string feedName, string description, string platform) :
                base(Name, "application/json", RoutingParam)
        {
            FeedName = feedName;
            Description = description;
            Platform = platform;
        }

        /// <summary>
        /// Cache for the parsed body. It is null until first use, and afterwards it is the only
        /// copy that the three properties change.
        /// </summary>
        RepositoryCreateFeedRequestBody _body;

        /// <summary>
        /// JsonIgnore keeps these wrappers out of the message object's own serialization. Their
        /// values reach the wire only through the body bytes.
        /// </summary>
        [JsonIgnore]
        public string FeedName
        {
            get
            {
                return this.MessageBody.FeedName;
            }
            set
            {
                this.MessageBody.FeedName = value;
            }
        }

        [JsonIgnore]
        public string Description
        {
            get
            {
                return this.MessageBody.Description;
            }
            set
            {
                this.MessageBody.Description = value;
            }
        }

        [JsonIgnore]
        public string Platform
        {
            get
            {
                return this.MessageBody.Platform;
            }
            set
            {
                this.MessageBody.Platform = value;
            }
        }


        [JsonIgnore]
        private RepositoryCreateFeedRequestBody MessageBody
        {
            get
            {
                // The cache is filled once and then never refreshed from the body string.
                if (_body == null)
                {
                    string bodyString = this.BodyString;
                    // A null or empty body string gives a new body with all three fields null. Any
                    // other string is parsed with DefaultConverters.
                    _body = string.IsNullOrEmpty(bodyString) ? new RepositoryCreateFeedRequestBody() : JsonConvert.DeserializeObject<RepositoryCreateFeedRequestBody>(bodyString, DefaultConverters);
                }

                return _body;
            }
        }

        protected override byte[] GetMessageBodyAsBytes()
        {
            // Serializes the cached body, parsing it first if no property has been touched yet.
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, DefaultConverters));
        }
        
        /// <summary>
        /// Rewrites generic.BodyBytes in place. It reads with DefaultConverters and writes with
        /// LabviewJsonConverter, and nothing is returned.
        /// </summary>
        public static void ToLv(GenericMessage generic)
        {
            var body = JsonConvert.DeserializeObject<RepositoryCreateFeedRequestBody>(
                Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters
            );
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(
                    body, JsonConverters.LabviewJsonConverter.Instance
                ));
        }
        
        /// <summary>
        /// The reverse of ToLv: it reads with LabviewJsonConverter and writes with
        /// DefaultConverters.
        /// </summary>
        public static void FromLv(GenericMessage generic)
        {
            var body = JsonConvert.DeserializeObject<RepositoryCreateFeedRequestBody>(
                Encoding.UTF8.GetString(generic.BodyBytes), JsonConverters.LabviewJsonConverter.Instance
            );
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(
                    body, DefaultConverters
                ));
        }
        /// <summary>
        /// The fields appear in a fixed order, each followed by " | ". For example, it gives
        /// "FeedName=f | Description=d | Platform=p | ", and a null field shows as empty text after
        /// its "=".
        /// </summary>
        public string GetBodyLogString()
        {
            string logString = string.Empty;
            logString += string.Format(CultureInfo.InvariantCulture, "FeedName={0} | ", FeedName);
            logString += string.Format(CultureInfo.InvariantCulture, "Description={0} | ", Description);
            logString += string.Format(CultureInfo.InvariantCulture, "Platform={0} | ", Platform);
            return logString;
        }
    }
}
