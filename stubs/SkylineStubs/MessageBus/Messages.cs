// Stand-in for the Skyline message bus library (NationalInstruments.Skyline.MessageBus), written from its callers in
// this project; not the real library. Messages, headers and the message attribute.
using System;
using System.Collections.Generic;
using System.Text;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace NationalInstruments.Skyline.MessageBus
{
    /// <summary>
    /// Names the message that a class represents.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class MessageAttribute : Attribute
    {
        /// <summary>
        /// The message name.
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// The header of a message: its name, routing, correlation, error and properties.
    /// </summary>
    public class MessageHeader
    {
        /// <summary>
        /// The message name.
        /// </summary>
        [JsonProperty("messageName")]
        public string MessageName { get; set; }

        /// <summary>
        /// The content type of the body.
        /// </summary>
        [JsonProperty("contentType")]
        public string ContentType { get; set; }

        /// <summary>
        /// The parameter used to route the message.
        /// </summary>
        [JsonProperty("routingParam")]
        public string RoutingParam { get; set; }

        /// <summary>
        /// Where the response to a request goes.
        /// </summary>
        [JsonProperty("replyTo")]
        public string ReplyTo { get; set; }

        /// <summary>
        /// Joins a response to its request.
        /// </summary>
        [JsonProperty("correlationId")]
        public string CorrelationId { get; set; }

        /// <summary>
        /// The error that a response carries, if any.
        /// </summary>
        [JsonProperty("error")]
        public Error Error { get; set; }

        /// <summary>
        /// Named properties of the message.
        /// </summary>
        [JsonProperty("properties")]
        public Dictionary<string, string> Properties { get; set; } = new Dictionary<string, string>();
    }

    /// <summary>
    /// A message as it travels on the bus: a header and the body's bytes.
    /// </summary>
    public class GenericMessage
    {
        /// <summary>
        /// Initializes a message from its header and body.
        /// </summary>
        public GenericMessage(MessageHeader header, byte[] body)
        {
            Header = header;
            BodyBytes = body;
        }

        /// <summary>
        /// The message header.
        /// </summary>
        public MessageHeader Header { get; }

        /// <summary>
        /// The message name.
        /// </summary>
        public string MessageName => Header?.MessageName;

        /// <summary>
        /// The body's bytes.
        /// </summary>
        public byte[] BodyBytes { get; set; }
    }

    /// <summary>
    /// The base of every typed message.
    /// </summary>
    public abstract class MessageBase
    {
        /// <summary>
        /// Content types.
        /// </summary>
        public static class MimeTypes
        {
            /// <summary>
            /// JSON content.
            /// </summary>
            public const string Json = "application/json";
        }

        /// <summary>
        /// JSON content.
        /// </summary>
        public const string JsonContentType = MimeTypes.Json;

        /// <summary>
        /// The converters of the bus's JSON form: enums are written by name.
        /// </summary>
        public static readonly JsonConverter[] DefaultConverters = { new StringEnumConverter() };

        /// <summary>
        /// Initializes a message received from the bus.
        /// </summary>
        protected MessageBase(MessageHeader header, byte[] body)
        {
            Header = header ?? new MessageHeader();
            BodyBytes = body;
        }

        /// <summary>
        /// Initializes a new message.
        /// </summary>
        protected MessageBase(string name, string contentType, string routingParam)
        {
            Header = new MessageHeader { MessageName = name, ContentType = contentType, RoutingParam = routingParam };
        }

        /// <summary>
        /// The message header.
        /// </summary>
        [JsonIgnore]
        public MessageHeader Header { get; }

        /// <summary>
        /// The body's bytes as received.
        /// </summary>
        [JsonIgnore]
        public byte[] BodyBytes { get; set; }

        /// <summary>
        /// The body as received, as text.
        /// </summary>
        [JsonIgnore]
        protected string BodyString => BodyBytes == null ? null : Encoding.UTF8.GetString(BodyBytes);

        /// <summary>
        /// Serializes the message body.
        /// </summary>
        protected abstract byte[] GetMessageBodyAsBytes();

        /// <summary>
        /// Returns the message as it travels on the bus.
        /// </summary>
        public GenericMessage ToGenericMessage()
        {
            return new GenericMessage(Header, GetMessageBodyAsBytes());
        }
    }

    /// <summary>
    /// A request: routed to a service, answered by a response with the same correlation id.
    /// </summary>
    public abstract class RequestMessage : MessageBase, IRoutingSource
    {
        /// <summary>
        /// Initializes a request received from the bus.
        /// </summary>
        protected RequestMessage(MessageHeader header, byte[] body) : base(header, body)
        {
        }

        /// <summary>
        /// Initializes a new request.
        /// </summary>
        protected RequestMessage(string name, string contentType, string routingParam) : base(name, contentType, routingParam)
        {
            Header.CorrelationId = Guid.NewGuid().ToString();
        }

        /// <inheritdoc/>
        [JsonIgnore]
        public string ReplyTo => Header.ReplyTo;

        /// <inheritdoc/>
        [JsonIgnore]
        public string CorrelationId => Header.CorrelationId;

        /// <summary>
        /// Reads a header property as a bool.
        /// </summary>
        protected bool GetBoolProperty(string name)
        {
            return bool.TryParse(GetStringProperty(name), out var value) && value;
        }

        /// <summary>
        /// Reads a header property.
        /// </summary>
        protected string GetStringProperty(string name)
        {
            return Header.Properties.TryGetValue(name, out var value) ? value : null;
        }

        /// <summary>
        /// Sets a header property.
        /// </summary>
        protected void SetProperty(string name, string value)
        {
            Header.Properties[name] = value;
        }
    }

    /// <summary>
    /// A response to a request.
    /// </summary>
    public abstract class ResponseMessage : MessageBase
    {
        /// <summary>
        /// Initializes a response received from the bus.
        /// </summary>
        protected ResponseMessage(MessageHeader header, byte[] body) : base(header, body)
        {
        }

        /// <summary>
        /// Initializes a new response routed to the request's reply address.
        /// </summary>
        protected ResponseMessage(string name, string contentType, string replyTo) : base(name, contentType, replyTo)
        {
        }

        /// <summary>
        /// The correlation id of the request this answers.
        /// </summary>
        [JsonIgnore]
        public string CorrelationId
        {
            get => Header.CorrelationId;
            set => Header.CorrelationId = value;
        }

        /// <summary>
        /// The error of a failed request.
        /// </summary>
        [JsonIgnore]
        public Error Error
        {
            get => Header.Error;
            set => Header.Error = value;
        }
    }

    /// <summary>
    /// A message sent to every listener.
    /// </summary>
    public abstract class BroadcastMessage : MessageBase
    {
        /// <summary>
        /// Initializes a broadcast received from the bus.
        /// </summary>
        protected BroadcastMessage(MessageHeader header, byte[] body) : base(header, body)
        {
        }

        /// <summary>
        /// Initializes a new broadcast.
        /// </summary>
        protected BroadcastMessage(string name, string contentType, string routingParam) : base(name, contentType, routingParam)
        {
        }
    }
}
