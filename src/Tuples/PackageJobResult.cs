/*
 * Pairs a job id with a message-level package entry, or with an error. Package stays null on the
 * error path.
 */
using NationalInstruments.Skyline.Repository.Model;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    public class PackageJobResult : JobResult
    {
        public RepositoryMessages.PackageEntry Package { get; private set; }

        public PackageJobResult(string jobId, RepositoryMessages.PackageEntry package) : base(jobId)
        {
            Package = package;
        }

        public PackageJobResult(string jobId, ErrorModel errorMessage) : base(jobId, errorMessage)
        {
        }
    }
}
