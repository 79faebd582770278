/*
 * Stores a job record in MongoDB and turns it into a Job message. ProcessJobResult folds a
 * finished JobResult into the record in a set order: first it takes resource Ids from whichever
 * result kind arrived, then it sets Status, then it copies any error. Extra stored fields that
 * match no property are ignored when reading.
 */
using NationalInstruments.Skyline.Repository.RepositoryMessages;
using NationalInstruments.Skyline.Repository.Tuples;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.Skyline.Repository.Model
{
    /// <summary>
    /// The MongoDB job model
    /// </summary>
    [BsonIgnoreExtraElements]
    public class JobModel
    {
        /// <summary>
        /// The job ID
        /// </summary>
        [BsonId, BsonRepresentation(BsonType.ObjectId)]
        public string Id { get; set; }

        /// <summary>
        /// The job operation
        /// </summary>
        public JobOperation Operation { get; set; }

        /// <summary>
        /// The job status
        /// </summary>
        public JobStatus Status { get; set; }

        /// <summary>
        /// The job error
        /// </summary>
        public ErrorModel Error { get; set; }

        /// <summary>
        /// The job created date
        /// </summary>
        public DateTime Created { get; set; }

        /// <summary>
        /// The job resource id
        /// </summary>
        public string ResourceId { get; set; }

        /// <summary>
        /// The job resource ids
        /// </summary>
        public List<string> ResourceIds { get; set; }

        /// <summary>
        /// The job's return type
        /// </summary>
        public JobReturnType ReturnType { get; set; }

        /// <summary>
        /// Returns a Repository.RepositoryMessages.Job
        /// </summary>
        public Job ToJob()
        {
            // Error may be null for jobs that never failed; the null-conditional keeps the entry's
            // Error null instead of throwing in ToErrorEntry.
            return new Job
            {
                Id = Id,
                Operation = Operation,
                Status = Status,
                Error = Error?.ToErrorEntry(),
                Created = Created,
                ResourceId = ResourceId,
                ResourceIds = ResourceIds,
                ReturnType = ReturnType
            };
        }

        /// <summary>
        /// Applies the job result to the job
        /// </summary>
        /// <param name="result"></param>
        public void ProcessJobResult(JobResult result)
        {
            // The type checks are exclusive, so only the first match runs. A result of none of
            // these four kinds leaves both resource fields unchanged, and only the status and
            // error steps below apply.
            if (result is PackageJobResult packageJobResult)
            {
                if(packageJobResult.Package != null)
                {
                    ResourceId = packageJobResult.Package.Id;
                    ResourceIds = new List<string> { ResourceId };
                }
            }
            else if(result is UpdateDescriptorJobResult updateDescriptorJobResult)
            {
                if(updateDescriptorJobResult.DescriptorList != null)
                {
                    ResourceId = updateDescriptorJobResult.DescriptorList.Id;
                    ResourceIds = new List<string> { ResourceId };
                }
            }
            else if(result is FeedJobResult feedJobResult)
            {
                if(feedJobResult.Feed != null)
                {
                    ResourceId = feedJobResult.Feed.Id;
                    ResourceIds = new List<string> { ResourceId };
                }
            }
            else if(result is FeedsJobResult feedsJobResult)
            {
                if(feedsJobResult.Feeds != null)
                {
                    // Each feed is mapped with t?.Id, so a null entry gives a null Id rather than
                    // an exception. For example, feeds [A, null] give [A.Id, null]. ResourceId is
                    // not touched for multi-feed results.
                    ResourceIds = feedsJobResult.Feeds.Select(t => t?.Id).ToList();
                }
            }
            
            // CompletedPartially is tested before HasError, so a result with both set gets
            // CompletedWithError and keeps its ResourceId.
            if (result.CompletedPartially)
            {
                Status = JobStatus.CompletedWithError;
            }
            else if (result.HasError)
            {
                Status = JobStatus.Failed;
                // On failure only ResourceId is blanked; ResourceIds keeps whatever the branch
                // above assigned.
                ResourceId = string.Empty;
            }
            else
            {
                Status = JobStatus.Succeeded;
            }

            // A null ErrorMessage leaves any earlier Error in place, even when Status was just set
            // to Succeeded.
            if(result.ErrorMessage != null)
            {
                Error = result.ErrorMessage;
            }
        }
    }
}
