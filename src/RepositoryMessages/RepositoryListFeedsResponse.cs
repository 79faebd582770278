/*
 * Carries the reply to a list-feeds request. The payload is a list of FeedEntry under the JSON
 * property "feeds", which is defined by the body class below. An outgoing reply is created with
 * the requester's reply address and correlation id plus either the feed list or an Error. A
 * received reply is built from a header and bytes. The Feeds property works on a body object that
 * MessageBody creates or parses on first access and then caches, and GetMessageBodyAsBytes
 * serializes that object. The static ToLv and FromLv convert raw GenericMessage bytes between
 * default JSON and the LabVIEW format.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using NationalInstruments;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using NationalInstruments.Skyline.MessageBus.JsonConverters;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    /// <summary>
    /// ListFeeds
    /// </summary>
    [MessageAttribute(Name = Name)]
    public class RepositoryListFeedsResponse : ResponseMessage
    {
        ///<summary>The message name</summary>
        public new const string Name = @"RepositoryListFeedsResponse";
        /// <summary>
        /// Lazily filled cache of the body. Because Feeds and serialization both go through it, a
        /// value set on Feeds is exactly what gets sent.
        /// </summary>
        private RepositoryListFeedsResponseBody _body;

        ///<inheritdoc/>
        [JsonConstructor]
        public RepositoryListFeedsResponse(MessageHeader header, byte[] body) : base(header, body)
        {
        }

        ///<inheritdoc/>
        public RepositoryListFeedsResponse(IRoutingSource routingSource, List<FeedEntry> feeds) : base(Name, @"application/json", routingSource.ReplyTo)
        {
            // This ties the reply to the original request through its correlation id. The
            // destination comes from ReplyTo in the base constructor call.
            CorrelationId = routingSource.CorrelationId;
            // Assigning Feeds goes through MessageBody, so the body is created at this point and
            // then holds the given list reference.
            Feeds = feeds;
        }

        ///<inheritdoc/>
        public RepositoryListFeedsResponse(IRoutingSource routingSource, Error error) : base(Name, @"application/json", routingSource.ReplyTo)
        {
            CorrelationId = routingSource.CorrelationId;
            // Error replies leave Feeds unset, so it stays null in the body.
            Error = error;
        }

        ///<inheritdoc/>
        [JsonIgnore]
        public List<FeedEntry> Feeds
        {
            // On an incoming message, the first read here deserializes BodyString with the default
            // converters and then reuses the result.
            get { return MessageBody.Feeds; }
            set { MessageBody.Feeds = value; }
        }

        /// <inheritdoc />
         [JsonIgnore]
        private RepositoryListFeedsResponseBody MessageBody => _body ?? (_body = string.IsNullOrEmpty(BodyString)
            ? new RepositoryListFeedsResponseBody()
            : JsonConvert.DeserializeObject<RepositoryListFeedsResponseBody>(BodyString, DefaultConverters));

        ///<inheritdoc/>
        protected override byte[] GetMessageBodyAsBytes()
        {
            // UTF-8 JSON of the cached body, for example {"feeds":[...]} when a list was provided.
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, DefaultConverters));
        }

        /// <summary>
        /// Convert a message's body to a LabVIEW friendly json format
        /// </summary>
        /// <param name="generic">The message</param>
        public static void ToLv(GenericMessage generic)
        {
            // The body is parsed from default-format UTF-8 JSON, and the next line replaces
            // BodyBytes with the LabVIEW-converter output.
            RepositoryListFeedsResponseBody messageBody =
                JsonConvert.DeserializeObject<RepositoryListFeedsResponseBody>(
                    Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters);

            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, LabviewJsonConverter.Instance));
        }
        /// <summary>
        /// Convert a message's body from a LabVIEW friendly json format
        /// </summary>
        /// <param name="generic">The message</param>
        public static void FromLv(GenericMessage generic)
        {
            // The LabVIEW-converter JSON is parsed first, then BodyBytes is replaced with
            // default-converter JSON.
            RepositoryListFeedsResponseBody messageBody =
                JsonConvert.DeserializeObject<RepositoryListFeedsResponseBody>(
                    Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);

            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, DefaultConverters));
        }

        /// <summary> Get a representation of the message body suitable for logging. </summary>
        /// <returns> Log string</returns>
        public string GetBodyLogString()
        {
            string logString = string.Empty;
            // String.Format prints a null Feeds as "Feeds= | " and otherwise uses the list's
            // ToString.
            logString += string.Format(CultureInfo.InvariantCulture, "Feeds={0} | ", Feeds);
            return logString;
        }
    }

    /// <inheritdoc />
    public class RepositoryListFeedsResponseBody
    {
        /// <summary>
        /// List of available feeds
        /// </summary>
        [JsonProperty("feeds")]
        public List<FeedEntry> Feeds { get; set; }
    }
}
