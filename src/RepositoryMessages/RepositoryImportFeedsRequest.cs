/*
 * Carries a request to the Repository route to import feeds into a target feed, listing source
 * feed URIs and ids plus three boolean options in a JSON body. Six public properties forward to
 * one lazily built body object, which is parsed from the received body text or created empty.
 * GetMessageBodyAsBytes serializes that object to UTF-8 JSON. ToLv and FromLv rewrite a
 * GenericMessage's body bytes between the default and LabVIEW JSON converter formats, and
 * GetBodyLogString renders the fields for logging.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using NationalInstruments.Skyline.MessageBus.JsonConverters;
using Newtonsoft.Json;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    [Message(Name = "RepositoryImportFeedsRequest")]
    public class RepositoryImportFeedsRequest : RequestMessage
    {
        public const string Name = "RepositoryImportFeedsRequest";

        /// <summary>
        /// Null until MessageBody is first read; after that, every property getter and setter
        /// shares this instance.
        /// </summary>
        private RepositoryImportFeedsRequestBody _body;

        /// <summary>
        /// Route name handed to the base by the outgoing constructor.
        /// </summary>
        private const string RoutingParam = "Repository";

        [JsonConstructor]
        public RepositoryImportFeedsRequest(MessageHeader header, byte[] body)
            : base(header, body)
        {
            
        }

        /// <summary>
        /// All six arguments are stored in the order given; the first assignment creates the body
        /// object through MessageBody.
        /// </summary>
        public RepositoryImportFeedsRequest(string targetFeedId, List<string> feedUris, List<string> feedIds, bool shouldOverwrite, bool shouldCleanSourceFeeds, bool ignoreImportErrors)
            :base(Name, "application/json", RoutingParam)
        {
            TargetFeedId = targetFeedId;
            FeedUris = feedUris;
            FeedIds = feedIds;
            ShouldOverwrite = shouldOverwrite;
            ShouldCleanSourceFeeds = shouldCleanSourceFeeds;
            IgnoreImportErrors = ignoreImportErrors;
        }
        
        [JsonIgnore]
        public string TargetFeedId
        {
            get { return MessageBody.TargetFeedId; }
            set { MessageBody.TargetFeedId = value; }
        }
        [JsonIgnore]
        public List<string> FeedUris
        {
            get { return MessageBody.FeedUris; }
            set { MessageBody.FeedUris = value; }
        }
        [JsonIgnore]
        public List<string> FeedIds
        {
            get { return MessageBody.FeedIds; }
            set { MessageBody.FeedIds = value; }
        }
        /// <summary>
        /// Booleans in an empty body default to false, so a received message whose text lacks these
        /// elements reads them as false.
        /// </summary>
        [JsonIgnore]
        public bool ShouldOverwrite
        {
            get { return MessageBody.ShouldOverwrite; }
            set { MessageBody.ShouldOverwrite = value; }
        }
        [JsonIgnore]
        public bool ShouldCleanSourceFeeds
        {
            get { return MessageBody.ShouldCleanSourceFeeds; }
            set { MessageBody.ShouldCleanSourceFeeds = value; }
        }
        [JsonIgnore]
        public bool IgnoreImportErrors
        {
            get { return MessageBody.IgnoreImportErrors; }
            set { MessageBody.IgnoreImportErrors = value; }
        }

        [JsonIgnore]
        private RepositoryImportFeedsRequestBody MessageBody
        {
            get
            {
                // Only the first read parses BodyString; if it is null or empty, the lists and
                // TargetFeedId read as null and the booleans as false.
                if (_body == null)
                {
                    var body = BodyString;
                    _body = String.IsNullOrEmpty(body) ? new RepositoryImportFeedsRequestBody() :
                                           JsonConvert.DeserializeObject<RepositoryImportFeedsRequestBody>(body, DefaultConverters);
                }
                return _body;
            }
        }

        /// <summary>
        /// Serializes the cached body, so property changes made after construction or after parsing
        /// are reflected in the bytes returned.
        /// </summary>
        protected override byte[] GetMessageBodyAsBytes()
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, DefaultConverters));
        }

        public static void ToLv(GenericMessage generic)
        {
            // Parses with DefaultConverters, re-serializes with LabviewJsonConverter and
            // overwrites BodyBytes in place; FromLv reverses the two converters.
            var body = JsonConvert.DeserializeObject<RepositoryImportFeedsRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, LabviewJsonConverter.Instance));
        }

        public static void FromLv(GenericMessage generic)
        {
            var body = JsonConvert.DeserializeObject<RepositoryImportFeedsRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, DefaultConverters));
        }

        public string GetBodyLogString()
        {
            var logString = string.Empty;

            // Fields are appended in declaration order, each as 'name=value | ', with a trailing
            // separator after the last one.
            logString += string.Format(CultureInfo.InvariantCulture, "TargetFeedId={0} | ", TargetFeedId);
            logString += string.Format(CultureInfo.InvariantCulture, "FeedUris={0} | ", FeedUris);
            logString += string.Format(CultureInfo.InvariantCulture, "FeedIds={0} | ", FeedIds);
            // Booleans are formatted with the invariant culture, so true gives
            // "ShouldOverwrite=True | ".
            logString += string.Format(CultureInfo.InvariantCulture, "ShouldOverwrite={0} | ", ShouldOverwrite);
            logString += string.Format(CultureInfo.InvariantCulture, "ShouldCleanSourceFeeds={0} | ", ShouldCleanSourceFeeds);
            logString += string.Format(CultureInfo.InvariantCulture, "IgnoreImportErrors={0} | ", IgnoreImportErrors);

            return logString;
        }
    }

    /// <summary>
    /// Maps each of the six fields to a camel-case JSON element name through JsonProperty, for
    /// example TargetFeedId to "targetFeedId".
    /// </summary>
    public class RepositoryImportFeedsRequestBody
    {
        /// <summary>
        /// JSON element nameof(RepositoryImportFeedsRequestBody.TargetFeedId)
        /// </summary>
        [JsonProperty("targetFeedId")]
        public string TargetFeedId { get; set; }

        /// <summary>
        /// JSON element nameof(RepositoryImportFeedsRequestBody.FeedUris)
        /// </summary>
        [JsonProperty("feedUris")]
        public List<string> FeedUris { get; set; }

        /// <summary>
        /// JSON element nameof(RepositoryImportFeedsRequestBody.FeedIds)
        /// </summary>
        [JsonProperty("feedIds")]
        public List<string> FeedIds { get; set; }

        /// <summary>
        /// JSON element nameof(RepositoryImportFeedsRequestBody.ShouldOverwrite)
        /// </summary>
        [JsonProperty("shouldOverwrite")]
        public bool ShouldOverwrite { get; set; }

        /// <summary>
        /// JSON element nameof(RepositoryImportFeedsRequestBody.ShouldCleanSourceFeeds)
        /// </summary>
        [JsonProperty("shouldCleanSourceFeeds")]
        public bool ShouldCleanSourceFeeds { get; set; }

        /// <summary>
        /// JSON element nameof(RepositoryImportFeedsRequestBody.IgnoreImportErrors)
        /// </summary>
        [JsonProperty("ignoreImportErrors")]
        public bool IgnoreImportErrors { get; set; }
    }
} 
