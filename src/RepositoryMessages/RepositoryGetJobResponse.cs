/*
 * Carries the reply to a job lookup, either a Job or an Error, addressed to the requester's reply
 * address. Both outgoing constructors take the reply address and the correlation id from the
 * incoming request's routing source. The Job property works on a lazily built body object, parsed
 * from the received body text or created empty, and GetMessageBodyAsBytes serializes it as UTF-8
 * JSON. ToLv and FromLv convert body bytes between the default and LabVIEW JSON formats.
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
    [Message(Name = "RepositoryGetJobResponse")]
    public class RepositoryGetJobResponse : ResponseMessage
    {
        public const string Name = "RepositoryGetJobResponse";
        
        /// <summary>
        /// Null until MessageBody is first read. The error constructor never touches it, so it is
        /// built only when the body is read or serialized.
        /// </summary>
        private RepositoryGetJobResponseBody _body;
        
        [JsonConstructor]
        public RepositoryGetJobResponse(MessageHeader header, byte[] body)
            : base(header, body)
        {

        }

        /// <summary>
        /// Success reply: it is addressed to routingSource.ReplyTo and copies its CorrelationId;
        /// setting Job builds the body through MessageBody.
        /// </summary>
        public RepositoryGetJobResponse(IRoutingSource routingSource, Job job) :
            base(Name, "application/json", routingSource.ReplyTo)
        {
            CorrelationId = routingSource.CorrelationId;
            Job = job;
        }

        /// <summary>
        /// Error reply: it sets only the base Error and leaves Job unset in the body.
        /// </summary>
        public RepositoryGetJobResponse(IRoutingSource routingSource, Error error) :
            base(Name, "application/json", routingSource.ReplyTo)
        {
            CorrelationId = routingSource.CorrelationId;
            Error = error;
        }
        
        [JsonIgnore]
        public Job Job
        {
            get { return MessageBody.Job; }
            set { MessageBody.Job = value; }
        }

        [JsonIgnore]
        private RepositoryGetJobResponseBody MessageBody
        {
            get
            {
                if (_body == null)
                {
                    var body = BodyString;
                    _body = String.IsNullOrEmpty(body) ? new RepositoryGetJobResponseBody() :
                                           JsonConvert.DeserializeObject<RepositoryGetJobResponseBody>(body, DefaultConverters);
                }
                return _body;
            }
        }

        protected override byte[] GetMessageBodyAsBytes()
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(MessageBody, DefaultConverters));
        }

        public static void ToLv(GenericMessage generic)
        {
            var body = JsonConvert.DeserializeObject<RepositoryGetJobResponseBody>(Encoding.UTF8.GetString(generic.BodyBytes), DefaultConverters);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, LabviewJsonConverter.Instance));
        }

        public static void FromLv(GenericMessage generic)
        {
            var body = JsonConvert.DeserializeObject<RepositoryGetJobResponseBody>(Encoding.UTF8.GetString(generic.BodyBytes), LabviewJsonConverter.Instance);
            generic.BodyBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, DefaultConverters));
        }

        public string GetBodyLogString()
        {
            var logString = string.Empty;
            
            logString += string.Format(CultureInfo.InvariantCulture, "Job={0} | ", Job);

            return logString;
        }
    }
    
    /// <summary>
    /// Wraps the Job under the JSON element "job".
    /// </summary>
    public class RepositoryGetJobResponseBody
    {
        /// <summary>
        /// JSON element nameof(RepositoryGetJobResponseBody.Job)
        /// </summary>
        [JsonProperty("job")]
        public Job Job { get; set; }
    }
} 
