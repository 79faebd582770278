using NationalInstruments.Skyline.Repository.Model;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    /// <summary>
    /// A result of a command that retrieves a job.
    /// 
    /// However, this class doesn't track a jobId. 
    /// </summary>
    public class JobModelResult : RepositoryTuple
    {
        public JobModel Job { get; private set; }

        public JobModelResult(JobModel job)
        {
            Job = job;
        }

        public JobModelResult(ErrorModel errorMessage) : base(errorMessage)
        {
        }
    }
}
