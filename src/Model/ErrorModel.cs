using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.Repository.Errors;
using NationalInstruments.Skyline.Repository.RepositoryMessages;
using MongoDB.Bson.Serialization.Attributes;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.Skyline.Repository.Model
{
    /// <summary>
    /// The MongoDB error model
    /// </summary>
    public class ErrorModel
    {
        /// <summary>
        /// The error name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The error message
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// The error arguments
        /// </summary>
        public List<string> Args { get; set; }

        /// <summary>
        /// The inner errors
        /// </summary>
        public List<ErrorModel> InnerErrors { get; set; }

        /// <summary>
        /// The Message Bus Error
        /// </summary>
        [BsonIgnore]
        public MessageBus.Error MessageBusError { get; private set; }

        /// <summary>
        /// Creates an error model with multiple inner errors
        /// </summary>
        /// <param name="error">The parent error</param>
        /// <param name="errors">A collection of the inner errors</param>
        public ErrorModel(MessageBus.Error error, IEnumerable<MessageBus.Error> errors) : this(error)
        {
            InnerErrors = errors.Select(t => new ErrorModel(t)).ToList();
        }

        /// <summary>
        /// Creates an error model with multiple inner errors
        /// </summary>
        /// <param name="errors">A collection of the inner errors</param>
        public ErrorModel(IEnumerable<ErrorModel> errors)
        {
            var errorList = errors.ToList();

            if (errorList.Count == 1)
            {
                var error = errorList.First();
                Name = error.Name;
                Message = error.Message;
                Args = error.Args;
                InnerErrors = error.InnerErrors;
                MessageBusError = error.MessageBusError;
            }
            else
            {
                var error = new MessageBus.Error(ErrorCodes.RepositoryServiceMultipleErrors);
                Name = error.Code.ToString();
                Message = error.Info;
                Args = error.Args;
                MessageBusError = error;
                InnerErrors = errorList;
            }
        }

        /// <summary>
        /// Creates an error model with multiple inner errors
        /// </summary>
        /// <param name="errors">A collection of the inner errors</param>
        public ErrorModel(IEnumerable<MessageBus.Error> errors) :
            this(new MessageBus.Error(ErrorCodes.RepositoryServiceMultipleErrors), errors) { }

        /// <summary>
        /// Returns a Repository.RepositoryMessages.ErrorEntry
        /// </summary>
        public ErrorEntry ToErrorEntry()
        {
            return new ErrorEntry
            {
                Name = Name,
                Message = Message,
                Args = Args,
                InnerErrors = InnerErrors.Select(t => t.ToErrorEntry()).ToList()
            };
        }

        /// <summary>
        /// Creates an error model
        /// </summary>
        /// <param name="error">The error</param>
        public ErrorModel(MessageBus.Error error)
        {
            Name = error.Code.ToString();
            Message = error.Info;
            Args = error.Args;
            MessageBusError = error;
            InnerErrors = new List<ErrorModel>();
        }
    }
}
