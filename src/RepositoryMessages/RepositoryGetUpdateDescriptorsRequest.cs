/*
 * Defines the body and the bus request message that asks the Repository route for the update
 * descriptors in one list, named by UpdateDescriptorListId. The single property reads and writes a
 * body object that is parsed lazily from the message's BodyString and then cached.
 * GetMessageBodyAsBytes serializes the cached object when the message goes out. ToLv and FromLv
 * convert a generic message's body between the default JSON converters and LabviewJsonConverter.
 */
namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    public class RepositoryGetUpdateDescriptorsRequestBody
    {
        [Newtonsoft.Json.JsonProperty("updateDescriptorListId")]
        public string UpdateDescriptorListId { get; set; }
    }
    [NationalInstruments.Skyline.MessageBus.MessageAttribute(Name = "RepositoryGetUpdateDescriptorsRequest")]
    public class RepositoryGetUpdateDescriptorsRequest : NationalInstruments.Skyline.MessageBus.RequestMessage
    {
        public const string Name = "RepositoryGetUpdateDescriptorsRequest";
        /// <summary>
        /// Used only by the value constructor, so requests built from values are routed to the
        /// Repository route.
        /// </summary>
        private const string RoutingParam = "Repository";
        private NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetUpdateDescriptorsRequestBody _body;
        /// <summary>
        /// Json.NET picks this constructor when deserializing the message from a header and raw
        /// body bytes. The bytes are parsed only later, by MessageBody.
        /// </summary>
        [Newtonsoft.Json.JsonConstructor()]
        public RepositoryGetUpdateDescriptorsRequest(NationalInstruments.Skyline.MessageBus.MessageHeader header, byte[] body) : 
                base(header, body)
        {
        }
        /// <summary>
        /// The assignment goes through MessageBody, which creates the body object first.
        /// </summary>
        public RepositoryGetUpdateDescriptorsRequest(string updateDescriptorListId) : 
                base("RepositoryGetUpdateDescriptorsRequest", "application/json", RoutingParam)
        {
            this.UpdateDescriptorListId = updateDescriptorListId;
        }
        [Newtonsoft.Json.JsonIgnore()]
        public string UpdateDescriptorListId
        {
            get
            {
                return this.MessageBody.UpdateDescriptorListId;
            }
            set
            {
                this.MessageBody.UpdateDescriptorListId = value;
            }
        }
        /// <summary>
        /// Parses BodyString on first access only: a null or empty string yields a fresh body with
        /// a null list id, and any other string is deserialized with DefaultConverters. The result
        /// is cached in _body and shared by the getter and setter.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore()]
        private NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetUpdateDescriptorsRequestBody MessageBody
        {
            get
            {
                if (_body == null)
                {
                    string body = this.BodyString;
                    _body = string.IsNullOrEmpty(body) ? new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetUpdateDescriptorsRequestBody() : Newtonsoft.Json.JsonConvert.DeserializeObject<NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetUpdateDescriptorsRequestBody>(body, NationalInstruments.Skyline.MessageBus.MessageBase.DefaultConverters);
                }
                return _body;
            }
        }
        /// <summary>
        /// Serializes the cached body, so a list id set after construction is what goes on the
        /// wire.
        /// </summary>
        protected override byte[] GetMessageBodyAsBytes()
        {
            return System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(this.MessageBody, NationalInstruments.Skyline.MessageBus.MessageBase.DefaultConverters));
        }
        /// <summary>
        /// Rewrites the generic message's body bytes in place, from default-converter JSON to
        /// LabviewJsonConverter JSON. FromLv performs the opposite conversion.
        /// </summary>
        public static void ToLv(NationalInstruments.Skyline.MessageBus.GenericMessage generic)
        {
            NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetUpdateDescriptorsRequestBody body = Newtonsoft.Json.JsonConvert.DeserializeObject<NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetUpdateDescriptorsRequestBody>(System.Text.Encoding.UTF8.GetString(generic.BodyBytes), NationalInstruments.Skyline.MessageBus.MessageBase.DefaultConverters);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(body, NationalInstruments.Skyline.MessageBus.JsonConverters.LabviewJsonConverter.Instance));
        }
        public static void FromLv(NationalInstruments.Skyline.MessageBus.GenericMessage generic)
        {
            NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetUpdateDescriptorsRequestBody body = Newtonsoft.Json.JsonConvert.DeserializeObject<NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetUpdateDescriptorsRequestBody>(System.Text.Encoding.UTF8.GetString(generic.BodyBytes), NationalInstruments.Skyline.MessageBus.JsonConverters.LabviewJsonConverter.Instance);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(body, NationalInstruments.Skyline.MessageBus.MessageBase.DefaultConverters));
        }
        /// <summary>
        /// Returns "UpdateDescriptorListId=value | " in the invariant culture, for example
        /// "UpdateDescriptorListId=list1 | ".
        /// </summary>
        public string GetBodyLogString()
        {
            string logStr = string.Empty;
            logStr += string.Format(System.Globalization.CultureInfo.InvariantCulture, "UpdateDescriptorListId={0} | ", this.UpdateDescriptorListId);
            return logStr;
        }
    }
}
