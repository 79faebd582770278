using NationalInstruments.Skyline.Repository.Tuples;
using System;

namespace NationalInstruments.Skyline.Repository
{
    /// <summary>
    /// Event Args which carry the Repository's Job Result.
    /// </summary>
    internal class JobCompleteEventArgs : EventArgs
    {
        /// <summary>
        /// The Job Result for a completed Job.
        /// </summary>
        internal JobResult JobResult { get; set; }
    }
}
