using NationalInstruments.Skyline.Repository.Model;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    /// <summary>
    /// A StringResult is returned from a repository method. It either returns
    /// a string result of a repository query or an error message.
    /// </summary>
    public class StringResult : RepositoryTuple
    {
        /// <summary>
        /// Accessor for the result string.
        /// </summary>
        public string Data { get; private set; }

        /// <summary>
        /// Construct a result with the given message. This is for successful operations. 
        /// </summary>
        public StringResult(string data)
        {
            Data = data;
        }

        /// <summary>
        /// Construct a result with the given errorMessage. This is for failed attempts. 
        /// </summary>
        public StringResult(ErrorModel errorMessage) : base(errorMessage)
        {
        }
    }
}
