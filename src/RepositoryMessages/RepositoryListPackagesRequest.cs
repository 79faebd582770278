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
    /// ListPackages
    /// </summary>
    [MessageAttribute(Name = Name)]
    public class RepositoryListPackagesRequest : RequestMessage
    {
        ///<summary>The message name</summary>
        public new const string Name = @"RepositoryListPackagesRequest";
        private const string RoutingParam = @"Repository";
        private RepositoryListPackagesRequestBody _body;

        ///<inheritdoc/>
        [JsonConstructor]
        public RepositoryListPackagesRequest(MessageHeader header, byte[] body) : base(header, body)
        {
        }

        ///<inheritdoc/>
        public RepositoryListPackagesRequest(bool returnUnreferencedOnly, bool omitFeedReferences, bool omitAttributes) : base(Name, @"application/json", RoutingParam)
        {
            ReturnUnreferencedOnly = returnUnreferencedOnly;
            OmitFeedReferences = omitFeedReferences;
            OmitAttributes = omitAttributes;
        }

        ///<inheritdoc/>
         [JsonIgnore]
        public bool ReturnUnreferencedOnly
        {
            get { return MessageBody.ReturnUnreferencedOnly; }
            set { MessageBody.ReturnUnreferencedOnly = value; }
        }

        ///<inheritdoc/>
         [JsonIgnore]
        public bool OmitFeedReferences
        {
            get { return MessageBody.OmitFeedReferences; }
            set { MessageBody.OmitFeedReferences = value; }
        }

        ///<inheritdoc/>
         [JsonIgnore]
        public bool OmitAttributes
        {
            get { return MessageBody.OmitAttributes; }
            set { MessageBody.OmitAttributes = value; }
        }

        /// <inheritdoc />
         [JsonIgnore]
        private RepositoryListPackagesRequestBody MessageBody => _body ?? (_body = string.IsNullOrEmpty(BodyString)
            ? new RepositoryListPackagesRequestBody()
            : JsonConvert.DeserializeObject<RepositoryListPackagesRequestBody>(BodyString, DefaultConverters));

        ///<inheritdoc/>
        protected override byte[] GetMessageBodyAsBytes()
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, DefaultConverters));
        }

        /// <summary>
        /// Convert a message's body to a LabVIEW friendly json format
        /// </summary>
        /// <param name="generic">The message</param>
        public static void ToLv(GenericMessage generic)
        {
            RepositoryListPackagesRequestBody messageBody =
                JsonConvert.DeserializeObject<RepositoryListPackagesRequestBody>(
                    Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters);

            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, LabviewJsonConverter.Instance));
        }
        /// <summary>
        /// Convert a message's body from a LabVIEW friendly json format
        /// </summary>
        /// <param name="generic">The message</param>
        public static void FromLv(GenericMessage generic)
        {
            RepositoryListPackagesRequestBody messageBody =
                JsonConvert.DeserializeObject<RepositoryListPackagesRequestBody>(
                    Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);

            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, DefaultConverters));
        }

        /// <summary> Get a representation of the message body suitable for logging. </summary>
        /// <returns> Log string</returns>
        public string GetBodyLogString()
        {
            string logString = string.Empty;
            logString += string.Format(CultureInfo.InvariantCulture, "ReturnUnreferencedOnly={0} | ", ReturnUnreferencedOnly);
            logString += string.Format(CultureInfo.InvariantCulture, "OmitFeedReferences={0} | ", OmitFeedReferences);
            logString += string.Format(CultureInfo.InvariantCulture, "OmitAttributes={0} | ", OmitAttributes);
            return logString;
        }
    }

    /// <inheritdoc />
    public class RepositoryListPackagesRequestBody
    {
        /// <summary>
        /// Only list packages that do not belong to any feed
        /// </summary>
        [JsonProperty("returnUnreferencedOnly")]
        public bool ReturnUnreferencedOnly { get; set; }
        /// <summary>
        /// Do not list feed references, in case only package is required
        /// </summary>
        [JsonProperty("omitFeedReferences")]
        public bool OmitFeedReferences { get; set; }
        /// <summary>
        /// Omit attributes from the response, in case only basic package info is required
        /// </summary>
        [JsonProperty("omitAttributes")]
        public bool OmitAttributes { get; set; }
    }
}
