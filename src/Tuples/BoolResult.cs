using NationalInstruments.Skyline.Repository.Model;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    /// <summary>
    /// A BoolResult is a return value from the repository. It either returns 
    /// a true or false value depending on the method that is called. If the 
    /// BoolResult contains an errorMessage, the method it called returned it.
    /// </summary>
    public class BoolResult : RepositoryTuple
    {
        /// <summary>
        /// Accessor for the result boolean.
        /// </summary>
        public bool Value { get; private set; }
        
        /// <summary>
        /// Construct a result with the given errorMessage. This is for failed attempts. 
        /// </summary>
        public BoolResult(ErrorModel errorMessage) : base(errorMessage)
        {
        }

        /// <summary>
        /// Construct a result with the given value. This is for successful operations.
        /// </summary>
        public BoolResult(bool value)
        {
            Value = value;
        }
    }
}
