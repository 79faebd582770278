using System.Threading.Tasks;
using NationalInstruments.Skyline.Repository.Tuples;

namespace NationalInstruments.Skyline.Repository.Commands.RequestCommands
{
    /// <summary>
    /// A command that runs the job of one repository request.
    /// </summary>
    internal interface IRequestCommand
    {
        /// <summary>
        /// Runs the job.
        /// </summary>
        /// <returns>Task that provides the <see cref="JobResult"/> of the job when complete.</returns>
        Task<JobResult> ExecuteAsync();
    }
}
