/*
 * A job result carrying only a job id and, optionally, an error.
 */
using NationalInstruments.Skyline.Repository.Model;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    public class SimpleJobResult : JobResult
    {
        public SimpleJobResult(string jobId) : base(jobId)
        {
        }

        public SimpleJobResult(string jobId, ErrorModel errorMessage) : base(jobId, errorMessage)
        {
        }
    }
}
