/*
 * Carries a request to the Repository route to check a feed for updates, holding a feed id and a
 * package source list in a JSON body. Properties read and write one lazily built body object,
 * which is parsed from the received body text or created empty. GetMessageBodyAsBytes serializes
 * that same object back to UTF-8 JSON. ToLv and FromLv rewrite a GenericMessage's body bytes
 * between the default and LabVIEW JSON converter formats.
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
    [Message(Name = "RepositoryCheckForUpdatesRequest")]
    public class RepositoryCheckForUpdatesRequest : RequestMessage
    {
        /// <summary>
        /// Also passed to the base as the message name by the outgoing constructor.
        /// </summary>
        public const string Name = "RepositoryCheckForUpdatesRequest";

        /// <summary>
        /// Null until MessageBody is first read; after that, every property reads and writes this
        /// one instance.
        /// </summary>
        private RepositoryCheckForUpdatesRequestBody _body;

        private const string RoutingParam = "Repository";

        [JsonConstructor]
        public RepositoryCheckForUpdatesRequest(MessageHeader header, byte[] body)
            : base(header, body)
        {
            
        }

        /// <summary>
        /// Each assignment goes through MessageBody, so the first one creates the body object that
        /// is later serialized.
        /// </summary>
        public RepositoryCheckForUpdatesRequest(string feedId, List<string> packageSources)
            :base(Name, "application/json", RoutingParam)
        {
            FeedId = feedId;
            PackageSources = packageSources;
        }
        
        [JsonIgnore]
        public string FeedId
        {
            get { return MessageBody.FeedId; }
            set { MessageBody.FeedId = value; }
        }
        [JsonIgnore]
        public List<string> PackageSources
        {
            get { return MessageBody.PackageSources; }
            set { MessageBody.PackageSources = value; }
        }

        [JsonIgnore]
        private RepositoryCheckForUpdatesRequestBody MessageBody
        {
            get
            {
                // The body text is parsed only once; a null or empty BodyString yields an empty
                // body whose fields read as null.
                if (_body == null)
                {
                    var body = BodyString;
                    _body = String.IsNullOrEmpty(body) ? new RepositoryCheckForUpdatesRequestBody() :
                                           JsonConvert.DeserializeObject<RepositoryCheckForUpdatesRequestBody>(body, DefaultConverters);
                }
                return _body;
            }
        }

        protected override byte[] GetMessageBodyAsBytes()
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, DefaultConverters));
        }

        public static void ToLv(GenericMessage generic)
        {
            // Decodes with DefaultConverters, re-encodes with the LabVIEW converter and replaces
            // BodyBytes in place; FromLv does the reverse.
            var body = JsonConvert.DeserializeObject<RepositoryCheckForUpdatesRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, LabviewJsonConverter.Instance));
        }

        public static void FromLv(GenericMessage generic)
        {
            var body = JsonConvert.DeserializeObject<RepositoryCheckForUpdatesRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, DefaultConverters));
        }

        public string GetBodyLogString()
        {
            var logString = string.Empty;

            // Each field is appended as 'name=value | ', so FeedId "abc" gives "FeedId=abc | ".
            logString += string.Format(CultureInfo.InvariantCulture, "FeedId={0} | ", FeedId);
            logString += string.Format(CultureInfo.InvariantCulture, "PackageSources={0} | ", PackageSources);

            return logString;
        }
    }

    public class RepositoryCheckForUpdatesRequestBody
    {
        /// <summary>
        /// JSON element nameof(RepositoryCheckForUpdatesRequestBody.FeedId)
        /// </summary>
        [JsonProperty("feedId")]
        public string FeedId { get; set; }

        /// <summary>
        /// JSON element nameof(RepositoryCheckForUpdatesRequestBody.PackageSources)
        /// </summary>
        [JsonProperty("packageSources")]
        public List<string> PackageSources { get; set; }
    }
} 
