using System.Globalization;
using System.Text;
using Newtonsoft.Json;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.JsonConverters;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    /// <summary>
    /// The repository_delete_feed_request body.
    /// </summary>
    public class RepositoryDeleteFeedRequestBody
    {
        /// <summary>
        /// Gets or sets the feed id.
        /// </summary>
        [JsonProperty("id")]
        public string Id
        {
            // The JsonProperty strings are the wire names the peer reads. Renaming the C# property
            // is harmless, but changing the string breaks decoding on the other side.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a flag that indicates whether to delete packages in this feed that have no other feed references (true) or leave the packages in this feed with other references (false).
        /// </summary>
        [JsonProperty("deleteUnreferencedPackages")]
        public bool DeleteUnreferencedPackages
        {
            // A body that omits deleteUnreferencedPackages, or an empty body, reads as false. So
            // the default is to leave in place packages that other feeds still reference.
            get;
            set;
        }
    }

    /// <summary>
    /// The repository_delete_feed_request message.
    /// </summary>
    [Message(Name = "RepositoryDeleteFeedRequest")]
    public class RepositoryDeleteFeedRequest : RequestMessage
    {
        /// <summary>
        /// The name of the message.
        /// </summary>
        public const string Name = "RepositoryDeleteFeedRequest";

        /// <summary>
        /// The name of the message's parameter used for routing.
        /// </summary>
        private const string RoutingParam = "Repository";

        /// <summary>
        /// Backing body for the message.
        /// </summary>
        private RepositoryDeleteFeedRequestBody _body;

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryDeleteFeedRequest"/> class.
        /// </summary>
        /// <remarks>
        /// This constructor is used for deserializing the message.
        /// </remarks>
        /// <param name="header">The decoded header portion of the message.</param>
        /// <param name="body">The decoded body portion of the message.</param>
        [JsonConstructor]
        public RepositoryDeleteFeedRequest(MessageHeader header, byte[] body)
            : base(header, body)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryDeleteFeedRequest"/> class.
        /// </summary>
        /// <remarks>
        /// This constructor is used for creating the message. Can be used to create
        /// messages from a C# service to LabVIEW.
        /// </remarks>
        /// <param name="id">The feed id.</param>
        /// <param name="deleteUnreferencedPackages">A flag that indicates whether to delete packages in this feed that have no other feed references (true) or leave the packages in this feed with other references (false).</param>
        public RepositoryDeleteFeedRequest(
            string id,
            bool deleteUnreferencedPackages)
            : base(Name, MessageBase.JsonContentType, RoutingParam)
        {
            // Each assignment goes through MessageBody. The first one creates or parses the body,
            // and the second writes into that same cached instance.
            Id = id;
            DeleteUnreferencedPackages = deleteUnreferencedPackages;
        }

        /// <summary>
        /// Gets or sets the feed id.
        /// </summary>
        [JsonIgnore]
        public string Id
        {
            // JsonIgnore stops Json.NET from writing this as a separate member when the message
            // object itself is serialized. The value reaches the wire only inside the body JSON.
            get
            {
                return MessageBody.Id;
            }

            set
            {
                MessageBody.Id = value;
            }
        }

        /// <summary>
        /// Gets or sets a flag that indicates whether to delete packages in this feed that have no other feed references (true) or leave the packages in this feed with other references (false).
        /// </summary>
        [JsonIgnore]
        public bool DeleteUnreferencedPackages
        {
            get
            {
                return MessageBody.DeleteUnreferencedPackages;
            }

            set
            {
                MessageBody.DeleteUnreferencedPackages = value;
            }
        }

        /// <summary>
        /// Gets a representation of the message body.
        /// </summary>
        [JsonIgnore]
        private RepositoryDeleteFeedRequestBody MessageBody
        {
            get
            {
                // The body is parsed on first access and then cached. While _body is non-null,
                // BodyString is not read again, so setters and getters share one instance.
                if (_body == null)
                {
                    string bodyStr = BodyString;
                    // A null or empty BodyString gives a fresh body (null Id, false flag) instead
                    // of a parse of nothing.
                    _body = string.IsNullOrEmpty(bodyStr) ? new RepositoryDeleteFeedRequestBody() : JsonConvert.DeserializeObject<RepositoryDeleteFeedRequestBody>(bodyStr, DefaultConverters);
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
            // This serializes the cached body, so setter changes made after construction or
            // parsing are included. If MessageBody was never touched, this first parses BodyString
            // and writes it back out.
            string bodyStr = JsonConvert.SerializeObject(MessageBody, DefaultConverters);
            return Encoding.UTF8.GetBytes(bodyStr);
        }

        /// <summary>
        /// Translate an outgoing C# message into LabVIEW.
        /// </summary>
        /// <param name="generic">The message to be translated.</param>
        public static void ToLv(GenericMessage generic)
        {
            // Rewrites BodyBytes in place: read with DefaultConverters, then written with
            // LabviewJsonConverter. Members with no matching property on the body class do not
            // survive the rewrite.
            string bodyStr = Encoding.UTF8.GetString(generic.BodyBytes);
            var toConvert = JsonConvert.DeserializeObject<RepositoryDeleteFeedRequestBody>(bodyStr, DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(toConvert, LabviewJsonConverter.Instance));
        }

        /// <summary>
        /// Translate an incoming LabVIEW message into C#.
        /// </summary>
        /// <param name="generic">The message to be translated.</param>
        public static void FromLv(GenericMessage generic)
        {
            // Mirror of ToLv, with the converter pair swapped: read with LabviewJsonConverter,
            // written with DefaultConverters.
            string bodyStr = Encoding.UTF8.GetString(generic.BodyBytes);
            var toConvert = JsonConvert.DeserializeObject<RepositoryDeleteFeedRequestBody>(bodyStr, LabviewJsonConverter.Instance);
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
                // InvariantCulture keeps the text independent of the thread culture, and a null Id
                // prints as nothing. Example: "Id=f1 | DeleteUnreferencedPackages=True | ", with
                // every field, the last included, ending in " | ".
                retval += string.Format(CultureInfo.InvariantCulture, "Id={0} | ", Id);
                retval += string.Format(CultureInfo.InvariantCulture, "DeleteUnreferencedPackages={0} | ", DeleteUnreferencedPackages);
            return retval;
        }
    }
}
