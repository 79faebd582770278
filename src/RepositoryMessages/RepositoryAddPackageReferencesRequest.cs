/*
 * Defines a request message that asks the Repository route to add package references to a feed,
 * with a JSON body that holds the feed id and the list of references. The typed properties read
 * and write a cached body object, which is built from the message's body string on first access.
 * When the message is sent, that cached object is serialized back to UTF-8 JSON. Two static
 * helpers rewrite a generic message's body bytes in place, converting between the default JSON
 * converters and the LabVIEW JSON converter.
 */
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    /// <summary>
    /// Holds the JSON payload of the request; both fields stay null unless they are set or present
    /// in the JSON.
    /// </summary>
    public class RepositoryAddPackageReferencesRequestBody
    {
        [JsonProperty("feedId")]
        public string FeedId { get; set; }

        [JsonProperty("packageReferences")]
        public List<String> PackageReferences { get; set; }

        public RepositoryAddPackageReferencesRequestBody()
        {
        }
    }

    [Message(Name = RepositoryAddPackageReferencesRequest.Name)]
    public class RepositoryAddPackageReferencesRequest : RequestMessage
    {
        #region JsonConstructor

        [JsonConstructor]
        public RepositoryAddPackageReferencesRequest(MessageHeader header, byte[] body)
                : base(header, body)
        {
        }

        #endregion

        public const string Name = "RepositoryAddPackageReferencesRequest";
        private const string RoutingParam = "Repository";

        /// <summary>
        /// Setting the properties here goes through MessageBody, so the body object is created
        /// before either value is stored.
        /// </summary>
        public RepositoryAddPackageReferencesRequest(string feedId, List<String> packageReferences) :
                base(Name, "application/json", RoutingParam)
        {
            FeedId = feedId;
            PackageReferences = packageReferences;
        }

        /// <summary>
        /// Null until MessageBody is first read; after that, every property read and write shares
        /// this one instance.
        /// </summary>
        RepositoryAddPackageReferencesRequestBody _body;

        [JsonIgnore]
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

        [JsonIgnore]
        public List<String> PackageReferences
        {
            get
            {
                return this.MessageBody.PackageReferences;
            }
            set
            {
                this.MessageBody.PackageReferences = value;
            }
        }


        [JsonIgnore]
        private RepositoryAddPackageReferencesRequestBody MessageBody
        {
            get
            {
                if (_body == null)
                {
                    string bodyString = this.BodyString;
                    // An empty body string gives a new body with null fields rather than a
                    // deserialization error.
                    _body = string.IsNullOrEmpty(bodyString) ? new RepositoryAddPackageReferencesRequestBody() : JsonConvert.DeserializeObject<RepositoryAddPackageReferencesRequestBody>(bodyString, DefaultConverters);
                }

                return _body;
            }
        }

        protected override byte[] GetMessageBodyAsBytes()
        {
            // Serializes the cached object, so changes made through the properties appear in the
            // outgoing bytes.
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, DefaultConverters));
        }
        
        /// <summary>
        /// Parses the body with the default converters and re-serializes it with the LabVIEW
        /// converter; FromLv does the reverse.
        /// </summary>
        public static void ToLv(GenericMessage generic)
        {
            var body = JsonConvert.DeserializeObject<RepositoryAddPackageReferencesRequestBody>(
                Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters
            );
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(
                    body, JsonConverters.LabviewJsonConverter.Instance
                ));
        }
        
        public static void FromLv(GenericMessage generic)
        {
            var body = JsonConvert.DeserializeObject<RepositoryAddPackageReferencesRequestBody>(
                Encoding.UTF8.GetString(generic.BodyBytes), JsonConverters.LabviewJsonConverter.Instance
            );
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(
                    body, DefaultConverters
                ));
        }
        public string GetBodyLogString()
        {
            string logString = string.Empty;
            logString += string.Format(CultureInfo.InvariantCulture, "FeedId={0} | ", FeedId);
            // A null list is written as "null".
            logString += string.Format(CultureInfo.InvariantCulture, "PackageReferences={0} | ", JsonConvert.SerializeObject(PackageReferences, DefaultConverters));
            return logString;
        }
    }
}
