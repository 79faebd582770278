/*
 * Carries the reply to a feed import request, either a job id or an Error, addressed to the
 * requester's reply address. Both outgoing constructors copy ReplyTo and CorrelationId from the
 * incoming routing source. The JobId property works on a lazily built body object, parsed from the
 * received body text or created empty, which GetMessageBodyAsBytes serializes as UTF-8 JSON. ToLv
 * and FromLv convert body bytes between the default and LabVIEW JSON formats.
 */
using System;
using System.Globalization;
using System.Text;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using NationalInstruments.Skyline.MessageBus.JsonConverters;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace NationalInstruments.Skyline.Repository.RepositoryMessages
{
    [Message(Name = "RepositoryImportFeedsResponse")]
    public class RepositoryImportFeedsResponse : ResponseMessage
    {
        public const string Name = "RepositoryImportFeedsResponse";
        
        /// <summary>
        /// Null until MessageBody is first read; the error constructor leaves it null.
        /// </summary>
        private RepositoryImportFeedsResponseBody _body;
        
        [JsonConstructor]
        public RepositoryImportFeedsResponse(MessageHeader header, byte[] body)
            : base(header, body)
        {

        }

        /// <summary>
        /// Job id reply; setting JobId creates the body object through MessageBody.
        /// </summary>
        public RepositoryImportFeedsResponse(IRoutingSource routingSource, string jobId) :
            base(Name, "application/json", routingSource.ReplyTo)
        {
            CorrelationId = routingSource.CorrelationId;
            JobId = jobId;
        }

        /// <summary>
        /// Error reply; JobId is never set, so a body built later has JobId null.
        /// </summary>
        public RepositoryImportFeedsResponse(IRoutingSource routingSource, Error error) :
            base(Name, "application/json", routingSource.ReplyTo)
        {
            CorrelationId = routingSource.CorrelationId;
            Error = error;
        }
        
        [JsonIgnore]
        public string JobId
        {
            get { return MessageBody.JobId; }
            set { MessageBody.JobId = value; }
        }

        [JsonIgnore]
        private RepositoryImportFeedsResponseBody MessageBody
        {
            get
            {
                if (_body == null)
                {
                    var body = BodyString;
                    _body = String.IsNullOrEmpty(body) ? new RepositoryImportFeedsResponseBody() :
                                           JsonConvert.DeserializeObject<RepositoryImportFeedsResponseBody>(body, DefaultConverters);
                }
                return _body;
            }
        }

        protected override byte[] GetMessageBodyAsBytes()
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, DefaultConverters));
        }

        /// <summary>
        /// Overwrites BodyBytes in place; a null BodyBytes makes Encoding.UTF8.GetString throw
        /// ArgumentNullException.
        /// </summary>
        public static void ToLv(GenericMessage generic)
        {
            var body = JsonConvert.DeserializeObject<RepositoryImportFeedsResponseBody>(Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, LabviewJsonConverter.Instance));
        }

        public static void FromLv(GenericMessage generic)
        {
            var body = JsonConvert.DeserializeObject<RepositoryImportFeedsResponseBody>(Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, DefaultConverters));
        }

        public string GetBodyLogString()
        {
            var logString = string.Empty;

            // For example, JobId "42" gives "JobId=42 | ".
            logString += string.Format(CultureInfo.InvariantCulture, "JobId={0} | ", JobId);

            return logString;
        }
    }
    
    /// <summary>
    /// Wraps the job id under the JSON element "jobId".
    /// </summary>
    public class RepositoryImportFeedsResponseBody
    {
        /// <summary>
        /// JSON element nameof(RepositoryImportFeedsResponseBody.JobId)
        /// </summary>
        [JsonProperty("jobId")]
        public string JobId { get; set; }
    }
} 
