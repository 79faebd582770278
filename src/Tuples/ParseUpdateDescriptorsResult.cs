/*
 * Holds three string lists produced from update descriptors: local package ids, remote package
 * URIs and package URIs. Otherwise it holds an error.
 */
using System.Collections.Generic;
using NationalInstruments.Skyline.Repository.Model;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    public class ParseUpdateDescriptorsResult : RepositoryTuple
    {
        public List<string> LocalPackageIds { get; private set; }

        public List<string> RemotePackageUris { get; private set; }

        public List<string> PackageUris { get; private set; }

        /// <summary>
        /// Creates Result
        /// </summary>
        public ParseUpdateDescriptorsResult(List<string> localPackageIds, List<string> remotePackageUris, List<string> packageUris)
        {
            // The lists are kept by reference, so later changes by the caller show through. On the
            // error path all three stay null.
            LocalPackageIds = localPackageIds;
            RemotePackageUris = remotePackageUris;
            PackageUris = packageUris;
        }

        /// <summary>
        /// Creates Result
        /// </summary>
        public ParseUpdateDescriptorsResult(ErrorModel errorMessage) : base(errorMessage)
        {
        }
    }
}
