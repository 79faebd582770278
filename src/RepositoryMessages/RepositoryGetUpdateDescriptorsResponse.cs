/*
 * Defines the reply to a get-update-descriptors request: a body holding a list of UpdateDescriptor
 * objects, and a bus response message that carries either that list or an Error. Both value
 * constructors direct the reply to the requester's ReplyTo and copy its CorrelationId. The
 * UpdateDescriptors property works on a body that is parsed from BodyString on first access and
 * cached afterwards. GetMessageBodyAsBytes serializes that cached body. ToLv and FromLv move a
 * generic message's body between the default converters and LabviewJsonConverter.
 */
namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    /// <summary>
    /// Reply body. When JSON is read, an empty array gives an empty list, while a missing
    /// "updateDescriptors" key leaves the property null.
    /// </summary>
    public class RepositoryGetUpdateDescriptorsResponseBody
    {
        [Newtonsoft.Json.JsonProperty("updateDescriptors")]
        public System.Collections.Generic.List<NationalInstruments.Skyline.Repository.RepositoryMessages.UpdateDescriptor> UpdateDescriptors { get; set; }
    }
    [NationalInstruments.Skyline.MessageBus.MessageAttribute(Name = "RepositoryGetUpdateDescriptorsResponse")]
    public class RepositoryGetUpdateDescriptorsResponse : NationalInstruments.Skyline.MessageBus.ResponseMessage
    {
        public const string Name = "RepositoryGetUpdateDescriptorsResponse";
        private NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetUpdateDescriptorsResponseBody _body;
        [Newtonsoft.Json.JsonConstructor()]
        public RepositoryGetUpdateDescriptorsResponse(NationalInstruments.Skyline.MessageBus.MessageHeader header, byte[] body) : 
                base(header, body)
        {
        }
        /// <summary>
        /// Success reply. The list passed in is stored by reference through MessageBody, so changes
        /// the caller makes to that list before the message is serialized appear in the sent body.
        /// </summary>
        public RepositoryGetUpdateDescriptorsResponse(NationalInstruments.Skyline.MessageBus.Interfaces.IRoutingSource routingSource, System.Collections.Generic.List<NationalInstruments.Skyline.Repository.RepositoryMessages.UpdateDescriptor> updateDescriptors) : 
                base("RepositoryGetUpdateDescriptorsResponse", "application/json", routingSource.ReplyTo)
        {
            this.CorrelationId = routingSource.CorrelationId;
            this.UpdateDescriptors = updateDescriptors;
        }
        /// <summary>
        /// Error reply: only CorrelationId and Error are set, so UpdateDescriptors is never
        /// assigned and _body stays null until first accessed.
        /// </summary>
        public RepositoryGetUpdateDescriptorsResponse(NationalInstruments.Skyline.MessageBus.Interfaces.IRoutingSource routingSource, NationalInstruments.Skyline.MessageBus.Error error) : 
                base("RepositoryGetUpdateDescriptorsResponse", "application/json", routingSource.ReplyTo)
        {
            this.CorrelationId = routingSource.CorrelationId;
            this.Error = error;
        }
        [Newtonsoft.Json.JsonIgnore()]
        public System.Collections.Generic.List<NationalInstruments.Skyline.Repository.RepositoryMessages.UpdateDescriptor> UpdateDescriptors
        {
            get
            {
                return this.MessageBody.UpdateDescriptors;
            }
            set
            {
                this.MessageBody.UpdateDescriptors = value;
            }
        }
        /// <summary>
        /// Lazy body: read from BodyString once, using a new body with a null list when the string
        /// is null or empty, and deserializing with DefaultConverters otherwise. The cached
        /// instance then serves every later read and write.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore()]
        private NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetUpdateDescriptorsResponseBody MessageBody
        {
            get
            {
                if (_body == null)
                {
                    string body = this.BodyString;
                    _body = string.IsNullOrEmpty(body) ? new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetUpdateDescriptorsResponseBody() : Newtonsoft.Json.JsonConvert.DeserializeObject<NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetUpdateDescriptorsResponseBody>(body, NationalInstruments.Skyline.MessageBus.MessageBase.DefaultConverters);
                }
                return _body;
            }
        }
        /// <summary>
        /// Encodes the cached body as UTF-8 JSON. If the body was never accessed, it is parsed or
        /// created here first.
        /// </summary>
        protected override byte[] GetMessageBodyAsBytes()
        {
            return System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(this.MessageBody, NationalInstruments.Skyline.MessageBus.MessageBase.DefaultConverters));
        }
        /// <summary>
        /// Converts the generic message's body in place from the default-converter form to the
        /// LabviewJsonConverter form. FromLv runs the same steps with the converters swapped.
        /// </summary>
        public static void ToLv(NationalInstruments.Skyline.MessageBus.GenericMessage generic)
        {
            NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetUpdateDescriptorsResponseBody body = Newtonsoft.Json.JsonConvert.DeserializeObject<NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetUpdateDescriptorsResponseBody>(System.Text.Encoding.UTF8.GetString(generic.BodyBytes), NationalInstruments.Skyline.MessageBus.MessageBase.DefaultConverters);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(body, NationalInstruments.Skyline.MessageBus.JsonConverters.LabviewJsonConverter.Instance));
        }
        public static void FromLv(NationalInstruments.Skyline.MessageBus.GenericMessage generic)
        {
            NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetUpdateDescriptorsResponseBody body = Newtonsoft.Json.JsonConvert.DeserializeObject<NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetUpdateDescriptorsResponseBody>(System.Text.Encoding.UTF8.GetString(generic.BodyBytes), NationalInstruments.Skyline.MessageBus.JsonConverters.LabviewJsonConverter.Instance);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(body, NationalInstruments.Skyline.MessageBus.MessageBase.DefaultConverters));
        }
        /// <summary>
        /// Formats "UpdateDescriptors=value | " with the invariant culture. The whole list is
        /// passed as one argument to string.Format, which writes a null list as empty text.
        /// </summary>
        public string GetBodyLogString()
        {
            string logStr = string.Empty;
            logStr += string.Format(System.Globalization.CultureInfo.InvariantCulture, "UpdateDescriptors={0} | ", this.UpdateDescriptors);
            return logStr;
        }
    }
}
