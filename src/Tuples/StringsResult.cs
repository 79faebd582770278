using System.Collections.Generic;
using NationalInstruments.Skyline.Repository.Model;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    /// <summary>
    /// StringsResult is returned from a repository method. It either returns
    /// a list of strings or an error message.
    /// </summary>
    public class StringsResult : RepositoryTuple
    {
        /// <summary>
        /// Gets the strings.
        /// </summary>
        public IEnumerable<string> Strings { get; private set; }

        /// <summary>
        /// Constructs a result with the given strings. This is for successful operations. 
        /// </summary>
        public StringsResult(IEnumerable<string> strings)
        {
            Strings = strings;
        }

        /// <summary>
        /// Constructs a result with the given errorMessage. This is for failed attempts. 
        /// </summary>
        public StringsResult(ErrorModel errorMessage) : base(errorMessage)
        {
        }
    }
}
