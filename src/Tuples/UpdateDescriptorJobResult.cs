/*
 * Pairs a job id with an update descriptor list or an error. DescriptorList stays null when the
 * error constructor is used.
 */
using NationalInstruments.Skyline.Repository.Model;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    public class UpdateDescriptorJobResult : JobResult
    {
        public UpdateDescriptorListModel DescriptorList { get; private set; }

        public UpdateDescriptorJobResult(string jobId, UpdateDescriptorListModel descriptorList) : base(jobId)
        {
            DescriptorList = descriptorList;
        }

        public UpdateDescriptorJobResult(string jobId, ErrorModel errorMessage) : base(jobId, errorMessage)
        {
        }
    }
}
