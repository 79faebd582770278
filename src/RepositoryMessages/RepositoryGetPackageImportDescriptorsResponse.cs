using Newtonsoft.Json;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    using MessageBus;

    public class RepositoryGetPackageImportDescriptorsResponseBody
    {
        /// <summary>
        /// Package import descriptors.
        /// </summary>
        [JsonProperty("packageImportDescriptors")]
        public List<PackageImportDescriptor> PackageImportDescriptors { get; set; }
    }

    /// <summary>
    /// GetPackageImportDescriptorsResponse message.
    /// </summary>
    [MessageAttribute(Name = RepositoryGetPackageImportDescriptorsResponse.Name)]
    public class RepositoryGetPackageImportDescriptorsResponse : ResponseMessage
    {
        /// <summary>
        /// The message name.
        /// </summary>
        public const string Name = "RepositoryGetPackageImportDescriptorsResponse";

        /// <summary> The message body. </summary>
        private RepositoryGetPackageImportDescriptorsResponseBody _body = null;
        
        [JsonConstructor]
        /// <summary>
        /// Initializes a new instance of the RepositoryGetPackageImportDescriptorsResponse type.
        /// </summary> 
        ///
        /// <param name="header">  The header. </param>
        /// <param name="body">    The body. </param>
        public RepositoryGetPackageImportDescriptorsResponse(MessageHeader header, byte[] body) : base(header, body)
        {
        }

        /// <summary> Initializes a new instance of the RepositoryGetPackageImportDescriptorsResponse type. </summary>
        /// <param name="routingSource">             Source for the routing. </param>
        /// <param name="packageImportDescriptors">  Information describing the package import.</param>
        public RepositoryGetPackageImportDescriptorsResponse(IRoutingSource routingSource, List<PackageImportDescriptor> packageImportDescriptors) : base(Name, "application/json", routingSource.ReplyTo)
        {
            this.CorrelationId = routingSource.CorrelationId;
            this.PackageImportDescriptors = packageImportDescriptors;
        }
        /// <summary>
        /// Initializes a new instance of the RepositoryGetPackageImportDescriptorsResponse type.
        /// </summary> 
        ///
        /// <param name="routingSource">  Source for the routing. </param>
        /// <param name="error">          The error. </param>
        public RepositoryGetPackageImportDescriptorsResponse(IRoutingSource routingSource, Error error) : base(Name, "application/json", routingSource.ReplyTo)
        {
            this.CorrelationId = routingSource.CorrelationId;
            this.Error = error;
        }
        
        /// <summary> Gets or sets information describing the package import. </summary> 
        ///
        /// <value> Information describing the package import. </value>
        [JsonIgnore]
        public List<PackageImportDescriptor> PackageImportDescriptors
        {
            get
            {
                return this.MessageBody.PackageImportDescriptors;
            }
            set
            {
                this.MessageBody.PackageImportDescriptors = value;
            }
        }
        
        /// <summary> Gets the message body. </summary> 
        ///
        /// <value> The message body. </value>
        [JsonIgnore]
        private RepositoryGetPackageImportDescriptorsResponseBody MessageBody
        {
            get
            {
                if (null == this._body)
                {
                    string jsonBody = BodyString;
                    _body = (string.IsNullOrEmpty(jsonBody) ?
                        new RepositoryGetPackageImportDescriptorsResponseBody() :
                        JsonConvert.DeserializeObject<RepositoryGetPackageImportDescriptorsResponseBody>(jsonBody, DefaultConverters));
                }
                return this._body;
            }
        }

        /// <summary> Gets the message body as a byte array. </summary> 
        ///
        /// <returns> The message body as a byte array. </returns>
        protected override byte[] GetMessageBodyAsBytes()
        {
            string jsonBody = JsonConvert.SerializeObject(MessageBody, DefaultConverters);
            byte[] buffer = Encoding.UTF8.GetBytes(jsonBody);
            return buffer;
        }

        /// <summary> To lv. </summary> 
        ///
        /// <param name="generic"> The generic. </param>
        public static void ToLv(GenericMessage generic)
        {
            RepositoryGetPackageImportDescriptorsResponseBody body = JsonConvert.DeserializeObject<RepositoryGetPackageImportDescriptorsResponseBody>(Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, JsonConverters.LabviewJsonConverter.Instance));
        }

        /// <summary> From lv. </summary> 
        ///
        /// <param name="generic"> The generic. </param>
        public static void FromLv(GenericMessage generic)
        {
            RepositoryGetPackageImportDescriptorsResponseBody body = JsonConvert.DeserializeObject<RepositoryGetPackageImportDescriptorsResponseBody>(Encoding.UTF8.GetString(generic.BodyBytes), JsonConverters.LabviewJsonConverter.Instance);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, DefaultConverters));
        }

        /// <summary> Gets body log string. </summary> 
        ///
        /// <returns> The body log string. </returns>
        public string GetBodyLogString()
        {
            return string.Empty
              + string.Format(CultureInfo.InvariantCulture, "PackageImportDescriptors={0} | ", this.PackageImportDescriptors);
        }
    }
}
