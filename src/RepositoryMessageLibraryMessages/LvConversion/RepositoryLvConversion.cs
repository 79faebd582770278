/*
 * Publishes a fixed table through MEF as an ILvConversion export, pairing each repository message
 * name with the two static methods that convert that message to and from the Lv form. The table is
 * a static list built once when the class is first initialized. Every instance that MEF creates
 * exposes that same list through the Conversions property. Nothing is computed per call: consumers
 * read the pairs and pick a MessageConversion by its string key. No lookup or conversion happens
 * in this class itself.
 */
using NationalInstruments.Skyline.Repository.RepositoryMessages;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using NationalInstruments.Skyline.MessageBus;

using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace NationalInstruments.Skyline.Repository.RepositoryMessageLibraryMessages.LvConversion
{
    // ReSharper disable once InconsistentNaming
    [Export(typeof(ILvConversion))]
    public class RepositoryLvConversion : ILvConversion
    {
        private static readonly List<KeyValuePair<string, MessageConversion>> ConversionList = new List<KeyValuePair<string, MessageConversion>>
        {
			new KeyValuePair<string, MessageConversion>("RepositoryAddPackageReferencesRequest",new MessageConversion(RepositoryAddPackageReferencesRequest.ToLv,RepositoryAddPackageReferencesRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryAddPackageReferencesResponse",new MessageConversion(RepositoryAddPackageReferencesResponse.ToLv,RepositoryAddPackageReferencesResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryCreateFeedRequest",new MessageConversion(RepositoryCreateFeedRequest.ToLv,RepositoryCreateFeedRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryCreateFeedResponse",new MessageConversion(RepositoryCreateFeedResponse.ToLv,RepositoryCreateFeedResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryCloneFeedRequest",new MessageConversion(RepositoryCloneFeedRequest.ToLv,RepositoryCloneFeedRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryCloneFeedResponse",new MessageConversion(RepositoryCloneFeedResponse.ToLv,RepositoryCloneFeedResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryDeletePackageRequest",new MessageConversion(RepositoryDeletePackageRequest.ToLv,RepositoryDeletePackageRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryDeletePackageResponse",new MessageConversion(RepositoryDeletePackageResponse.ToLv,RepositoryDeletePackageResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryGetPackageRequest",new MessageConversion(RepositoryGetPackageRequest.ToLv,RepositoryGetPackageRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryGetPackageResponse",new MessageConversion(RepositoryGetPackageResponse.ToLv,RepositoryGetPackageResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryGetFeedRequest",new MessageConversion(RepositoryGetFeedRequest.ToLv,RepositoryGetFeedRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryGetFeedResponse",new MessageConversion(RepositoryGetFeedResponse.ToLv,RepositoryGetFeedResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryListPackagesRequest",new MessageConversion(RepositoryListPackagesRequest.ToLv,RepositoryListPackagesRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryListPackagesResponse",new MessageConversion(RepositoryListPackagesResponse.ToLv,RepositoryListPackagesResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryListFeedPackagesRequest",new MessageConversion(RepositoryListFeedPackagesRequest.ToLv,RepositoryListFeedPackagesRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryListFeedPackagesResponse",new MessageConversion(RepositoryListFeedPackagesResponse.ToLv,RepositoryListFeedPackagesResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryListFeedsRequest",new MessageConversion(RepositoryListFeedsRequest.ToLv,RepositoryListFeedsRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryListFeedsResponse",new MessageConversion(RepositoryListFeedsResponse.ToLv,RepositoryListFeedsResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryRemovePackageReferencesRequest",new MessageConversion(RepositoryRemovePackageReferencesRequest.ToLv,RepositoryRemovePackageReferencesRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryRemovePackageReferencesResponse",new MessageConversion(RepositoryRemovePackageReferencesResponse.ToLv,RepositoryRemovePackageReferencesResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryDeleteFeedRequest",new MessageConversion(RepositoryDeleteFeedRequest.ToLv,RepositoryDeleteFeedRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryDeleteFeedResponse",new MessageConversion(RepositoryDeleteFeedResponse.ToLv,RepositoryDeleteFeedResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryReplicateFeedRequest",new MessageConversion(RepositoryReplicateFeedRequest.ToLv,RepositoryReplicateFeedRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryReplicateFeedResponse",new MessageConversion(RepositoryReplicateFeedResponse.ToLv,RepositoryReplicateFeedResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryUpdateFeedRequest",new MessageConversion(RepositoryUpdateFeedRequest.ToLv,RepositoryUpdateFeedRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryUpdateFeedResponse",new MessageConversion(RepositoryUpdateFeedResponse.ToLv,RepositoryUpdateFeedResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryJobCompleteBroadcast",new MessageConversion(RepositoryJobCompleteBroadcast.ToLv,RepositoryJobCompleteBroadcast.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryFeedJobCompleteBroadcast",new MessageConversion(RepositoryFeedJobCompleteBroadcast.ToLv,RepositoryFeedJobCompleteBroadcast.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryFeedsJobCompleteBroadcast",new MessageConversion(RepositoryFeedsJobCompleteBroadcast.ToLv,RepositoryFeedsJobCompleteBroadcast.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryPackageJobCompleteBroadcast",new MessageConversion(RepositoryPackageJobCompleteBroadcast.ToLv,RepositoryPackageJobCompleteBroadcast.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryUpdateDescriptorJobCompleteBroadcast",new MessageConversion(RepositoryUpdateDescriptorJobCompleteBroadcast.ToLv,RepositoryUpdateDescriptorJobCompleteBroadcast.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryGetJobRequest",new MessageConversion(RepositoryGetJobRequest.ToLv,RepositoryGetJobRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryGetJobResponse",new MessageConversion(RepositoryGetJobResponse.ToLv,RepositoryGetJobResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryListJobsRequest",new MessageConversion(RepositoryListJobsRequest.ToLv,RepositoryListJobsRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryListJobsResponse",new MessageConversion(RepositoryListJobsResponse.ToLv,RepositoryListJobsResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryImportFeedsRequest",new MessageConversion(RepositoryImportFeedsRequest.ToLv,RepositoryImportFeedsRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryImportFeedsResponse",new MessageConversion(RepositoryImportFeedsResponse.ToLv,RepositoryImportFeedsResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryCheckForUpdatesRequest",new MessageConversion(RepositoryCheckForUpdatesRequest.ToLv,RepositoryCheckForUpdatesRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryCheckForUpdatesResponse",new MessageConversion(RepositoryCheckForUpdatesResponse.ToLv,RepositoryCheckForUpdatesResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryApplyUpdatesRequest",new MessageConversion(RepositoryApplyUpdatesRequest.ToLv,RepositoryApplyUpdatesRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryApplyUpdatesResponse",new MessageConversion(RepositoryApplyUpdatesResponse.ToLv,RepositoryApplyUpdatesResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryGetUpdateDescriptorsRequest",new MessageConversion(RepositoryGetUpdateDescriptorsRequest.ToLv,RepositoryGetUpdateDescriptorsRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryGetUpdateDescriptorsResponse",new MessageConversion(RepositoryGetUpdateDescriptorsResponse.ToLv,RepositoryGetUpdateDescriptorsResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryCleanFeedRequest",new MessageConversion(RepositoryCleanFeedRequest.ToLv,RepositoryCleanFeedRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryCleanFeedResponse",new MessageConversion(RepositoryCleanFeedResponse.ToLv,RepositoryCleanFeedResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryUploadPackageResponse",new MessageConversion(RepositoryUploadPackageResponse.ToLv,RepositoryUploadPackageResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryQueryStoreItemsRequest",new MessageConversion(RepositoryQueryStoreItemsRequest.ToLv,RepositoryQueryStoreItemsRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryQueryStoreItemsResponse",new MessageConversion(RepositoryQueryStoreItemsResponse.ToLv,RepositoryQueryStoreItemsResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryGetStoreItemRequest",new MessageConversion(RepositoryGetStoreItemRequest.ToLv,RepositoryGetStoreItemRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryGetStoreItemResponse",new MessageConversion(RepositoryGetStoreItemResponse.ToLv,RepositoryGetStoreItemResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryReplicateStoreItemRequest",new MessageConversion(RepositoryReplicateStoreItemRequest.ToLv,RepositoryReplicateStoreItemRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryReplicateStoreItemResponse",new MessageConversion(RepositoryReplicateStoreItemResponse.ToLv,RepositoryReplicateStoreItemResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryImportStoreItemsRequest",new MessageConversion(RepositoryImportStoreItemsRequest.ToLv,RepositoryImportStoreItemsRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryImportStoreItemsResponse",new MessageConversion(RepositoryImportStoreItemsResponse.ToLv,RepositoryImportStoreItemsResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryGetPackageImportDescriptorsRequest",new MessageConversion(RepositoryGetPackageImportDescriptorsRequest.ToLv,RepositoryGetPackageImportDescriptorsRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryGetPackageImportDescriptorsResponse",new MessageConversion(RepositoryGetPackageImportDescriptorsResponse.ToLv,RepositoryGetPackageImportDescriptorsResponse.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryImportPackagesRequest",new MessageConversion(RepositoryImportPackagesRequest.ToLv,RepositoryImportPackagesRequest.FromLv)),
			new KeyValuePair<string, MessageConversion>("RepositoryImportPackagesResponse",new MessageConversion(RepositoryImportPackagesResponse.ToLv,RepositoryImportPackagesResponse.FromLv)),
        };

        /// <summary>
        /// Exposes the table as IEnumerable so callers see a read-only sequence type, though the
        /// object behind it is the shared List itself. The getter neither copies nor filters the
        /// list, and it does not sort it. Two reads therefore return the same object, in the
        /// declaration order of the initializer, with all 58 entries each time. Any lookup by name,
        /// and any handling of a missing or repeated key, is left to the consumer of this property.
        /// Enumerating it directly yields KeyValuePair items whose Key is the message name and
        /// whose Value is the converter pair.
        /// </summary>
        public IEnumerable<KeyValuePair<string, MessageConversion>> Conversions
        {
            // Returns the static field directly instead of a new collection, so this property
            // allocates nothing and is as cheap as a field read, however many times consumers ask.
            // Because the same list instance backs every ILvConversion export of this class, code
            // that enumerates it from several places sees identical entries. A consumer that
            // builds its own index from these pairs, such as a dictionary keyed on the message
            // name, needs to do so only once.
            get { return ConversionList; }
        }
    }
}
