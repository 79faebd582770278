/*
 * Carries the reply to a single-feed lookup over the message bus. An outgoing reply takes its
 * destination and correlation id from the caller's routing source and holds either a FeedEntry or
 * an Error, while an incoming one is rebuilt from a header and raw bytes. The payload lives in a
 * body object that MessageBody parses from BodyString on first use and caches. The Feed property
 * reads and writes that cached object, and GetMessageBodyAsBytes turns it back into UTF-8 JSON.
 * The static ToLv and FromLv rewrite a GenericMessage's bytes between the default converters and
 * the LabVIEW converter.
 */
using System;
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
    /// GetFeedById
    /// </summary>
    [MessageAttribute(Name = Name)]
    public class RepositoryGetFeedResponse : ResponseMessage
    {
        ///<summary>The message name</summary>
        public new const string Name = @"RepositoryGetFeedResponse";
        /// <summary>
        /// Cached body. It stays null until MessageBody is first read, and after that every Feed
        /// get or set works on this one instance.
        /// </summary>
        private RepositoryGetFeedResponseBody _body;

        ///<inheritdoc/>
        [JsonConstructor]
        public RepositoryGetFeedResponse(MessageHeader header, byte[] body) : base(header, body)
        {
        }

        ///<inheritdoc/>
        public RepositoryGetFeedResponse(IRoutingSource routingSource, FeedEntry feed) : base(Name, @"application/json", routingSource.ReplyTo)
        {
            // Copying the request's correlation id lets the requester match this reply to the
            // request it sent.
            CorrelationId = routingSource.CorrelationId;
            // This goes through MessageBody, which creates an empty body when BodyString is empty
            // and then stores the feed in it.
            Feed = feed;
        }

        ///<inheritdoc/>
        public RepositoryGetFeedResponse(IRoutingSource routingSource, Error error) : base(Name, @"application/json", routingSource.ReplyTo)
        {
            CorrelationId = routingSource.CorrelationId;
            // Only Error is assigned here, so the body's Feed keeps whatever a freshly created
            // body holds.
            Error = error;
        }

        ///<inheritdoc/>
        [JsonIgnore]
        public FeedEntry Feed
        {
            get { return MessageBody.Feed; }
            set { MessageBody.Feed = value; }
        }

        /// <inheritdoc />
         [JsonIgnore]
        private RepositoryGetFeedResponseBody MessageBody => _body ?? (_body = string.IsNullOrEmpty(BodyString)
            ? new RepositoryGetFeedResponseBody()
            : JsonConvert.DeserializeObject<RepositoryGetFeedResponseBody>(BodyString, DefaultConverters));

        ///<inheritdoc/>
        protected override byte[] GetMessageBodyAsBytes()
        {
            // This serializes the cached body, so a Feed assigned after construction is included
            // in the bytes sent.
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, DefaultConverters));
        }

        /// <summary>
        /// Convert a message's body to a LabVIEW friendly json format
        /// </summary>
        /// <param name="generic">The message</param>
        public static void ToLv(GenericMessage generic)
        {
            // The body is parsed with the default converters, and the next step writes the same
            // data back in LabVIEW form, replacing BodyBytes in place.
            RepositoryGetFeedResponseBody messageBody =
                JsonConvert.DeserializeObject<RepositoryGetFeedResponseBody>(
                    Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters);

            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, LabviewJsonConverter.Instance));
        }
        /// <summary>
        /// Convert a message's body from a LabVIEW friendly json format
        /// </summary>
        /// <param name="generic">The message</param>
        public static void FromLv(GenericMessage generic)
        {
            // This is the reverse of ToLv: the LabVIEW converter reads the body and the default
            // converters write it.
            RepositoryGetFeedResponseBody messageBody =
                JsonConvert.DeserializeObject<RepositoryGetFeedResponseBody>(
                    Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);

            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, DefaultConverters));
        }

        /// <summary> Get a representation of the message body suitable for logging. </summary>
        /// <returns> Log string</returns>
        public string GetBodyLogString()
        {
            string logString = string.Empty;
            // Composite formatting is used, so a null Feed gives "Feed= | " and any other value is
            // printed through its ToString.
            logString += string.Format(CultureInfo.InvariantCulture, "Feed={0} | ", Feed);
            return logString;
        }
    }
}
