using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Text;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    using MessageBus;

    /// <summary>
    /// ReplicateStoreItemRequest message.
    /// </summary>
    [MessageAttribute(Name = RepositoryReplicateStoreItemRequest.Name)]
    public class RepositoryReplicateStoreItemRequest : RequestMessage
    {
        /// <summary>
        /// The message name
        /// </summary>
        public const string Name = "RepositoryReplicateStoreItemRequest";

        /// <summary>
        /// The routing param
        /// </summary>
        private const string RoutingParam = "Repository";

        /// <summary> The message body </summary>
        private RepositoryReplicateStoreItemRequestBody _body = null;

        [JsonConstructor]
        /// <summary>
        /// Initializes a new instance of the RepositoryReplicateStoreItemRequest type.
        /// </summary> 
        ///
        /// <param name="header">  The header. </param>
        /// <param name="body">    The body. </param>
        public RepositoryReplicateStoreItemRequest(MessageHeader header, byte[] body) : base(header, body)
        {
        }
        /// <summary>
        /// Initializes a new instance of the RepositoryReplicateStoreItemRequest type.
        /// </summary> 
        ///
        /// <param name="storeItemId">             Identifier for the store item. </param>
        /// <param name="downloadItemVersion">     The download item version. </param>
        /// <param name="storeItemInstallerGuid">  Unique identifier for the store item installer. </param>
        /// <param name="feedName">                Name of the feed. </param>
        /// <param name="description">             The description. </param>
        /// <param name="split">                   true to split. </param>
        /// <param name="shouldOverwrite">         true to should overwrite. </param>
        public RepositoryReplicateStoreItemRequest(
         string storeItemId,
         string downloadItemVersion,
         string storeItemInstallerGuid,
         string feedName,
         string description,
         bool split,
         bool shouldOverwrite) : base(Name, "application/json", RoutingParam)
        {
            this.StoreItemId = storeItemId;
            this.DownloadItemVersion = downloadItemVersion;
            this.StoreItemInstallerGuid = storeItemInstallerGuid;
            this.FeedName = feedName;
            this.Description = description;
            this.Split = split;
            this.ShouldOverwrite = shouldOverwrite;
        }
        
        /// <summary> Gets or sets the identifier for the store item. </summary> 
        ///
        /// <value> The identifier of the store item. </value>
        [JsonIgnore]
        public string StoreItemId
        {
            get
            {
                return this.MessageBody.StoreItemId;
            }
            set
            {
                this.MessageBody.StoreItemId = value;
            }
        }
        /// <summary> Gets or sets the version of the download item. </summary> 
        ///
        /// <value> The version of the download item. </value>
        [JsonIgnore]
        public string DownloadItemVersion
        {
            get
            {
                return this.MessageBody.DownloadItemVersion;
            }
            set
            {
                this.MessageBody.DownloadItemVersion = value;
            }
        }
        /// <summary> Gets or sets the installer unique identifier of the store item. </summary> 
        ///
        /// <value> The installer unique identifier of the store item. </value>
        [JsonIgnore]
        public string StoreItemInstallerGuid
        {
            get
            {
                return this.MessageBody.StoreItemInstallerGuid;
            }
            set
            {
                this.MessageBody.StoreItemInstallerGuid = value;
            }
        }
        /// <summary> Gets or sets the name of the feed. </summary> 
        ///
        /// <value> The name of the feed. </value>
        [JsonIgnore]
        public string FeedName
        {
            get
            {
                return this.MessageBody.FeedName;
            }
            set
            {
                this.MessageBody.FeedName = value;
            }
        }
        /// <summary> Gets or sets the description. </summary> 
        ///
        /// <value> The description. </value>
        [JsonIgnore]
        public string Description
        {
            get
            {
                return this.MessageBody.Description;
            }
            set
            {
                this.MessageBody.Description = value;
            }
        }
        /// <summary> Gets or sets a value indicating whether the split. </summary> 
        ///
        /// <value> true if split, false if not. </value>
        [JsonIgnore]
        public bool Split
        {
            get
            {
                return this.MessageBody.Split;
            }
            set
            {
                this.MessageBody.Split = value;
            }
        }
        /// <summary> Gets or sets a value indicating whether the should overwrite. </summary> 
        ///
        /// <value> true if should overwrite, false if not. </value>
        [JsonIgnore]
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
        
        /// <summary> Gets the message body. </summary> 
        ///
        /// <value> The message body. </value>
        [JsonIgnore]
        private RepositoryReplicateStoreItemRequestBody MessageBody
        {
            get
            {
                if (null == this._body)
                {
                    string jsonBody = BodyString;
                    _body = (string.IsNullOrEmpty(jsonBody) ?
                        new RepositoryReplicateStoreItemRequestBody() :
                        JsonConvert.DeserializeObject<RepositoryReplicateStoreItemRequestBody>(jsonBody, DefaultConverters));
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
            RepositoryReplicateStoreItemRequestBody body = JsonConvert.DeserializeObject<RepositoryReplicateStoreItemRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, JsonConverters.LabviewJsonConverter.Instance));
        }

        /// <summary> From lv. </summary> 
        ///
        /// <param name="generic"> The generic. </param>
        public static void FromLv(GenericMessage generic)
        {
            RepositoryReplicateStoreItemRequestBody body = JsonConvert.DeserializeObject<RepositoryReplicateStoreItemRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), JsonConverters.LabviewJsonConverter.Instance);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, DefaultConverters));
        }

        /// <summary> Gets body log string. </summary> 
        ///
        /// <returns> The body log string. </returns>
        public string GetBodyLogString()
        {
            return string.Empty
              + string.Format(CultureInfo.InvariantCulture, "StoreItemId={0} | ", this.StoreItemId)
              + string.Format(CultureInfo.InvariantCulture, "DownloadItemVersion={0} | ", this.DownloadItemVersion)
              + string.Format(CultureInfo.InvariantCulture, "StoreItemInstallerGuid={0} | ", this.StoreItemInstallerGuid)
              + string.Format(CultureInfo.InvariantCulture, "FeedName={0} | ", this.FeedName)
              + string.Format(CultureInfo.InvariantCulture, "Description={0} | ", this.Description)
              + string.Format(CultureInfo.InvariantCulture, "Split={0} | ", this.Split)
              + string.Format(CultureInfo.InvariantCulture, "ShouldOverwrite={0} | ", this.ShouldOverwrite);
        }
    }
}
