using System.Collections.Generic;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.Repository.Model;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    /// <summary>
    /// A Repository Tuple is either returned from a user facing repository command or as a result of the Repository control
    /// handling messages. It holds either an error or the result of the operation.
    /// </summary>
    public abstract class RepositoryTuple
    {
        private ErrorModel _errorMessage;

        /// <summary>
        /// The error message of this tuple.
        /// </summary>
        public ErrorModel ErrorMessage
        {
            get { return _errorMessage; }
            private set
            {
                if (value != null)
                {
                    _errorMessage = value;
                }
            }
        }

        /// <summary>
        /// Whether or not this tuple contains an error
        /// </summary>
        public bool HasError { get { return _errorMessage != null; } }

        /// <summary>
        /// Whether or not this tuple failed, but actually completed partially
        /// This is used for something like Creating a feed, with a set of packages,
        /// where everything was fine, but one of the intial packages had an error with
        /// it, which leads the create to produce a tuple with error object,
        /// but completed partially as true. 
        /// </summary>
        public bool CompletedPartially { get; private set; }

        /// <summary>
        /// Constructor for error tuple that may have completed partially
        /// </summary>
        protected RepositoryTuple(ErrorModel errorMessage, bool completedPartially)
        {
            ErrorMessage = errorMessage;
            CompletedPartially = completedPartially;
        }

        /// <summary>
        /// Constructor for error tuple
        /// </summary>
        protected RepositoryTuple(Error errorMessage)
        {
            ErrorMessage = new ErrorModel(errorMessage);
        }

        /// <summary>
        /// Constructor for error tuple
        /// </summary>
        protected RepositoryTuple(ErrorModel errorMessage)
        {
            ErrorMessage = errorMessage;
        }

        /// <summary>
        /// Constructor for an aggregate error
        /// </summary>
        protected RepositoryTuple(IEnumerable<ErrorModel> errors)
        {
            ErrorMessage = new ErrorModel(errors);
        }

        /// <summary>
        /// Constructor for an aggregate error
        /// </summary>
        protected RepositoryTuple(IEnumerable<ErrorModel> errors, bool completedPartially)
        {
            ErrorMessage = new ErrorModel(errors);
            CompletedPartially = completedPartially;
        }

        protected RepositoryTuple()
        {
        }
    }
}
