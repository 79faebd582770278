/*
 * Holds either a single package model or an error. Package is null when the error constructor is
 * used.
 */
using NationalInstruments.Skyline.Repository.Model;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    public class PackageResult : RepositoryTuple
    {
        /// <summary>
        /// Get the package from the command
        /// </summary>
        public PackageModel Package { get; private set; }

        public PackageResult(PackageModel package)
        {
            Package = package;
        }

        public PackageResult(ErrorModel errorMessage) : base(errorMessage)
        {
        }
    }
}
