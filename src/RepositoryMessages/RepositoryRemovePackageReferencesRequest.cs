using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Newtonsoft.Json;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.JsonConverters;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    /// <summary>
    /// The repository_remove_package_references_request message.
    /// </summary>
    [Message(Name = "RepositoryRemovePackageReferencesRequest")]
    public class RepositoryRemovePackageReferencesRequest : RequestMessage
    {
        /// <summary>
        /// The name of the message.
        /// </summary>
        public const string Name = "RepositoryRemovePackageReferencesRequest";

        /// <summary>
        /// The name of the message's parameter used for routing.
        /// </summary>
        private const string RoutingParam = "Repository";

        /// <summary>
        /// Backing body for the message.
        /// </summary>
        private RepositoryRemovePackageReferencesRequestBody _body;

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryRemovePackageReferencesRequest"/> class.
        /// </summary>
        /// <remarks>
        /// This constructor is used for deserializing the message.
        /// </remarks>
        /// <param name="header">The decoded header portion of the message.</param>
        /// <param name="body">The decoded body portion of the message.</param>
        [JsonConstructor]
        public RepositoryRemovePackageReferencesRequest(MessageHeader header, byte[] body)
            : base(header, body)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryRemovePackageReferencesRequest"/> class.
        /// </summary>
        /// <remarks>
        /// This constructor is used for creating the message. Can be used to create
        /// messages from a C# service to LabVIEW.
        /// </remarks>
        /// <param name="feedId">The Repository feed id.</param>
        /// <param name="packageReferences">The package references.</param>
        /// <param name="deleteIfLastReference">Whether or not the packages should be automatically deleted.</param>
        public RepositoryRemovePackageReferencesRequest(
            string feedId,
            List<string> packageReferences,
            bool deleteIfLastReference)
            : base(Name, MessageBase.JsonContentType, RoutingParam)
        {
            // Each setter writes through MessageBody. The first assignment creates or parses the
            // body, and the later two reuse that cached instance, so their order does not matter.
            FeedId = feedId;
            PackageReferences = packageReferences;
            DeleteIfLastReference = deleteIfLastReference;
        }

        /// <summary>
        /// Gets or sets the Repository feed id.
        /// </summary>
        [JsonIgnore]
        public string FeedId
        {
            get
            {
                // JsonIgnore keeps Json.NET from writing this on the message object itself. The
                // value is carried only in the body JSON.
                return MessageBody.FeedId;
            }

            set
            {
                MessageBody.FeedId = value;
            }
        }

        /// <summary>
        /// Gets or sets the package references.
        /// </summary>
        [JsonIgnore]
        public List<string> PackageReferences
        {
            get
            {
                // The getter hands back whatever list the body holds, not a snapshot. Changes made
                // through it before serialization end up in the body bytes.
                return MessageBody.PackageReferences;
            }

            set
            {
                MessageBody.PackageReferences = value;
            }
        }

        /// <summary>
        /// Gets or sets whether or not the packages should be automatically deleted.
        /// </summary>
        [JsonIgnore]
        public bool DeleteIfLastReference
        {
            get
            {
                return MessageBody.DeleteIfLastReference;
            }

            set
            {
                MessageBody.DeleteIfLastReference = value;
            }
        }

        /// <summary>
        /// Gets a representation of the message body.
        /// </summary>
        [JsonIgnore]
        private RepositoryRemovePackageReferencesRequestBody MessageBody
        {
            get
            {
                // The body is parsed lazily and cached. While _body is non-null, BodyString is not
                // consulted again.
                if (_body == null)
                {
                    string bodyStr = BodyString;
                    // A null or empty BodyString gives a freshly constructed body instead of a
                    // parse of nothing.
                    _body = string.IsNullOrEmpty(bodyStr) ? new RepositoryRemovePackageReferencesRequestBody() : JsonConvert.DeserializeObject<RepositoryRemovePackageReferencesRequestBody>(bodyStr, DefaultConverters);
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
            // This serializes the cached body, so setter changes after construction or parsing are
            // included. If nothing touched MessageBody yet, this first parses BodyString.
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
            // LabviewJsonConverter. Members with no matching property on the body class do not
            // survive the rewrite.
            string bodyStr = Encoding.UTF8.GetString(generic.BodyBytes);
            var toConvert = JsonConvert.DeserializeObject<RepositoryRemovePackageReferencesRequestBody>(bodyStr, DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(toConvert, LabviewJsonConverter.Instance));
        }

        /// <summary>
        /// Translate an incoming LabVIEW message into C#.
        /// </summary>
        /// <param name="generic">The message to be translated.</param>
        public static void FromLv(GenericMessage generic)
        {
            // Reverse of ToLv: read with LabviewJsonConverter, written with DefaultConverters.
            string bodyStr = Encoding.UTF8.GetString(generic.BodyBytes);
            var toConvert = JsonConvert.DeserializeObject<RepositoryRemovePackageReferencesRequestBody>(bodyStr, LabviewJsonConverter.Instance);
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
                // InvariantCulture keeps the output culture-independent, and a null FeedId prints
                // as nothing. Every field, the last included, ends in " | ".
                retval += string.Format(CultureInfo.InvariantCulture, "FeedId={0} | ", FeedId);
                // The list is serialized to JSON so its items show up. Passed directly,
                // string.Format would print only the List type name, and a null list logs as null.
                retval += string.Format(CultureInfo.InvariantCulture, "PackageReferences={0} | ", JsonConvert.SerializeObject(PackageReferences, DefaultConverters));
                retval += string.Format(CultureInfo.InvariantCulture, "DeleteIfLastReference={0} | ", DeleteIfLastReference);
            return retval;
        }
    }
}
