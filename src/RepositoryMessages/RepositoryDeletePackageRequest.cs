using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using MB = NationalInstruments.Skyline.MessageBus;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
public class RepositoryDeletePackageRequestBody
    {
        
        /// <summary>
        /// Gets or sets the id of the request.
        /// Required parameter.
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }
        /// <summary>
        /// Gets or sets the autoRemoveReferences.
        /// If a package is a dependency, autoRemoveReferences will cause it to be removed from the package it is
        /// a dependency of. Defaults to false.
        /// </summary>
        [JsonProperty("autoRemoveReferences")]
        public bool AutoRemoveReferences { get; set; }
    }

    /// <summary>
    /// Delete package request message.
    /// </summary>
    [MB.Message(Name = "RepositoryDeletePackageRequest")]
    public class RepositoryDeletePackageRequest : MB.RequestMessage
    {
        /// <summary>
        /// The message name.
        /// </summary>
        public new const string Name = "RepositoryDeletePackageRequest";
        private const string RoutingParam = "Repository";

        private RepositoryDeletePackageRequestBody _body;

        /// <summary>
        /// Constructor used for deserializing incoming messages.
        /// </summary>
        /// <param name="header">Message header.</param>
        /// <param name="body">Body for message.</param>
        [JsonConstructor]
        public RepositoryDeletePackageRequest(MB.MessageHeader header, byte[] body)
            : base(header, body)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryDeletePackageRequest" /> class.
        /// </summary>
        /// <param name="id">Package Id.</param>
        /// <param name="autoRemoveReferences">Automatically remove references to the package being deleted from dependants

        /// </param>
        public RepositoryDeletePackageRequest(string id, bool autoRemoveReferences)
            : base(Name, MB.MessageBase.MimeTypes.Json, RoutingParam)
        {

            Id = id;
            AutoRemoveReferences = autoRemoveReferences;
        }

        /// <summary>
        /// Gets or sets the id of the request.
        /// </summary>
        [JsonIgnore]
        public string Id
        {

            get { return MessageBody.Id; }
            set { MessageBody.Id = value; }
        }
        /// <summary>
        /// Gets or sets the autoRemoveReferences.
        /// </summary>
        [JsonIgnore]
        public bool AutoRemoveReferences
        {

            get { return MessageBody.AutoRemoveReferences; }
            set { MessageBody.AutoRemoveReferences = value; }
        }

        [JsonIgnore]
        private RepositoryDeletePackageRequestBody MessageBody
        {

            get
            {
                if (_body == null)
                {
                    string instr = BodyString;
                    if (string.IsNullOrEmpty(instr))
                    {
                        _body = new RepositoryDeletePackageRequestBody();
                    }
                    else
                    {
                        _body = JsonConvert.DeserializeObject<RepositoryDeletePackageRequestBody>(instr, DefaultConverters);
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

            RepositoryDeletePackageRequestBody messageBody = JsonConvert.DeserializeObject<RepositoryDeletePackageRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(messageBody, MB.JsonConverters.LabviewJsonConverter.Instance));
        }

        /// <summary>
        /// Sets up conversion from lv to root. Message must supply this.
        /// </summary>
        /// <param name="generic">Generic message that received the conversion</param>
        public static void FromLv(MB.GenericMessage generic)
        {

            RepositoryDeletePackageRequestBody messageBody = JsonConvert.DeserializeObject<RepositoryDeletePackageRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), MB.JsonConverters.LabviewJsonConverter.Instance);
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
            retVal += string.Format(CultureInfo.InvariantCulture, "AutoRemoveReferences={0} | ", AutoRemoveReferences);
            return retVal;
        }
    }
}
