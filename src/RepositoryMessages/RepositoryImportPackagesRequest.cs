/*
 * Carries a request to import packages into a feed. The body holds a feed id, a list of import
 * descriptors and two flags. The public properties read and write one cached body object, which is
 * parsed from BodyString the first time it is needed. GetMessageBodyAsBytes writes that same
 * object back out as UTF-8 JSON, so any property edits are what gets sent. The static ToLv and
 * FromLv methods rewrite a GenericMessage's body bytes in place, converting between the default
 * JSON converters and the LabVIEW converter.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Newtonsoft.Json;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.JsonConverters;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    /// <summary>
    /// Class representing messages to repository.import_packages
    /// </summary>
    [Message(Name = Name)]
    public class RepositoryImportPackagesRequest : RequestMessage
    {
        /// <summary>
        /// Message name
        /// </summary>
        public const string Name = "RepositoryImportPackagesRequest";

        /// <summary>
        /// The parameter used to route this message
        /// </summary>
        private const string RoutingParam = "Repository";

        /// <summary>
        /// Stays null until MessageBody is first read. After that, all property reads and writes go
        /// to this one object, and BodyString is not parsed again.
        /// </summary>
        private RepositoryImportPackagesRequestBody _body;

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryImportPackagesRequest"/> class.
        /// </summary>
        /// <param name="header">The message header</param>
        /// <param name="body">The message body</param>
        [JsonConstructor]
        public RepositoryImportPackagesRequest(MessageHeader header, byte[] body) : base(header, body)
        {
        }

        /// <summary>
        /// Builds an outgoing request routed by RoutingParam. Each assignment below goes through
        /// MessageBody, so the first one creates the cached body.
        /// </summary>
        public RepositoryImportPackagesRequest(string feedId, List<PackageImportDescriptor> packageImportDescriptors, bool shouldOverwrite, bool ignoreImportErrors) : base(Name, "application/json", RoutingParam)
        {
            FeedId = feedId;
            PackageImportDescriptors = packageImportDescriptors;
            ShouldOverwrite = shouldOverwrite;
            IgnoreImportErrors = ignoreImportErrors;
        }

        /// <summary>
        /// JsonIgnore keeps these forwarding properties out of the message's own JSON. Their values
        /// reach the wire only through GetMessageBodyAsBytes.
        /// </summary>
        [JsonIgnore]
        public string FeedId { get { return MessageBody.FeedId; } set { MessageBody.FeedId = value; } }

        [JsonIgnore]
        public List<PackageImportDescriptor> PackageImportDescriptors { get { return MessageBody.PackageImportDescriptors; } set { MessageBody.PackageImportDescriptors = value; } }

        [JsonIgnore]
        public bool ShouldOverwrite { get { return MessageBody.ShouldOverwrite; } set { MessageBody.ShouldOverwrite = value; } }

        [JsonIgnore]
        public bool IgnoreImportErrors { get { return MessageBody.IgnoreImportErrors; } set { MessageBody.IgnoreImportErrors = value; } }

        [JsonIgnore]
        private RepositoryImportPackagesRequestBody MessageBody {
            get {
                // Parsing happens once: a later change to BodyString is not seen, because _body is
                // already set.
                if (_body == null)
                {
                    var bodyString = BodyString;
                    // A null or empty body string gives a fresh body instead of a parse call.
                    _body = string.IsNullOrEmpty(bodyString) ? new RepositoryImportPackagesRequestBody() : (JsonConvert.DeserializeObject<RepositoryImportPackagesRequestBody>(bodyString, DefaultConverters));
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
            // Reads the bytes with the default converters, then re-serializes them with the
            // LabVIEW converter. FromLv does the reverse, so the two should be applied in matching
            // order.
            var body = JsonConvert.DeserializeObject<RepositoryImportPackagesRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, LabviewJsonConverter.Instance));
        }

        /// <inheritdoc/>
        public static void FromLv(GenericMessage generic)
        {
            var body = JsonConvert.DeserializeObject<RepositoryImportPackagesRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, DefaultConverters));
        }

        /// <summary>
        /// Returns a string representing the message body for logging
        /// </summary>
        /// <returns>Returns a string containing all relevant information about the message body</returns>
        public string GetBodyLogString()
        {
            // With FeedId "f1" and both flags false, this gives "FeedId=f1 |
            // PackageImportDescriptors=… | ShouldOverwrite=False | IgnoreImportErrors=False | ",
            // including the trailing separator.
            var logString =  string.Empty;
            logString += string.Format(CultureInfo.InvariantCulture, "FeedId={0} | ", FeedId);
            logString += string.Format(CultureInfo.InvariantCulture, "PackageImportDescriptors={0} | ", PackageImportDescriptors);
            logString += string.Format(CultureInfo.InvariantCulture, "ShouldOverwrite={0} | ", ShouldOverwrite);
            logString += string.Format(CultureInfo.InvariantCulture, "IgnoreImportErrors={0} | ", IgnoreImportErrors);
            return logString;
        }
    }
}
