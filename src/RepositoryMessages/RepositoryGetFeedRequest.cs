using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using MB = NationalInstruments.Skyline.MessageBus;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
public class RepositoryGetFeedRequestBody
    {
        
        /// <summary>
        /// Gets or sets the Id of the get feed request.
        /// Required parameter.
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }
    }

    /// <summary>
    /// Get feed request message.
    /// </summary>
    [MB.Message(Name = "RepositoryGetFeedRequest")]
    public class RepositoryGetFeedRequest : MB.RequestMessage
    {
        /// <summary>
        /// The message name.
        /// </summary>
        public new const string Name = "RepositoryGetFeedRequest";
        private const string RoutingParam = "Repository";

        private RepositoryGetFeedRequestBody _body;

        /// <summary>
        /// Constructor used for deserializing incoming messages.
        /// </summary>
        /// <param name="header">Message header.</param>
        /// <param name="body">Body for message.</param>
        [JsonConstructor]
        public RepositoryGetFeedRequest(MB.MessageHeader header, byte[] body)
            : base(header, body)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryGetFeedRequest" /> class.
        /// </summary>
        /// <param name="id">Id of the feed.</param>
        public RepositoryGetFeedRequest(string id)
            : base(Name, MB.MessageBase.MimeTypes.Json, RoutingParam)
        {

            Id = id;
        }

        /// <summary>
        /// Gets or sets the Id of the get feed request.
        /// </summary>
        [JsonIgnore]
        public string Id
        {

            get { return MessageBody.Id; }
            set { MessageBody.Id = value; }
        }

        [JsonIgnore]
        private RepositoryGetFeedRequestBody MessageBody
        {

            get
            {
                if (_body == null)
                {
                    string instr = BodyString;
                    if (string.IsNullOrEmpty(instr))
                    {
                        _body = new RepositoryGetFeedRequestBody();
                    }
                    else
                    {
                        _body = JsonConvert.DeserializeObject<RepositoryGetFeedRequestBody>(instr, DefaultConverters);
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

            RepositoryGetFeedRequestBody messageBody = JsonConvert.DeserializeObject<RepositoryGetFeedRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, MB.JsonConverters.LabviewJsonConverter.Instance));
        }

        /// <summary>
        /// Sets up conversion from lv to root. Message must supply this.
        /// </summary>
        /// <param name="generic">Generic message that received the conversion</param>
        public static void FromLv(MB.GenericMessage generic)
        {

            RepositoryGetFeedRequestBody messageBody = JsonConvert.DeserializeObject<RepositoryGetFeedRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), MB.JsonConverters.LabviewJsonConverter.Instance);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, DefaultConverters));
        }

        /// <summary>
        /// Gets stringified message for logging
        /// </summary>
        /// <returns>String version of the body.</returns>
        public string GetBodyLogString()
        {

            var retVal = string.Empty;
            retVal += string.Format(CultureInfo.InvariantCulture, "Id={0} | ", Id);
            return retVal;
        }
    }
}
