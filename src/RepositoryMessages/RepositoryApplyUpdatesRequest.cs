/*
 * Defines the JSON body and the bus request message that asks the Repository route to apply a list
 * of update descriptors to a feed, with flags for overwriting and for ignoring import errors. All
 * four typed properties on the message read and write one lazily created body object.
 * GetMessageBodyAsBytes serializes that object with the default converters when the message is
 * sent. A received message starts from a header and raw bytes, and parses them only on first
 * property access. ToLv and FromLv rewrite a generic message's body in place between the default
 * JSON form and the LabviewJsonConverter form.
 */
namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    /// <summary>
    /// Wire shape of the request body. The JsonProperty names fix the camelCase keys. Json.NET
    /// leaves any key missing from incoming JSON at its default value: null for FeedId and the
    /// list, false for both flags.
    /// </summary>
    public class RepositoryApplyUpdatesRequestBody
    {
        [Newtonsoft.Json.JsonProperty("feedId")]
        public string FeedId { get; set; }
        [Newtonsoft.Json.JsonProperty("updateDescriptors")]
        public System.Collections.Generic.List<NationalInstruments.Skyline.Repository.RepositoryMessages.UpdateDescriptor> UpdateDescriptors { get; set; }
        [Newtonsoft.Json.JsonProperty("shouldOverwrite")]
        public bool ShouldOverwrite { get; set; }
        [Newtonsoft.Json.JsonProperty("ignoreImportErrors")]
        public bool IgnoreImportErrors { get; set; }
    }
    [NationalInstruments.Skyline.MessageBus.MessageAttribute(Name = "RepositoryApplyUpdatesRequest")]
    public class RepositoryApplyUpdatesRequest : NationalInstruments.Skyline.MessageBus.RequestMessage
    {
        public const string Name = "RepositoryApplyUpdatesRequest";
        /// <summary>
        /// Passed to the base constructor as the routing value, so every request built from values
        /// is addressed to the Repository route; the header-and-bytes constructor does not use it.
        /// </summary>
        private const string RoutingParam = "Repository";
        private NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryApplyUpdatesRequestBody _body;
        /// <summary>
        /// Json.NET uses this constructor when it rebuilds a message from a header and raw body
        /// bytes. Nothing is parsed here; parsing waits until MessageBody is first read.
        /// </summary>
        [Newtonsoft.Json.JsonConstructor()]
        public RepositoryApplyUpdatesRequest(NationalInstruments.Skyline.MessageBus.MessageHeader header, byte[] body) : 
                base(header, body)
        {
        }
        /// <summary>
        /// Each assignment below goes through MessageBody, so the body object is created on the
        /// first one and the other three fill in that same instance.
        /// </summary>
        public RepositoryApplyUpdatesRequest(string feedId, System.Collections.Generic.List<UpdateDescriptor> updateDescriptors, bool shouldOverwrite, bool ignoreImportErrors) : 
                base("RepositoryApplyUpdatesRequest", "application/json", RoutingParam)
        {
            this.FeedId = feedId;
            this.UpdateDescriptors = updateDescriptors;
            this.ShouldOverwrite = shouldOverwrite;
            this.IgnoreImportErrors = ignoreImportErrors;
        }
        /// <summary>
        /// JsonIgnore keeps these pass-through properties out of the message's own JSON, so their
        /// values travel only inside the body bytes.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore()]
        public string FeedId
        {
            get
            {
                return this.MessageBody.FeedId;
            }
            set
            {
                this.MessageBody.FeedId = value;
            }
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
        [Newtonsoft.Json.JsonIgnore()]
        public bool ShouldOverwrite
        {
            get
            {
                return this.MessageBody.ShouldOverwrite;
            }
            set
            {
                this.MessageBody.ShouldOverwrite = value;
            }
        }
        [Newtonsoft.Json.JsonIgnore()]
        public bool IgnoreImportErrors
        {
            get
            {
                return this.MessageBody.IgnoreImportErrors;
            }
            set
            {
                this.MessageBody.IgnoreImportErrors = value;
            }
        }
        /// <summary>
        /// Caches the parsed body in _body. On first use it reads BodyString: a null or empty
        /// string gives a new body with default values, and any other string is deserialized with
        /// DefaultConverters. Every later getter and setter works on that one cached instance.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore()]
        private NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryApplyUpdatesRequestBody MessageBody
        {
            get
            {
                if (_body == null)
                {
                    string body = this.BodyString;
                    _body = string.IsNullOrEmpty(body) ? new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryApplyUpdatesRequestBody() : Newtonsoft.Json.JsonConvert.DeserializeObject<NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryApplyUpdatesRequestBody>(body, NationalInstruments.Skyline.MessageBus.MessageBase.DefaultConverters);
                }
                return _body;
            }
        }
        /// <summary>
        /// Serializes the cached body, so values changed through the setters after construction are
        /// included. If no property was ever touched, this is where the body is first parsed or
        /// created.
        /// </summary>
        protected override byte[] GetMessageBodyAsBytes()
        {
            return System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(this.MessageBody, NationalInstruments.Skyline.MessageBus.MessageBase.DefaultConverters));
        }
        /// <summary>
        /// Rewrites the generic message's body in place: it parses the bytes with the default
        /// converters, then reserializes them with LabviewJsonConverter. FromLv below runs the same
        /// two steps with the converters swapped.
        /// </summary>
        public static void ToLv(NationalInstruments.Skyline.MessageBus.GenericMessage generic)
        {
            NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryApplyUpdatesRequestBody body = Newtonsoft.Json.JsonConvert.DeserializeObject<NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryApplyUpdatesRequestBody>(System.Text.Encoding.UTF8.GetString(generic.BodyBytes), NationalInstruments.Skyline.MessageBus.MessageBase.DefaultConverters);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(body, NationalInstruments.Skyline.MessageBus.JsonConverters.LabviewJsonConverter.Instance));
        }
        public static void FromLv(NationalInstruments.Skyline.MessageBus.GenericMessage generic)
        {
            NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryApplyUpdatesRequestBody body = Newtonsoft.Json.JsonConvert.DeserializeObject<NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryApplyUpdatesRequestBody>(System.Text.Encoding.UTF8.GetString(generic.BodyBytes), NationalInstruments.Skyline.MessageBus.JsonConverters.LabviewJsonConverter.Instance);
            generic.BodyBytes = System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(body, NationalInstruments.Skyline.MessageBus.MessageBase.DefaultConverters));
        }
        /// <summary>
        /// Builds one line of "Name=value | " pairs with the invariant culture, and every pair, the
        /// last included, ends in " | ". For example, FeedId "f1" with both flags false yields
        /// "FeedId=f1 | UpdateDescriptors=... | ShouldOverwrite=False | IgnoreImportErrors=False |
        /// ".
        /// </summary>
        public string GetBodyLogString()
        {
            string logStr = string.Empty;
            logStr += string.Format(System.Globalization.CultureInfo.InvariantCulture, "FeedId={0} | ", this.FeedId);
            logStr += string.Format(System.Globalization.CultureInfo.InvariantCulture, "UpdateDescriptors={0} | ", this.UpdateDescriptors);
            logStr += string.Format(System.Globalization.CultureInfo.InvariantCulture, "ShouldOverwrite={0} | ", this.ShouldOverwrite);
            logStr += string.Format(System.Globalization.CultureInfo.InvariantCulture, "IgnoreImportErrors={0} | ", this.IgnoreImportErrors);
            return logStr;
        }
    }
}
