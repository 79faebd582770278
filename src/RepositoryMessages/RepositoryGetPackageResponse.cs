using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using MB = NationalInstruments.Skyline.MessageBus;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
public class RepositoryGetPackageResponseBody
    {
        
        /// <summary>
        /// Gets or sets the package.
        /// </summary>
        [JsonProperty("package")]
        public PackageEntry Package { get; set; }
    }

    /// <summary>
    /// Get package response message
    /// </summary>
    [MB.Message(Name = "RepositoryGetPackageResponse")]
    public class RepositoryGetPackageResponse : MB.ResponseMessage
    {
        /// <summary>
        /// The message name.
        /// </summary>
        public new const string Name = "RepositoryGetPackageResponse";

        private RepositoryGetPackageResponseBody _body;

        /// <summary>
        /// Constructor used for deserializing incoming messages.
        /// </summary>
        /// <param name="header">Message header.</param>
        /// <param name="body">Body for message.</param>
        [JsonConstructor]
        public RepositoryGetPackageResponse(MB.MessageHeader header, byte[] body)
            : base(header, body)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryGetPackageResponse" /> class.
        /// </summary>
        /// <param name="routingSource">The routing source of the incoming reuqest message.</param>
        /// <param name="package">Package being returned.</param>
        public RepositoryGetPackageResponse(MB.Interfaces.IRoutingSource routingSource, PackageEntry package)
            : base(Name, MB.MessageBase.MimeTypes.Json, routingSource.ReplyTo)
        {

            CorrelationId = routingSource.CorrelationId;
            Package = package;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryGetPackageResponse" /> class.
        /// </summary>
        /// <param name="routingSource">The routing source of the incoming reuqest message.</param>
        /// <param name="error">Error object that describes the error condition.</param>
        public RepositoryGetPackageResponse(MB.Interfaces.IRoutingSource routingSource, MB.Error error)
            : base(Name, MB.MessageBase.MimeTypes.Json, routingSource.ReplyTo)
        {

            CorrelationId = routingSource.CorrelationId;
            Error = error;
        }

        /// <summary>
        /// Gets or sets the package.
        /// </summary>
        [JsonIgnore]
        public PackageEntry Package
        {

            get { return MessageBody.Package; }
            set { MessageBody.Package = value; }
        }

        [JsonIgnore]
        private RepositoryGetPackageResponseBody MessageBody
        {

            get
            {
                if (_body == null)
                {
                    string instr = BodyString;
                    if (string.IsNullOrEmpty(instr))
                    {
                        _body = new RepositoryGetPackageResponseBody();
                    }
                    else
                    {
                        _body = JsonConvert.DeserializeObject<RepositoryGetPackageResponseBody>(instr, DefaultConverters);
                    }
                }

                return _body;
            }
        }

        /// <summary>
        /// Gets the messagebody as bytes.
        /// </summary>
        /// <returns>Array of bytes that contains body.</returns>
        protected override byte[] GetMessageBodyAsBytes()
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, DefaultConverters));
        }

        /// <summary>
        /// Sets up conversion from root to lv. Message must supply this.
        /// </summary>
        /// <param name="generic">Generic message that received the conversion</param>
        public static void ToLv(MB.GenericMessage generic)
        {

            RepositoryGetPackageResponseBody messageBody = JsonConvert.DeserializeObject<RepositoryGetPackageResponseBody>(Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, MB.JsonConverters.LabviewJsonConverter.Instance));
        }

        /// <summary>
        /// Sets up conversion from lv to root. Message must supply this.
        /// </summary>
        /// <param name="generic">Generic message that received the conversion</param>
        public static void FromLv(MB.GenericMessage generic)
        {

            RepositoryGetPackageResponseBody messageBody = JsonConvert.DeserializeObject<RepositoryGetPackageResponseBody>(Encoding.UTF8.GetString(generic.BodyBytes), MB.JsonConverters.LabviewJsonConverter.Instance);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, DefaultConverters));
        }

        /// <summary>
        /// Gets stringified message for logging
        /// </summary>
        /// <returns>String version of the body.</returns>
        public string GetBodyLogString()
        {

            var retVal = string.Empty;
            retVal += string.Format(CultureInfo.InvariantCulture, "Package={0} | ", Package);
            return retVal;
        }
    }
}
