/*
 * Carries the reply to a request for the packages in one feed. The body class at the end of the
 * file maps a single "packages" JSON property. Outgoing replies are built from the requester's
 * routing source together with either the package list or an Error. Incoming replies are built
 * from a header and raw bytes and are decoded lazily. Packages reads through to a body that is
 * parsed once from BodyString and kept in _body. GetMessageBodyAsBytes serializes that same
 * object. ToLv and FromLv re-encode a GenericMessage's body between the default JSON form and the
 * LabVIEW form without creating a typed message.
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
    /// ListFeedPackages
    /// </summary>
    [MessageAttribute(Name = Name)]
    public class RepositoryListFeedPackagesResponse : ResponseMessage
    {
        ///<summary>The message name</summary>
        public new const string Name = @"RepositoryListFeedPackagesResponse";
        /// <summary>
        /// Holds the parsed or newly created body. It is null until MessageBody is first read, and
        /// from then on all property access shares it.
        /// </summary>
        private RepositoryListFeedPackagesResponseBody _body;

        ///<inheritdoc/>
        [JsonConstructor]
        public RepositoryListFeedPackagesResponse(MessageHeader header, byte[] body) : base(header, body)
        {
        }

        ///<inheritdoc/>
        public RepositoryListFeedPackagesResponse(IRoutingSource routingSource, List<PackageEntry> packages) : base(Name, @"application/json", routingSource.ReplyTo)
        {
            // The reply is addressed to routingSource.ReplyTo in the base call, and the
            // correlation id is copied so the caller can pair it with its request.
            CorrelationId = routingSource.CorrelationId;
            // The list reference itself is stored in the body, so later changes to the caller's
            // list show up when the message is serialized.
            Packages = packages;
        }

        ///<inheritdoc/>
        public RepositoryListFeedPackagesResponse(IRoutingSource routingSource, Error error) : base(Name, @"application/json", routingSource.ReplyTo)
        {
            CorrelationId = routingSource.CorrelationId;
            // Packages is never assigned on the error path, so it stays null because the body
            // property has no initializer.
            Error = error;
        }

        ///<inheritdoc/>
        [JsonIgnore]
        public List<PackageEntry> Packages
        {
            // Reading this property on an incoming message triggers the one-time parse of
            // BodyString.
            get { return MessageBody.Packages; }
            set { MessageBody.Packages = value; }
        }

        /// <inheritdoc />
         [JsonIgnore]
        private RepositoryListFeedPackagesResponseBody MessageBody => _body ?? (_body = string.IsNullOrEmpty(BodyString)
            ? new RepositoryListFeedPackagesResponseBody()
            : JsonConvert.DeserializeObject<RepositoryListFeedPackagesResponseBody>(BodyString, DefaultConverters));

        ///<inheritdoc/>
        protected override byte[] GetMessageBodyAsBytes()
        {
            // The cached body is written with the default converters, for example
            // {"packages":[...]}, or "packages": null when the list was never set.
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, DefaultConverters));
        }

        /// <summary>
        /// Convert a message's body to a LabVIEW friendly json format
        /// </summary>
        /// <param name="generic">The message</param>
        public static void ToLv(GenericMessage generic)
        {
            // Default-format bytes are decoded as UTF-8 and parsed. The next line then overwrites
            // BodyBytes with the LabVIEW-converter serialization.
            RepositoryListFeedPackagesResponseBody messageBody =
                JsonConvert.DeserializeObject<RepositoryListFeedPackagesResponseBody>(
                    Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters);

            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, LabviewJsonConverter.Instance));
        }
        /// <summary>
        /// Convert a message's body from a LabVIEW friendly json format
        /// </summary>
        /// <param name="generic">The message</param>
        public static void FromLv(GenericMessage generic)
        {
            RepositoryListFeedPackagesResponseBody messageBody =
                JsonConvert.DeserializeObject<RepositoryListFeedPackagesResponseBody>(
                    Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);

            // The body is parsed with the LabVIEW converter and written back with the default
            // converters, which is the opposite direction to ToLv.
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, DefaultConverters));
        }

        /// <summary> Get a representation of the message body suitable for logging. </summary>
        /// <returns> Log string</returns>
        public string GetBodyLogString()
        {
            string logString = string.Empty;
            // The list is passed straight to string.Format, so null yields "Packages= | " and
            // otherwise the list's own ToString text is used.
            logString += string.Format(CultureInfo.InvariantCulture, "Packages={0} | ", Packages);
            return logString;
        }
    }

    /// <inheritdoc />
    public class RepositoryListFeedPackagesResponseBody
    {
        /// <summary>
        /// List of packages in the requested feed
        /// </summary>
        [JsonProperty("packages")]
        public List<PackageEntry> Packages { get; set; }
    }
}
