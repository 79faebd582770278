/*
 * Wraps a job-listing request for the message bus. The four filter lists live in a
 * RepositoryListJobsRequestBody that is parsed from the message's body text on first access and
 * then cached, and every property reads and writes that cached object. GetMessageBodyAsBytes
 * serializes the cache back to UTF-8 JSON, so changes made through the properties are what get
 * sent. The static ToLv and FromLv re-encode a GenericMessage body between the DefaultConverters
 * form and the LabviewJsonConverter.Instance form, and GetBodyLogString renders the lists for
 * logging.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using NationalInstruments.Skyline.MessageBus.JsonConverters;
using Newtonsoft.Json;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    [Message(Name = "RepositoryListJobsRequest")]
    public class RepositoryListJobsRequest : RequestMessage
    {
        /// <summary>
        /// Same text as the Message attribute name, and passed to the base constructor as the
        /// message name.
        /// </summary>
        public const string Name = "RepositoryListJobsRequest";

        /// <summary>
        /// Cache filled by MessageBody on first use and null until then.
        /// </summary>
        private RepositoryListJobsRequestBody _body;

        /// <summary>
        /// Passed as the third base-constructor argument, so every request built from filter lists
        /// gets this fixed routing value.
        /// </summary>
        private const string RoutingParam = "Repository";

        /// <summary>
        /// Used for an incoming message: the header and raw body go to the base class, and nothing
        /// is parsed until a property touches MessageBody.
        /// </summary>
        [JsonConstructor]
        public RepositoryListJobsRequest(MessageHeader header, byte[] body)
            : base(header, body)
        {
            
        }

        public RepositoryListJobsRequest(List<string> ids, List<JobOperation> operations, List<JobStatus> statuses, List<string> resourceIds)
            :base(Name, "application/json", RoutingParam)
        {
            // Each assignment goes through MessageBody, so the first one builds the cached body
            // (empty when BodyString is null or empty) and the later ones fill it in.
            Ids = ids;
            Operations = operations;
            Statuses = statuses;
            ResourceIds = resourceIds;
        }
        
        /// <summary>
        /// Kept out of the message's own JSON, because the value travels inside the serialized body
        /// instead.
        /// </summary>
        [JsonIgnore]
        public List<string> Ids
        {
            get { return MessageBody.Ids; }
            set { MessageBody.Ids = value; }
        }
        [JsonIgnore]
        public List<JobOperation> Operations
        {
            get { return MessageBody.Operations; }
            set { MessageBody.Operations = value; }
        }
        [JsonIgnore]
        public List<JobStatus> Statuses
        {
            get { return MessageBody.Statuses; }
            set { MessageBody.Statuses = value; }
        }
        [JsonIgnore]
        public List<string> ResourceIds
        {
            get { return MessageBody.ResourceIds; }
            set { MessageBody.ResourceIds = value; }
        }

        [JsonIgnore]
        private RepositoryListJobsRequestBody MessageBody
        {
            get
            {
                // Only the first access parses. A null or empty body string yields a body whose
                // lists are all null, so callers must expect null lists.
                if (_body == null)
                {
                    var body = BodyString;
                    _body = String.IsNullOrEmpty(body) ? new RepositoryListJobsRequestBody() :
                                           JsonConvert.DeserializeObject<RepositoryListJobsRequestBody>(body, DefaultConverters);
                }
                return _body;
            }
        }

        protected override byte[] GetMessageBodyAsBytes()
        {
            // Serializes the cached object rather than the original bytes, so values set through
            // the properties are what go out.
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, DefaultConverters));
        }

        public static void ToLv(GenericMessage generic)
        {
            // Parses with DefaultConverters and writes back with LabviewJsonConverter.Instance,
            // replacing BodyBytes in place. FromLv is the inverse step.
            var body = JsonConvert.DeserializeObject<RepositoryListJobsRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, LabviewJsonConverter.Instance));
        }

        public static void FromLv(GenericMessage generic)
        {
            var body = JsonConvert.DeserializeObject<RepositoryListJobsRequestBody>(Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, DefaultConverters));
        }

        public string GetBodyLogString()
        {
            var logString = string.Empty;

            // Each list is rendered as JSON after a label and a " | " separator. For example, Ids
            // of ["a","b"] gives Ids=["a","b"] | and a null list gives Ids=null | .
            logString += string.Format(CultureInfo.InvariantCulture, "Ids={0} | ", JsonConvert.SerializeObject(Ids, DefaultConverters));
            logString += string.Format(CultureInfo.InvariantCulture, "Operations={0} | ", JsonConvert.SerializeObject(Operations, DefaultConverters));
            logString += string.Format(CultureInfo.InvariantCulture, "Statuses={0} | ", JsonConvert.SerializeObject(Statuses, DefaultConverters));
            logString += string.Format(CultureInfo.InvariantCulture, "ResourceIds={0} | ", JsonConvert.SerializeObject(ResourceIds, DefaultConverters));

            return logString;
        }
    }

    /// <summary>
    /// Plain data holder. The JsonProperty attributes fix the lower-camel keys ids, operations,
    /// statuses and resourceIds on the wire, regardless of the C# property names.
    /// </summary>
    public class RepositoryListJobsRequestBody
    {
        /// <summary>
        /// JSON element nameof(RepositoryListJobsRequestBody.Ids)
        /// </summary>
        [JsonProperty("ids")]
        public List<string> Ids { get; set; }

        /// <summary>
        /// JSON element nameof(RepositoryListJobsRequestBody.Operations)
        /// </summary>
        [JsonProperty("operations")]
        public List<JobOperation> Operations { get; set; }

        /// <summary>
        /// JSON element nameof(RepositoryListJobsRequestBody.Statuses)
        /// </summary>
        [JsonProperty("statuses")]
        public List<JobStatus> Statuses { get; set; }

        /// <summary>
        /// JSON element nameof(RepositoryListJobsRequestBody.ResourceIds)
        /// </summary>
        [JsonProperty("resourceIds")]
        public List<string> ResourceIds { get; set; }
    }
} 
