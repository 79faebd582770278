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
    /// ListFeeds
    /// </summary>
    [MessageAttribute(Name = Name)]
    public class RepositoryListFeedsRequest : RequestMessage
    {
        ///<summary>The message name</summary>
        public new const string Name = @"RepositoryListFeedsRequest";
        private const string RoutingParam = @"Repository";
        private RepositoryListFeedsRequestBody _body;

        ///<inheritdoc/>
        [JsonConstructor]
        public RepositoryListFeedsRequest(MessageHeader header, byte[] body) : base(header, body)
        {
        }

        ///<inheritdoc/>
        public RepositoryListFeedsRequest(bool omitPackageReferences) : base(Name, @"application/json", RoutingParam)
        {
            OmitPackageReferences = omitPackageReferences;
        }

        ///<inheritdoc/>
         [JsonIgnore]
        public bool OmitPackageReferences
        {
            get { return MessageBody.OmitPackageReferences; }
            set { MessageBody.OmitPackageReferences = value; }
        }

        /// <inheritdoc />
         [JsonIgnore]
        private RepositoryListFeedsRequestBody MessageBody => _body ?? (_body = string.IsNullOrEmpty(BodyString)
            ? new RepositoryListFeedsRequestBody()
            : JsonConvert.DeserializeObject<RepositoryListFeedsRequestBody>(BodyString, DefaultConverters));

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
            RepositoryListFeedsRequestBody messageBody =
                JsonConvert.DeserializeObject<RepositoryListFeedsRequestBody>(
                    Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters);

            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, LabviewJsonConverter.Instance));
        }
        /// <summary>
        /// Convert a message's body from a LabVIEW friendly json format
        /// </summary>
        /// <param name="generic">The message</param>
        public static void FromLv(GenericMessage generic)
        {
            RepositoryListFeedsRequestBody messageBody =
                JsonConvert.DeserializeObject<RepositoryListFeedsRequestBody>(
                    Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);

            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, DefaultConverters));
        }

        /// <summary> Get a representation of the message body suitable for logging. </summary>
        /// <returns> Log string</returns>
        public string GetBodyLogString()
        {
            string logString = string.Empty;
            logString += string.Format(CultureInfo.InvariantCulture, "OmitPackageReferences={0} | ", OmitPackageReferences);
            return logString;
        }
    }

    /// <inheritdoc />
    public class RepositoryListFeedsRequestBody
    {
        /// <summary>
        /// Omit package references from the response, in case only a list of feeds is required
        /// </summary>
        [JsonProperty("omitPackageReferences")]
        public bool OmitPackageReferences { get; set; }
    }
}
