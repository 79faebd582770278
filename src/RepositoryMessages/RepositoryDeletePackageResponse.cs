using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using MB = NationalInstruments.Skyline.MessageBus;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
public class RepositoryDeletePackageResponseBody
    {
        
        /// <summary>
        /// Gets or sets the jobId returned from the delete package response.
        /// </summary>
        [JsonProperty("jobId")]
        public string JobId { get; set; }
    }

    /// <summary>
    /// Delete package response message
    /// </summary>
    [MB.Message(Name = "RepositoryDeletePackageResponse")]
    public class RepositoryDeletePackageResponse : MB.ResponseMessage
    {
        /// <summary>
        /// The message name.
        /// </summary>
        public new const string Name = "RepositoryDeletePackageResponse";

        private RepositoryDeletePackageResponseBody _body;

        /// <summary>
        /// Constructor used for deserializing incoming messages.
        /// </summary>
        /// <param name="header">Message header.</param>
        /// <param name="body">Body for message.</param>
        [JsonConstructor]
        public RepositoryDeletePackageResponse(MB.MessageHeader header, byte[] body)
            : base(header, body)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryDeletePackageResponse" /> class.
        /// </summary>
        /// <param name="routingSource">The routing source of the incoming reuqest message.</param>
        /// <param name="jobId">A unique identifier that can be used to locate the status of the job at a later time.</param>
        public RepositoryDeletePackageResponse(MB.Interfaces.IRoutingSource routingSource, string jobId)
            : base(Name, MB.MessageBase.MimeTypes.Json, routingSource.ReplyTo)
        {

            CorrelationId = routingSource.CorrelationId;
            JobId = jobId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryDeletePackageResponse" /> class.
        /// </summary>
        /// <param name="routingSource">The routing source of the incoming reuqest message.</param>
        /// <param name="error">Error object that describes the error condition.</param>
        public RepositoryDeletePackageResponse(MB.Interfaces.IRoutingSource routingSource, MB.Error error)
            : base(Name, MB.MessageBase.MimeTypes.Json, routingSource.ReplyTo)
        {

            CorrelationId = routingSource.CorrelationId;
            Error = error;
        }

        /// <summary>
        /// A unique identifier that can be used to locate the status of the job at a later time.
        /// </summary>
        [JsonIgnore]
        public string JobId
        {

            get { return MessageBody.JobId; }
            set { MessageBody.JobId = value; }
        }

        [JsonIgnore]
        private RepositoryDeletePackageResponseBody MessageBody
        {

            get
            {
                if (_body == null)
                {
                    string instr = BodyString;
                    if (string.IsNullOrEmpty(instr))
                    {
                        _body = new RepositoryDeletePackageResponseBody();
                    }
                    else
                    {
                        _body = JsonConvert.DeserializeObject<RepositoryDeletePackageResponseBody>(instr, DefaultConverters);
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

            RepositoryDeletePackageResponseBody messageBody = JsonConvert.DeserializeObject<RepositoryDeletePackageResponseBody>(Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, MB.JsonConverters.LabviewJsonConverter.Instance));
        }

        /// <summary>
        /// Sets up conversion from lv to root. Message must supply this.
        /// </summary>
        /// <param name="generic">Generic message that received the conversion</param>
        public static void FromLv(MB.GenericMessage generic)
        {

            RepositoryDeletePackageResponseBody messageBody = JsonConvert.DeserializeObject<RepositoryDeletePackageResponseBody>(Encoding.UTF8.GetString(generic.BodyBytes), MB.JsonConverters.LabviewJsonConverter.Instance);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, DefaultConverters));
        }

        /// <summary>
        /// Gets stringified message for logging
        /// </summary>
        /// <returns>String version of the body.</returns>
        public string GetBodyLogString()
        {

            var retVal = string.Empty;
            retVal += string.Format(CultureInfo.InvariantCulture, "JobId={0} | ", JobId);
            return retVal;
        }
    }
}
