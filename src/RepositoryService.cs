/*
 * Reads request messages from the line transport until the input ends, and starts one concurrent
 * job for each known request. Each job is saved as queued, answered at once with its id, executed
 * by its request command, and saved again. Finishing the job raises JobComplete, which the service
 * handles itself by removing the job from the running set and broadcasting the result. RunAsync
 * returns only after the input ends and all started jobs have finished.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.Repository.Commands.RequestCommands;
using NationalInstruments.Skyline.Repository.Model;
using NationalInstruments.Skyline.Repository.RepositoryMessages;
using NationalInstruments.Skyline.Repository.Tuples;
using Newtonsoft.Json;

namespace NationalInstruments.Skyline.Repository
{
    /// <summary>
    /// Answers repository requests from the message bus: each request becomes a job that is recorded, answered with
    /// its id, run, and broadcast when complete.
    /// </summary>
    internal class RepositoryService
    {
        private readonly RepositoryContext _context;
        private readonly LineTransport _transport;
        /// <summary>
        /// Jobs between their first save and their broadcast, keyed by job id. It is concurrent
        /// because several jobs can finish at the same time.
        /// </summary>
        private readonly ConcurrentDictionary<string, JobModel> _runningJobs = new ConcurrentDictionary<string, JobModel>();

        /// <summary>
        /// Raised when a job is complete.
        /// </summary>
        internal event EventHandler<JobCompleteEventArgs> JobComplete;

        /// <summary>
        /// Initializes an instance of the <see cref="RepositoryService"/> class.
        /// </summary>
        /// <param name="context"><see cref="RepositoryContext"/> the jobs will use.</param>
        /// <param name="transport">The message bus the requests come from and the answers go to.</param>
        internal RepositoryService(RepositoryContext context, LineTransport transport)
        {
            _context = context;
            _transport = transport;
            // Subscribed in the constructor, so every job that completes is broadcast.
            JobComplete += BroadcastJobComplete;
        }

        /// <summary>
        /// Serves requests until the end of the input, then waits for the running jobs.
        /// </summary>
        internal async Task RunAsync()
        {
            var jobs = new List<Task>();
            while (true)
            {
                GenericMessage message;
                try
                {
                    message = await _transport.ReceiveAsync();
                }
                catch (JsonException e)
                {
                    _context.Logger.Error($"A message could not be read: {e.Message}");
                    // A line that is not valid JSON is logged and skipped; the loop keeps serving.
                    continue;
                }

                // A null message means the input has ended.
                if (message == null)
                {
                    break;
                }
                // The job task is not awaited here, so later requests are read while earlier jobs
                // run.
                jobs.Add(StartJob(message));
            }
            // Any exception thrown by a job surfaces here, after all jobs have ended.
            await Task.WhenAll(jobs);
        }

        /// <summary>
        /// Each known message name supplies its operation, its return type, the accepted and error
        /// responses, and the command to run. An unknown name is logged and yields an already
        /// completed task.
        /// </summary>
        private Task StartJob(GenericMessage message)
        {
            switch (message.MessageName)
            {
                case RepositoryAddPackageReferencesRequest.Name:
                    var addRequest = message.ToRepositoryAddPackageReferencesRequest();
                    return RunJobAsync(JobOperation.AddPackageReferences, JobReturnType.Feed,
                        jobId => new RepositoryAddPackageReferencesResponse(addRequest, jobId),
                        error => new RepositoryAddPackageReferencesResponse(addRequest, error),
                        jobId => new AddPackageReferencesRequestCommand(_context, addRequest, jobId));
                case RepositoryImportPackagesRequest.Name:
                    var importRequest = message.ToRepositoryImportPackagesRequest();
                    return RunJobAsync(JobOperation.ImportPackages, JobReturnType.Feed,
                        jobId => new RepositoryImportPackagesResponse(importRequest, jobId),
                        error => new RepositoryImportPackagesResponse(importRequest, error),
                        jobId => new ImportPackagesRequestCommand(_context, importRequest, jobId));
                case RepositoryCheckForUpdatesRequest.Name:
                    var checkRequest = message.ToRepositoryCheckForUpdatesRequest();
                    // CheckForUpdates is the only request whose result is an update descriptor
                    // list; the other requests return a feed.
                    return RunJobAsync(JobOperation.CheckForUpdates, JobReturnType.UpdateDescriptorList,
                        jobId => new RepositoryCheckForUpdatesResponse(checkRequest, jobId),
                        error => new RepositoryCheckForUpdatesResponse(checkRequest, error),
                        jobId => new CheckForUpdatesRequestCommand(_context, checkRequest, jobId));
                case RepositoryApplyUpdatesRequest.Name:
                    var applyRequest = message.ToRepositoryApplyUpdatesRequest();
                    return RunJobAsync(JobOperation.ApplyUpdates, JobReturnType.Feed,
                        jobId => new RepositoryApplyUpdatesResponse(applyRequest, jobId),
                        error => new RepositoryApplyUpdatesResponse(applyRequest, error),
                        jobId => new ApplyUpdatesRequestCommand(_context, applyRequest, jobId));
                case RepositoryCleanFeedRequest.Name:
                    var cleanRequest = message.ToRepositoryCleanFeedRequest();
                    return RunJobAsync(JobOperation.CleanFeed, JobReturnType.Feed,
                        jobId => new RepositoryCleanFeedResponse(cleanRequest, jobId),
                        error => new RepositoryCleanFeedResponse(cleanRequest, error),
                        jobId => new CleanFeedRequestCommand(_context, cleanRequest, jobId));
                default:
                    _context.LogInfo($"The message '{message.MessageName}' is not handled by the repository service.");
                    return Task.CompletedTask;
            }
        }

        private async Task RunJobAsync(JobOperation operation, JobReturnType returnType, Func<string, ResponseMessage> makeResponse,
            Func<Error, ResponseMessage> makeErrorResponse, Func<string, IRequestCommand> makeCommand)
        {
            var job = new JobModel
            {
                Id = _context.DatabaseSubsystem.GetId(),
                Operation = operation,
                Status = JobStatus.Queued,
                Created = DateTime.UtcNow,
                ReturnType = returnType
            };
            // The job is stored before any reply, so the id sent to the client refers to a saved
            // job.
            var saveResult = await _context.DatabaseSubsystem.SaveJobAsync(job);
            if (saveResult.HasError)
            {
                // On a failed save, the client gets the message bus form of the error. No command
                // runs, nothing is added to _runningJobs, and nothing is broadcast.
                await _transport.SendAsync(makeErrorResponse(saveResult.ErrorMessage.MessageBusError));
                return;
            }
            // Registered before the command runs, because BroadcastJobComplete takes the job from
            // here by the result's JobId.
            _runningJobs[job.Id] = job;
            await _transport.SendAsync(makeResponse(job.Id));

            // The command receives the same id, which its result has to carry back for the lookup
            // in BroadcastJobComplete to find the job.
            var result = await makeCommand(job.Id).ExecuteAsync();
            job.ProcessJobResult(result);
            await _context.DatabaseSubsystem.SaveJobAsync(job);
            // Handlers run synchronously on this task, so the broadcast is sent before the job's
            // task completes.
            JobComplete?.Invoke(this, new JobCompleteEventArgs { JobResult = result });
        }

        private void BroadcastJobComplete(object sender, JobCompleteEventArgs e)
        {
            _runningJobs.TryRemove(e.JobResult.JobId, out var job);
            // An update descriptor result produces an update descriptor broadcast, with a null
            // list if it has none. Any other result produces a feed broadcast, whose entry is null
            // when the result is not a FeedJobResult or has no feed.
            MessageBase broadcast = e.JobResult is UpdateDescriptorJobResult updateDescriptorResult
                ? new RepositoryUpdateDescriptorJobCompleteBroadcast(job.ToJob(), updateDescriptorResult.DescriptorList?.ToUpdateDescriptorList())
                : new RepositoryFeedJobCompleteBroadcast(job.ToJob(), (e.JobResult as FeedJobResult)?.Feed?.ToFeedEntry());
            // The handler returns void, so it blocks until the broadcast has been sent.
            _transport.SendAsync(broadcast).Wait();
        }
    }
}
