// Stand-in for the NI Package Manager .NET API (NationalInstruments.PackageManagement.Api), written from its callers; not the real library.

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace NationalInstruments.PackageManagement.Api
{
    /// <summary>The control fields of a package.</summary>
    public class PackageMetadata
    {
        /// <summary>
        /// Creates the metadata from fields in file order. Names are compared case-insensitively;
        /// a repeated name keeps its first position and takes the last value.
        /// </summary>
        public PackageMetadata(IEnumerable<KeyValuePair<string, string>> fields)
        {
            ArgumentNullException.ThrowIfNull(fields);
            var copy = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var field in fields)
            {
                copy[field.Key] = field.Value;
            }

            Fields = new ReadOnlyDictionary<string, string>(copy);
        }

        /// <summary>The control fields in file order; keys are compared case-insensitively.</summary>
        public IReadOnlyDictionary<string, string> Fields { get; }
    }
}
