using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using MB = NationalInstruments.Skyline.MessageBus;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
public class RepositoryCloneFeedRequestBody
    {
        
        /// <summary>
        /// Gets or sets the Id of the clone feed request.
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }
        /// <summary>
        /// Gets or sets the name of the clone feed request.
        /// </summary>
        [JsonProperty("feedName")]
        public string FeedName { get; set; }
        /// <summary>
        /// Gets or sets the description of the clone feed request.
        /// </summary>
        [JsonProperty("description")]
        public string Description { get; set; }
    }

    /// <summary>
    /// Clone feed request message.
    /// </summary>
    [MB.Message(Name = "RepositoryCloneFeedRequest")]
    public class RepositoryCloneFeedRequest : MB.RequestMessage
    {
        /// <summary>
        /// The message name.
        /// </summary>
        public new const string Name = "RepositoryCloneFeedRequest";
        private const string RoutingParam = "Repository";

        private RepositoryCloneFeedRequestBody _body;

        /// <summary>
        /// Constructor used for deserializing incoming messages.
        /// </summary>
        /// <param name="header">Message header.</param>
        /// <param name="body">Body for message.</param>
        [JsonConstructor]
        public RepositoryCloneFeedRequest(MB.MessageHeader header, byte[] body)
            : base(header, body)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryCloneFeedRequest" /> class.
        /// </summary>
        /// <param name="id">Id of the feed to clone.</param>
        /// <param name="feedName">Name for new feed being cloned.</param>
        /// <param name="description">Description for the new feed being cloned.</param>
        public RepositoryCloneFeedRequest(string id, string feedName, string description)
            : base(Name, MB.MessageBase.MimeTypes.Json, RoutingParam)
        {

            Id = id;
            FeedName = feedName;
            Description = description;
        }

        /// <summary>
        /// Gets or sets the Id of the clone feed request.
        /// </summary>
        [JsonIgnore]
        public string Id
        {

            get { return MessageBody.Id; }
            set { MessageBody.Id = value; }
        }
        /// <summary>
        /// Gets or sets the name of the clone feed request.
        /// </summary>
        [JsonIgnore]
        public string FeedName
        {

            get { return MessageBody.FeedName; }
            set { MessageBody.FeedName = value; }
        }
        /// <summary>
        /// Gets or sets the description of the clone feed request.
        /// </summary>
        [JsonIgnore]
        public string Description
        {

            get { return MessageBody.Description; }
            set { MessageBody.Description = value; }
        }

        [JsonIgnore]
        private RepositoryCloneFeedRequestBody MessageBody
        {

            get
            {
                if (_body == null)
                {
                    string instr = BodyString;
                    if (string.IsNullOrEmpty(instr))
                    {
                        _body = new RepositoryCloneFeedRequestBody();
                    }
                    else
                    {
                        _body = JsonConvert.DeserializeObject<RepositoryCloneFeedRequestBody>(instr, DefaultConverters);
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

            RepositoryCloneFeedRequestBody messageBody = JsonConvert.DeserializeObject<RepositoryCloneFeedRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, MB.JsonConverters.LabviewJsonConverter.Instance));
        }

        /// <summary>
        /// Sets up conversion from lv to root. Message must supply this.
        /// </summary>
        /// <param name="generic">Generic message that received the conversion</param>
        public static void FromLv(MB.GenericMessage generic)
        {

            RepositoryCloneFeedRequestBody messageBody = JsonConvert.DeserializeObject<RepositoryCloneFeedRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), MB.JsonConverters.LabviewJsonConverter.Instance);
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
            retVal += string.Format(CultureInfo.InvariantCulture, "FeedName={0} | ", FeedName);
            retVal += string.Format(CultureInfo.InvariantCulture, "Description={0} | ", Description);
            return retVal;
        }
    }
}
