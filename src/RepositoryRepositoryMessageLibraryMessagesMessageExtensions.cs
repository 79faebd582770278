/*
 * Converts a GenericMessage from the message bus into the typed repository message it names, with
 * one extension method per message type. Each method compares MessageName with its type's exact
 * name. On a match it builds the typed object from the generic message's Header and BodyBytes. On
 * a mismatch it returns null instead of throwing, so callers can try converters and test for null.
 * The methods keep no state and need no order of calls. The class sits outside any namespace, so
 * callers need no using directive for it.
 */
using System.Diagnostics.CodeAnalysis;
using NationalInstruments.Skyline.MessageBus;

/// <summary>
/// CA1050 flags public types declared outside a namespace; this suppresses only that rule, only for
/// this class, and changes no runtime behaviour.
/// </summary>
[SuppressMessage("Microsoft.Design", "CA1050:DeclareTypesInNamespaces")]
public static class RepositoryRepositoryMessageLibraryMessagesMessageExtensions
{
	/// <summary>
	/// Returns null instead of throwing on a name mismatch, so a dispatcher can try this conversion
	/// on any bus message and branch on the result.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryAddPackageReferencesRequest ToRepositoryAddPackageReferencesRequest(this GenericMessage generic)
	{
		// The != test is ordinal and case-sensitive: "repositoryaddpackagereferencesrequest" fails
		// it, and so does a null MessageName, and both give null.
		if (generic.MessageName != "RepositoryAddPackageReferencesRequest") return null;
		// Header and BodyBytes go to the typed constructor as they are; what is done with the body
		// bytes is left to that type.
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryAddPackageReferencesRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Response twin of the method above: a message named "RepositoryAddPackageReferencesRequest"
	/// gets null here, since the whole name must equal "RepositoryAddPackageReferencesResponse".
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryAddPackageReferencesResponse ToRepositoryAddPackageReferencesResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryAddPackageReferencesResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryAddPackageReferencesResponse(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// A null generic is not caught: reading MessageName on it throws NullReferenceException, so
	/// the null return signals only a mismatched name.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCreateFeedRequest ToRepositoryCreateFeedRequest(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryCreateFeedRequest") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCreateFeedRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// The request and response converters for feed creation never both succeed on one message,
	/// because its name can equal at most one of the two literals.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCreateFeedResponse ToRepositoryCreateFeedResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryCreateFeedResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCreateFeedResponse(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// A name with a trailing space, such as "RepositoryCloneFeedRequest ", misses the exact match
	/// and yields null rather than an exception.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCloneFeedRequest ToRepositoryCloneFeedRequest(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryCloneFeedRequest") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCloneFeedRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Only "RepositoryCloneFeedResponse" passes; a clone request sent here yields null.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCloneFeedResponse ToRepositoryCloneFeedResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryCloneFeedResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCloneFeedResponse(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// The literal is a separate string from the class name, so renaming the typed class would not
	/// change which name this test accepts.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryDeletePackageRequest ToRepositoryDeletePackageRequest(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryDeletePackageRequest") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryDeletePackageRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Each successful call constructs a new object, so converting the same message twice gives two
	/// distinct instances.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryDeletePackageResponse ToRepositoryDeletePackageResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryDeletePackageResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryDeletePackageResponse(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Equality, not prefix matching: "RepositoryGetPackageImportDescriptorsRequest" shares the
	/// text "RepositoryGetPackage" but still returns null here.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetPackageRequest ToRepositoryGetPackageRequest(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryGetPackageRequest") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetPackageRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// For a non-null generic, a null result can only mean the name differed, since a constructor
	/// call never yields null.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetPackageResponse ToRepositoryGetPackageResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryGetPackageResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetPackageResponse(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// A get-package request passed here returns null: both names begin with "RepositoryGet", but
	/// the whole string must equal "RepositoryGetFeedRequest".
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetFeedRequest ToRepositoryGetFeedRequest(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryGetFeedRequest") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetFeedRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Like every converter in this class, a match builds the result from just two parts of the
	/// generic message, Header and BodyBytes; MessageName itself is not passed on.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetFeedResponse ToRepositoryGetFeedResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryGetFeedResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetFeedResponse(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// ListPackages and ListFeedPackages are different names: a "RepositoryListFeedPackagesRequest"
	/// message gets null here and needs ToRepositoryListFeedPackagesRequest.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryListPackagesRequest ToRepositoryListPackagesRequest(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryListPackagesRequest") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryListPackagesRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Accepts only "RepositoryListPackagesResponse"; the feed-scoped list response gets null here
	/// and is handled by its own converter below.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryListPackagesResponse ToRepositoryListPackagesResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryListPackagesResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryListPackagesResponse(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Distinct from the list-packages converter above even though the names overlap; each test
	/// accepts exactly one spelling.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryListFeedPackagesRequest ToRepositoryListFeedPackagesRequest(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryListFeedPackagesRequest") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryListFeedPackagesRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// On a match the response is built the same way as its request twin; only the name literal and
	/// the result type differ.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryListFeedPackagesResponse ToRepositoryListFeedPackagesResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryListFeedPackagesResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryListFeedPackagesResponse(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// "RepositoryListFeedsRequest" and "RepositoryListFeedPackagesRequest" both begin with
	/// "RepositoryListFeed", yet each converter accepts only its own full name.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryListFeedsRequest ToRepositoryListFeedsRequest(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryListFeedsRequest") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryListFeedsRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Returns null for any message that is not a list-feeds response, including the list-feeds
	/// request it answers.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryListFeedsResponse ToRepositoryListFeedsResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryListFeedsResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryListFeedsResponse(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Counterpart of ToRepositoryAddPackageReferencesRequest; the add and remove names differ, so
	/// neither converter accepts the other's messages.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryRemovePackageReferencesRequest ToRepositoryRemovePackageReferencesRequest(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryRemovePackageReferencesRequest") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryRemovePackageReferencesRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Null for every name other than "RepositoryRemovePackageReferencesResponse"; the test looks
	/// at nothing but MessageName.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryRemovePackageReferencesResponse ToRepositoryRemovePackageReferencesResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryRemovePackageReferencesResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryRemovePackageReferencesResponse(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Only the name is checked before construction; whether the body bytes suit a delete-feed
	/// request is not examined here.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryDeleteFeedRequest ToRepositoryDeleteFeedRequest(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryDeleteFeedRequest") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryDeleteFeedRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Any mismatch returns null, including a case difference such as
	/// "RepositoryDeleteFeedresponse".
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryDeleteFeedResponse ToRepositoryDeleteFeedResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryDeleteFeedResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryDeleteFeedResponse(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Replicate-feed and replicate-store-item messages have different names, so this returns null
	/// for "RepositoryReplicateStoreItemRequest".
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryReplicateFeedRequest ToRepositoryReplicateFeedRequest(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryReplicateFeedRequest") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryReplicateFeedRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Exact match against "RepositoryReplicateFeedResponse"; on a mismatch nothing is constructed
	/// and no exception is raised.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryReplicateFeedResponse ToRepositoryReplicateFeedResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryReplicateFeedResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryReplicateFeedResponse(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Same shape as every converter here: a name test that returns null early, then one
	/// constructor call on Header and BodyBytes.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryUpdateFeedRequest ToRepositoryUpdateFeedRequest(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryUpdateFeedRequest") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryUpdateFeedRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// A caller that must handle both update-feed messages can call this and the request converter
	/// and check which result is non-null.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryUpdateFeedResponse ToRepositoryUpdateFeedResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryUpdateFeedResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryUpdateFeedResponse(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Broadcasts follow the same rule as requests and responses: a message named
	/// "RepositoryJobCompleteBroadcast" converts, and any other name returns null.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryJobCompleteBroadcast ToRepositoryJobCompleteBroadcast(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryJobCompleteBroadcast") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryJobCompleteBroadcast(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// "RepositoryFeedJobCompleteBroadcast" and "RepositoryFeedsJobCompleteBroadcast" differ by one
	/// letter; this converter accepts only the form without the "s".
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryFeedJobCompleteBroadcast ToRepositoryFeedJobCompleteBroadcast(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryFeedJobCompleteBroadcast") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryFeedJobCompleteBroadcast(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Accepts only the plural "Feeds" form; the one-letter-shorter feed broadcast name returns
	/// null here.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryFeedsJobCompleteBroadcast ToRepositoryFeedsJobCompleteBroadcast(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryFeedsJobCompleteBroadcast") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryFeedsJobCompleteBroadcast(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Package-level job broadcast; the plain "RepositoryJobCompleteBroadcast" is a different name
	/// and yields null.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryPackageJobCompleteBroadcast ToRepositoryPackageJobCompleteBroadcast(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryPackageJobCompleteBroadcast") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryPackageJobCompleteBroadcast(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Matched on the whole name, so neither "RepositoryJobCompleteBroadcast" nor any other job
	/// broadcast converts here.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryUpdateDescriptorJobCompleteBroadcast ToRepositoryUpdateDescriptorJobCompleteBroadcast(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryUpdateDescriptorJobCompleteBroadcast") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryUpdateDescriptorJobCompleteBroadcast(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// A job broadcast is not accepted here, even though both concern jobs; only
	/// "RepositoryGetJobRequest" passes.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetJobRequest ToRepositoryGetJobRequest(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryGetJobRequest") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetJobRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Returns the typed get-job response on an exact name match and null otherwise; no other field
	/// of the message affects whether null is returned.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetJobResponse ToRepositoryGetJobResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryGetJobResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetJobResponse(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// "RepositoryGetJobRequest" and "RepositoryListJobsRequest" are separate names; a single-job
	/// request returns null here.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryListJobsRequest ToRepositoryListJobsRequest(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryListJobsRequest") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryListJobsRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Mismatched names, a null MessageName included, give null; a null generic throws before the
	/// comparison.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryListJobsResponse ToRepositoryListJobsResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryListJobsResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryListJobsResponse(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Importing feeds, store items and packages each use their own name, so this accepts only
	/// "RepositoryImportFeedsRequest".
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryImportFeedsRequest ToRepositoryImportFeedsRequest(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryImportFeedsRequest") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryImportFeedsRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Null for the import-feeds request and for every other name but
	/// "RepositoryImportFeedsResponse".
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryImportFeedsResponse ToRepositoryImportFeedsResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryImportFeedsResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryImportFeedsResponse(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Check-for-updates and apply-updates messages have separate names; an apply-updates request
	/// passed here yields null.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCheckForUpdatesRequest ToRepositoryCheckForUpdatesRequest(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryCheckForUpdatesRequest") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCheckForUpdatesRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Exact, case-sensitive match on "RepositoryCheckForUpdatesResponse"; anything else returns
	/// null.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCheckForUpdatesResponse ToRepositoryCheckForUpdatesResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryCheckForUpdatesResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCheckForUpdatesResponse(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Accepts only "RepositoryApplyUpdatesRequest"; a check-for-updates request gets null here.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryApplyUpdatesRequest ToRepositoryApplyUpdatesRequest(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryApplyUpdatesRequest") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryApplyUpdatesRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Like every converter here, this reads MessageName once and touches Header and BodyBytes only
	/// after the name matches.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryApplyUpdatesResponse ToRepositoryApplyUpdatesResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryApplyUpdatesResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryApplyUpdatesResponse(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// The update-descriptor job broadcast ends in "Broadcast", so it never passes this "Request"
	/// test even though both names mention update descriptors.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetUpdateDescriptorsRequest ToRepositoryGetUpdateDescriptorsRequest(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryGetUpdateDescriptorsRequest") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetUpdateDescriptorsRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Null unless the name is exactly "RepositoryGetUpdateDescriptorsResponse".
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetUpdateDescriptorsResponse ToRepositoryGetUpdateDescriptorsResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryGetUpdateDescriptorsResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetUpdateDescriptorsResponse(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Clean-feed and delete-feed are different names, so a delete-feed request returns null here.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCleanFeedRequest ToRepositoryCleanFeedRequest(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryCleanFeedRequest") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCleanFeedRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// On a match the result is a new clean-feed response built from the message's Header and
	/// BodyBytes.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCleanFeedResponse ToRepositoryCleanFeedResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryCleanFeedResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryCleanFeedResponse(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Only the name decides the outcome here; the size or content of BodyBytes is not checked
	/// before construction.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryUploadPackageRequest ToRepositoryUploadPackageRequest(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryUploadPackageRequest") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryUploadPackageRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Upload-package response; any other name, including the upload request, returns null.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryUploadPackageResponse ToRepositoryUploadPackageResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryUploadPackageResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryUploadPackageResponse(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Store-item queries must match "RepositoryQueryStoreItemsRequest" exactly; a single-item get
	/// request returns null here.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryQueryStoreItemsRequest ToRepositoryQueryStoreItemsRequest(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryQueryStoreItemsRequest") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryQueryStoreItemsRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Returns null for every message except the query-store-items response.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryQueryStoreItemsResponse ToRepositoryQueryStoreItemsResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryQueryStoreItemsResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryQueryStoreItemsResponse(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Singular "StoreItem": a "RepositoryQueryStoreItemsRequest" message does not match and
	/// returns null.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetStoreItemRequest ToRepositoryGetStoreItemRequest(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryGetStoreItemRequest") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetStoreItemRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Exact match on "RepositoryGetStoreItemResponse"; the request form yields null.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetStoreItemResponse ToRepositoryGetStoreItemResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryGetStoreItemResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetStoreItemResponse(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Counterpart of the replicate-feed converter for store items; neither of the two accepts the
	/// other's messages.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryReplicateStoreItemRequest ToRepositoryReplicateStoreItemRequest(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryReplicateStoreItemRequest") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryReplicateStoreItemRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Null for any name other than "RepositoryReplicateStoreItemResponse".
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryReplicateStoreItemResponse ToRepositoryReplicateStoreItemResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryReplicateStoreItemResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryReplicateStoreItemResponse(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Accepts only "RepositoryImportStoreItemsRequest"; import-feeds and import-packages requests
	/// return null here.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryImportStoreItemsRequest ToRepositoryImportStoreItemsRequest(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryImportStoreItemsRequest") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryImportStoreItemsRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// A mismatch returns null; only a name equal to "RepositoryImportStoreItemsResponse" leads to
	/// construction.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryImportStoreItemsResponse ToRepositoryImportStoreItemsResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryImportStoreItemsResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryImportStoreItemsResponse(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// "RepositoryGetPackageImportDescriptorsRequest" is not "RepositoryGetPackageRequest"; each
	/// converter accepts only its own full name.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetPackageImportDescriptorsRequest ToRepositoryGetPackageImportDescriptorsRequest(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryGetPackageImportDescriptorsRequest") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetPackageImportDescriptorsRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Null unless MessageName equals "RepositoryGetPackageImportDescriptorsResponse" exactly.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetPackageImportDescriptorsResponse ToRepositoryGetPackageImportDescriptorsResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryGetPackageImportDescriptorsResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryGetPackageImportDescriptorsResponse(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// Accepts only "RepositoryImportPackagesRequest"; a get-package-import-descriptors request
	/// returns null here.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryImportPackagesRequest ToRepositoryImportPackagesRequest(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryImportPackagesRequest") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryImportPackagesRequest(generic.Header, generic.BodyBytes);
	}

	/// <summary>
	/// As with the rest, a null return means a different name, while a null generic throws
	/// NullReferenceException.
	/// </summary>
	public static NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryImportPackagesResponse ToRepositoryImportPackagesResponse(this GenericMessage generic)
	{
		if (generic.MessageName != "RepositoryImportPackagesResponse") return null;
		return new NationalInstruments.Skyline.Repository.RepositoryMessages.RepositoryImportPackagesResponse(generic.Header, generic.BodyBytes);
	}
}
