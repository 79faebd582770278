/*
 * Defines the response to a package-listing request. It carries either a list of package entries
 * or an error, and it is addressed to the requester's ReplyTo with the request's correlation id.
 * The body lives in a lazily built RepositoryListPackagesResponseBody: it is parsed from
 * BodyString on first access, or created empty when there is no body text. Packages reads and
 * writes through that cached object, and GetMessageBodyAsBytes serializes it. ToLv and FromLv
 * rewrite a generic message's raw bytes between the default JSON converters and the LabVIEW
 * converter without building this message type.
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
    /// ListPackages
    /// </summary>
    [MessageAttribute(Name = Name)]
    public class RepositoryListPackagesResponse : ResponseMessage
    {
        ///<summary>The message name</summary>
        public new const string Name = @"RepositoryListPackagesResponse";
        /// <summary>
        /// Cached body, null until MessageBody is first read; after that, edits live here and are
        /// not written back into BodyString.
        /// </summary>
        private RepositoryListPackagesResponseBody _body;

        ///<inheritdoc/>
        [JsonConstructor]
        public RepositoryListPackagesResponse(MessageHeader header, byte[] body) : base(header, body)
        {
        }

        ///<inheritdoc/>
        public RepositoryListPackagesResponse(IRoutingSource routingSource, List<PackageEntry> packages) : base(Name, @"application/json", routingSource.ReplyTo)
        {
            // Copying the request's correlation id lets the requester match this reply to the
            // request it sent.
            CorrelationId = routingSource.CorrelationId;
            // Assigning through the property stores the list in the cached body object that is
            // later serialized.
            Packages = packages;
        }

        ///<inheritdoc/>
        public RepositoryListPackagesResponse(IRoutingSource routingSource, Error error) : base(Name, @"application/json", routingSource.ReplyTo)
        {
            CorrelationId = routingSource.CorrelationId;
            // This constructor never sets Packages, so an error reply carries only what the base
            // message holds for the error.
            Error = error;
        }

        ///<inheritdoc/>
        [JsonIgnore]
        public List<PackageEntry> Packages
        {
            // The first read triggers MessageBody, which parses BodyString once and caches the
            // result.
            get { return MessageBody.Packages; }
            set { MessageBody.Packages = value; }
        }

        /// <inheritdoc />
         [JsonIgnore]
        private RepositoryListPackagesResponseBody MessageBody => _body ?? (_body = string.IsNullOrEmpty(BodyString)
            ? new RepositoryListPackagesResponseBody()
            : JsonConvert.DeserializeObject<RepositoryListPackagesResponseBody>(BodyString, DefaultConverters));

        ///<inheritdoc/>
        protected override byte[] GetMessageBodyAsBytes()
        {
            // Serializes the cached body, so any Packages assignment made after construction is
            // included in the sent bytes.
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, DefaultConverters));
        }

        /// <summary>
        /// Convert a message's body to a LabVIEW friendly json format
        /// </summary>
        /// <param name="generic">The message</param>
        public static void ToLv(GenericMessage generic)
        {
            RepositoryListPackagesResponseBody messageBody =
                JsonConvert.DeserializeObject<RepositoryListPackagesResponseBody>(
                    Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters);

            // The generic message is changed in place; its bytes now hold the LabVIEW-format JSON.
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, LabviewJsonConverter.Instance));
        }
        /// <summary>
        /// Convert a message's body from a LabVIEW friendly json format
        /// </summary>
        /// <param name="generic">The message</param>
        public static void FromLv(GenericMessage generic)
        {
            RepositoryListPackagesResponseBody messageBody =
                JsonConvert.DeserializeObject<RepositoryListPackagesResponseBody>(
                    Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);

            // Inverse of ToLv: reads LabVIEW-format JSON and writes it back using the default
            // converters.
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, DefaultConverters));
        }

        /// <summary> Get a representation of the message body suitable for logging. </summary>
        /// <returns> Log string</returns>
        public string GetBodyLogString()
        {
            string logString = string.Empty;
            // The whole list is serialized as JSON, so a null list is logged as "Packages=null |
            // ".
            logString += string.Format(CultureInfo.InvariantCulture, "Packages={0} | ", JsonConvert.SerializeObject(Packages, DefaultConverters));
            return logString;
        }
    }

    /// <inheritdoc />
    public class RepositoryListPackagesResponseBody
    {
        /// <summary>
        /// A list of packages
        /// </summary>
        [JsonProperty("packages")]
        public List<PackageEntry> Packages { get; set; }
    }
}
