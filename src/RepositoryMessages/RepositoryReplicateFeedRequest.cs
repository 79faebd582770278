using System;
using System.Globalization;
using System.Text;
using Newtonsoft.Json;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.JsonConverters;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    /// <summary>
    /// The repository_replicate_feed_request body.
    /// </summary>
    public class RepositoryReplicateFeedRequestBody
    {
        /// <summary>
        /// Gets or sets the URI of feed where the export is being copied from.
        /// </summary>
        [JsonProperty("uri")]
        public string Uri
        {
            // The JsonProperty strings are the wire names the peer reads. Renaming a C# property
            // is harmless, but changing a string breaks decoding on the other side.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the feed being created.
        /// </summary>
        [JsonProperty("feedName")]
        public string FeedName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the description of the feed being created.
        /// </summary>
        [JsonProperty("description")]
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the platform of the feed being created.
        /// </summary>
        [JsonProperty("platform")]
        public string Platform
        {
            // Platform is carried as free text. Nothing in this class checks it against a fixed
            // set of values.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value value indicating whether or not existing packages in the feed should be overwritten.
        /// </summary>
        [JsonProperty("shouldOverwrite")]
        public bool ShouldOverwrite
        {
            // Both flags read as false when absent from the JSON or when the body is empty. An
            // unspecified request therefore neither overwrites existing packages nor ignores
            // import errors.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a flag value indicating whether or not to ignore Repository import errors.
        /// </summary>
        [JsonProperty("ignoreImportErrors")]
        public bool IgnoreImportErrors
        {
            get;
            set;
        }
    }

    /// <summary>
    /// The repository_replicate_feed_request message.
    /// </summary>
    [Message(Name = "RepositoryReplicateFeedRequest")]
    public class RepositoryReplicateFeedRequest : RequestMessage
    {
        /// <summary>
        /// The name of the message.
        /// </summary>
        public const string Name = "RepositoryReplicateFeedRequest";

        /// <summary>
        /// The name of the message's parameter used for routing.
        /// </summary>
        private const string RoutingParam = "Repository";

        /// <summary>
        /// Backing body for the message.
        /// </summary>
        private RepositoryReplicateFeedRequestBody _body;

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryReplicateFeedRequest"/> class.
        /// </summary>
        /// <remarks>
        /// This constructor is used for deserializing the message.
        /// </remarks>
        /// <param name="header">The decoded header portion of the message.</param>
        /// <param name="body">The decoded body portion of the message.</param>
        [JsonConstructor]
        public RepositoryReplicateFeedRequest(MessageHeader header, byte[] body)
            : base(header, body)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryReplicateFeedRequest"/> class.
        /// </summary>
        /// <remarks>
        /// This constructor is used for creating the message. Can be used to create
        /// messages from a C# service to LabVIEW.
        /// </remarks>
        /// <param name="uri">The URI of feed where the export is being copied from.</param>
        /// <param name="feedName">The name of the feed being created.</param>
        /// <param name="description">The description of the feed being created.</param>
        /// <param name="platform">The platform of the feed being created.</param>
        /// <param name="shouldOverwrite">A value value indicating whether or not existing packages in the feed should be overwritten.</param>
        /// <param name="ignoreImportErrors">A flag value indicating whether or not to ignore Repository import errors.</param>
        public RepositoryReplicateFeedRequest(
            string uri,
            string feedName,
            string description,
            string platform,
            bool shouldOverwrite,
            bool ignoreImportErrors)
            : base(Name, MessageBase.JsonContentType, RoutingParam)
        {
            // No argument is checked here, and null strings are stored as given. Each setter
            // writes through MessageBody, so the first assignment creates or parses the body and
            // the rest reuse that cached instance.
            Uri = uri;
            FeedName = feedName;
            Description = description;
            Platform = platform;
            ShouldOverwrite = shouldOverwrite;
            IgnoreImportErrors = ignoreImportErrors;
        }

        /// <summary>
        /// Gets or sets the URI of feed where the export is being copied from.
        /// </summary>
        [JsonIgnore]
        public string Uri
        {
            get
            {
                // JsonIgnore keeps Json.NET from writing this as a member of the message object.
                // The value reaches the wire only inside the body JSON.
                return MessageBody.Uri;
            }

            set
            {
                MessageBody.Uri = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the feed being created.
        /// </summary>
        [JsonIgnore]
        public string FeedName
        {
            get
            {
                return MessageBody.FeedName;
            }

            set
            {
                MessageBody.FeedName = value;
            }
        }

        /// <summary>
        /// Gets or sets the description of the feed being created.
        /// </summary>
        [JsonIgnore]
        public string Description
        {
            get
            {
                return MessageBody.Description;
            }

            set
            {
                MessageBody.Description = value;
            }
        }

        /// <summary>
        /// Gets or sets the platform of the feed being created.
        /// </summary>
        [JsonIgnore]
        public string Platform
        {
            get
            {
                return MessageBody.Platform;
            }

            set
            {
                MessageBody.Platform = value;
            }
        }

        /// <summary>
        /// Gets or sets a value value indicating whether or not existing packages in the feed should be overwritten.
        /// </summary>
        [JsonIgnore]
        public bool ShouldOverwrite
        {
            get
            {
                // Read through the cached body, so a value set after construction is what gets
                // serialized and logged.
                return MessageBody.ShouldOverwrite;
            }

            set
            {
                MessageBody.ShouldOverwrite = value;
            }
        }

        /// <summary>
        /// Gets or sets a flag value indicating whether or not to ignore Repository import errors.
        /// </summary>
        [JsonIgnore]
        public bool IgnoreImportErrors
        {
            get
            {
                return MessageBody.IgnoreImportErrors;
            }

            set
            {
                MessageBody.IgnoreImportErrors = value;
            }
        }

        /// <summary>
        /// Gets a representation of the message body.
        /// </summary>
        [JsonIgnore]
        private RepositoryReplicateFeedRequestBody MessageBody
        {
            get
            {
                // The body is parsed on first access and cached. While _body is non-null,
                // BodyString is not read again, so all six properties share one instance.
                if (_body == null)
                {
                    string bodyStr = BodyString;
                    // A null or empty BodyString gives a fresh body: four null strings and both
                    // flags false.
                    _body = string.IsNullOrEmpty(bodyStr) ? new RepositoryReplicateFeedRequestBody() : JsonConvert.DeserializeObject<RepositoryReplicateFeedRequestBody>(bodyStr, DefaultConverters);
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
            // Rewrites BodyBytes in place: read with DefaultConverters, written with
            // LabviewJsonConverter. Any member not among the six body properties does not survive
            // the rewrite.
            string bodyStr = Encoding.UTF8.GetString(generic.BodyBytes);
            var toConvert = JsonConvert.DeserializeObject<RepositoryReplicateFeedRequestBody>(bodyStr, DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(toConvert, LabviewJsonConverter.Instance));
        }

        /// <summary>
        /// Translate an incoming LabVIEW message into C#.
        /// </summary>
        /// <param name="generic">The message to be translated.</param>
        public static void FromLv(GenericMessage generic)
        {
            // Mirror of ToLv: read with LabviewJsonConverter, written with DefaultConverters.
            string bodyStr = Encoding.UTF8.GetString(generic.BodyBytes);
            var toConvert = JsonConvert.DeserializeObject<RepositoryReplicateFeedRequestBody>(bodyStr, LabviewJsonConverter.Instance);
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
                // InvariantCulture keeps the text independent of the thread culture, and null
                // strings print as nothing. Each of the six fields, the last included, ends in " |
                // ".
                retval += string.Format(CultureInfo.InvariantCulture, "Uri={0} | ", Uri);
                retval += string.Format(CultureInfo.InvariantCulture, "FeedName={0} | ", FeedName);
                retval += string.Format(CultureInfo.InvariantCulture, "Description={0} | ", Description);
                retval += string.Format(CultureInfo.InvariantCulture, "Platform={0} | ", Platform);
                // Booleans format as True or False. Example tail: "ShouldOverwrite=False |
                // IgnoreImportErrors=True | ".
                retval += string.Format(CultureInfo.InvariantCulture, "ShouldOverwrite={0} | ", ShouldOverwrite);
                retval += string.Format(CultureInfo.InvariantCulture, "IgnoreImportErrors={0} | ", IgnoreImportErrors);
            return retval;
        }
    }
}
