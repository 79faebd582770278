/*
 * Holds either a package sequence or an error. The sequence is stored by reference without
 * copying, and Packages is null on error.
 */
using NationalInstruments.Skyline.Repository.Model;
using System.Collections.Generic;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    public class PackagesResult : RepositoryTuple
    {
        /// <summary>
        /// Get the packages from the command
        /// </summary>
        public IEnumerable<PackageModel> Packages { get; private set; }

        public PackagesResult(IEnumerable<PackageModel> packages)
        {
            Packages = packages;
        }

        public PackagesResult(ErrorModel errorMessage) : base(errorMessage)
        {
        }
    }
}
