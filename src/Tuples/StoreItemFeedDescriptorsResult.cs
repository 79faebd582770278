using NationalInstruments.Skyline.Repository.Model;
using System.Collections.Generic;
using NationalInstruments.Skyline.Repository.RepositoryMessages;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    /// <summary>
    /// A simple object containing the FeedUri, FeedPackageName and StoreItemProductName 
    /// of a feed that contains a StoreItem for a FeedPackage that exists on the Feed
    /// </summary>
    public class StoreItemFeedDescriptor
    {
        public string FeedUri { get; }

        public string FeedPackageName { get; }

        public string StoreItemProductName { get; }

        public StoreItemFeedDescriptor(string feedUri, string feedPackageName, string storeItemProductName)
        {
            FeedUri = feedUri;
            FeedPackageName = feedPackageName;
            StoreItemProductName = storeItemProductName;
        }
    }

    public class StoreItemFeedDescriptorsResult : RepositoryTuple
    {
        public List<StoreItemFeedDescriptor> StoreItemFeedDescriptors { get; private set; }

        public StoreItemFeedDescriptorsResult(List<StoreItemFeedDescriptor> storeItemFeedDescriptors)
        {
            StoreItemFeedDescriptors = storeItemFeedDescriptors;
        }

        public StoreItemFeedDescriptorsResult(ErrorModel errorMessage) : base(errorMessage)
        {
        }
    }
}
