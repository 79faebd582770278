// Stand-in for the Skyline message bus library (NationalInstruments.Skyline.MessageBus), written from its callers in
// this project; not the real library. Registered error codes, errors and small helpers.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace NationalInstruments.Skyline.MessageBus
{
    /// <summary>
    /// A registered error: its area, name and message format.
    /// </summary>
    public class ErrorCode
    {
        private static readonly Dictionary<string, ErrorCode> Registered = new Dictionary<string, ErrorCode>();

        private ErrorCode(string area, string name, string message)
        {
            Area = area;
            Name = name;
            Message = message;
        }

        /// <summary>
        /// The area that registered the error.
        /// </summary>
        public string Area { get; }

        /// <summary>
        /// The error's name within its area.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The message, a format string for the error's arguments.
        /// </summary>
        public string Message { get; }

        /// <summary>
        /// Registers an error code.
        /// </summary>
        public static ErrorCode Register(string area, string name, string message)
        {
            var code = new ErrorCode(area, name, message);
            lock (Registered)
            {
                Registered[code.ToString()] = code;
            }
            return code;
        }

        /// <summary>
        /// Finds a registered code by its full name, or makes an unregistered one with the given message.
        /// </summary>
        internal static ErrorCode Find(string fullName, string message)
        {
            lock (Registered)
            {
                if (fullName != null && Registered.TryGetValue(fullName, out var code))
                {
                    return code;
                }
            }
            var separator = fullName?.LastIndexOf('.') ?? -1;
            return new ErrorCode(separator < 0 ? string.Empty : fullName.Substring(0, separator), fullName?.Substring(separator + 1), message);
        }

        /// <summary>
        /// The full name: area and name.
        /// </summary>
        public override string ToString()
        {
            return string.IsNullOrEmpty(Area) ? Name : $"{Area}.{Name}";
        }
    }

    /// <summary>
    /// An error: a registered code with the arguments of its message.
    /// </summary>
    public class Error
    {
        /// <summary>
        /// Initializes an error without arguments.
        /// </summary>
        public Error(ErrorCode code) : this(code, new string[0])
        {
        }

        /// <summary>
        /// Initializes an error with the arguments of its message.
        /// </summary>
        public Error(ErrorCode code, string[] args)
        {
            Code = code;
            Args = (args ?? new string[0]).ToList();
        }

        [JsonConstructor]
        private Error(string name, string message, List<string> args) : this(ErrorCode.Find(name, message), args?.ToArray())
        {
        }

        /// <summary>
        /// The error code.
        /// </summary>
        [JsonIgnore]
        public ErrorCode Code { get; }

        /// <summary>
        /// The error's full name.
        /// </summary>
        [JsonProperty("name")]
        private string Name => Code.ToString();

        /// <summary>
        /// The code's message formatted with the arguments.
        /// </summary>
        [JsonProperty("message")]
        public string Info => Args.Count == 0 ? Code.Message : string.Format(Code.Message, Args.ToArray<object>());

        /// <summary>
        /// The arguments of the message.
        /// </summary>
        [JsonProperty("args")]
        public List<string> Args { get; }

        /// <summary>
        /// The error's name and message.
        /// </summary>
        public override string ToString()
        {
            return $"{Code}: {Info}";
        }
    }

    /// <summary>
    /// An exception of a Skyline service.
    /// </summary>
    public class SkylineException : Exception
    {
        /// <summary>
        /// Initializes the exception with its message.
        /// </summary>
        public SkylineException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// String helpers.
    /// </summary>
    public static class StringExtension
    {
        /// <summary>
        /// Compares two strings ordinally, ignoring case.
        /// </summary>
        public static bool EqualsIgnoringCase(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }
    }
}
