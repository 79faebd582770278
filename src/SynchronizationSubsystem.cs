/*
 * Hands out per-key, reference-counted async locks for feed ids and package URIs, plus one gate
 * around package management API calls. Each Get method finds or creates a RepositoryLock while
 * holding the monitor of the matching dictionary, calls Reference on an existing entry, then
 * awaits the lock after leaving the monitor. Each Release method calls Release on the lock and,
 * when that returns true, removes the entry and disposes it. Multi-key requests drop duplicates
 * and sort the keys, so callers that share keys wait on them in the same order. Every Get should
 * be paired with the matching Release, and every EnterNiPkgLock with an ExitNiPkgLock.
 */
using NationalInstruments.Skyline.MessageBus;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace NationalInstruments.Skyline.Repository
{
    internal class SynchronizationSubsystem : IDisposable
    {
        /// <summary>
        /// One-slot semaphore, so only one caller at a time runs between EnterNiPkgLock and
        /// ExitNiPkgLock.
        /// </summary>
        private readonly SemaphoreSlim _packageManagementApiMutex;
        /// <summary>
        /// Feed id to lock; both dictionaries are guarded by locking on the dictionary itself, and
        /// an entry stays until its Release returns true.
        /// </summary>
        private readonly Dictionary<string, RepositoryLock> _feedLocks;
        private readonly Dictionary<string, RepositoryLock> _packageUrisToLocks;
        private bool _disposed;

        internal SynchronizationSubsystem()
        {
            _feedLocks = new Dictionary<string, RepositoryLock>();
            _packageUrisToLocks = new Dictionary<string, RepositoryLock>();
            _packageManagementApiMutex = new SemaphoreSlim(1, 1);
        }

        /// <summary>
        /// Duplicates are removed so one caller does not reference and wait on the same key twice;
        /// for example ["b", "a", "b"] references and awaits "a" then "b".
        /// </summary>
        internal async Task<List<RepositoryLock>> GetPackageLocksAsync(IEnumerable<string> packageUris)
        {
            var packageLocks = new List<RepositoryLock>();
            // The query is lazy, so packageUris is only enumerated inside the monitor below.
            var packageUrisSorted = packageUris.Distinct().OrderBy(uri => uri);
            lock (_packageUrisToLocks)
            {
                foreach (var packageUri in packageUrisSorted)
                {
                    if (!_packageUrisToLocks.TryGetValue(packageUri, out RepositoryLock packageLock))
                    {
                        packageLock = new RepositoryLock(packageUri);
                        _packageUrisToLocks.Add(packageUri, packageLock);
                    }
                    else
                    {
                        packageLock.Reference();
                    }
                    packageLocks.Add(packageLock);
                }
            }
            // Waiting happens outside the monitor because await is not allowed inside a lock
            // statement, and holding the monitor here would stall every other acquire and release.
            foreach (var packageLock in packageLocks)
            {
                await packageLock.WaitAsync();
            }
            return packageLocks;
        }

        /// <summary>
        /// A null URI returns null without touching the dictionary; ReleasePackageLock accepts
        /// null, so the pair still matches.
        /// </summary>
        internal async Task<RepositoryLock> GetPackageLockAsync(String packageUri)
        {
            if (packageUri == null)
            {
                return null;
            }

            RepositoryLock packageLock;
            lock (_packageUrisToLocks)
            {
                if (!_packageUrisToLocks.TryGetValue(packageUri, out packageLock))
                {
                    packageLock = new RepositoryLock(packageUri);
                    _packageUrisToLocks.Add(packageUri, packageLock);
                }
                else
                {
                    packageLock.Reference();
                }
            }
            await packageLock.WaitAsync();
            return packageLock;
        }

        /// <summary>
        /// Locks are released in reverse order of acquisition, and the caller's list is emptied as
        /// it goes, null entries included.
        /// </summary>
        internal void ReleasePackageLocks(List<RepositoryLock> packageLocks)
        {
            if (packageLocks != null)
            {
                lock (_packageUrisToLocks)
                {
                    for (int i = packageLocks.Count - 1; i >= 0; i--)
                    {
                        RepositoryLock packageLock = packageLocks[i];
                        if (packageLock != null)
                        {
                            // Once removed, a later GetPackageLockAsync for this URI creates a
                            // fresh lock instead of reusing the disposed one.
                            if (packageLock.Release())
                            {
                                _packageUrisToLocks.Remove(packageLock.Uri);
                                packageLock.Dispose();
                            }
                        }
                        packageLocks.RemoveAt(i);
                    }
                }
            }
        }

        internal void ReleasePackageLock(RepositoryLock packageLock)
        {
            if (packageLock != null)
            {
                lock (_packageUrisToLocks)
                {
                    if (packageLock.Release())
                    {
                        _packageUrisToLocks.Remove(packageLock.Uri);
                        packageLock.Dispose();
                    }
                }
            }
        }


        /// <summary>
        /// Same find-or-create, reference and await pattern as GetPackageLockAsync, but on the feed
        /// dictionary.
        /// </summary>
        internal async Task<RepositoryLock> GetFeedLockAsync(String feedId)
        {
            if (feedId == null)
            {
                return null;
            }

            RepositoryLock feedLock;
            lock (_feedLocks)
            {
                if (!_feedLocks.TryGetValue(feedId, out feedLock))
                {
                    feedLock = new RepositoryLock(feedId);
                    _feedLocks.Add(feedId, feedLock);
                }
                else
                {
                    feedLock.Reference();
                }
            }
            await feedLock.WaitAsync();
            return feedLock;
        }

        /// <summary>
        /// Merges feedIds with the extra ids; for example {"f2"} plus "f1", "f2" gives f2, f1, f2,
        /// which the private overload reduces to f1, f2.
        /// </summary>
        internal async Task<List<RepositoryLock>> GetFeedLocksAsync(IEnumerable<string> feedIds, params string[] ids)
        {
            var feedIdList = feedIds.ToList();
            feedIdList.AddRange(ids);
            // This binds to the one-parameter private overload, because C# prefers a candidate
            // that needs no params expansion.
            return await GetFeedLocksAsync(feedIdList);
        }

        /// <summary>
        /// Same reverse-order release and list emptying as ReleasePackageLocks, applied to feed
        /// locks.
        /// </summary>
        internal void ReleaseFeedLocks(List<RepositoryLock> feedLocks)
        {
            if (feedLocks != null)
            {
                lock (_feedLocks)
                {
                    for (int i = feedLocks.Count - 1; i >= 0; i--)
                    {
                        RepositoryLock feedLock = feedLocks[i];
                        if (feedLock != null)
                        {
                            if (feedLock.Release())
                            {
                                _feedLocks.Remove(feedLock.Uri);
                                feedLock.Dispose();
                            }
                        }
                        feedLocks.RemoveAt(i);
                    }
                }
            }
        }

        internal void ReleaseFeedLock(RepositoryLock feedLock)
        {
            if (feedLock != null)
            {
                lock (_feedLocks)
                {
                    if (feedLock.Release())
                    {
                        _feedLocks.Remove(feedLock.Uri);
                        feedLock.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Awaits the locks in sorted, de-duplicated order, the same way GetPackageLocksAsync does.
        /// </summary>
        private async Task<List<RepositoryLock>> GetFeedLocksAsync(IEnumerable<string> feedIds)
        {
            var feedLocks = new List<RepositoryLock>();
            var uniqueSortedFeedIds = feedIds.Distinct().OrderBy(id => id);
            lock (_feedLocks)
            {

                foreach (var feedId in uniqueSortedFeedIds)
                {
                    RepositoryLock feedLock;
                    if (!_feedLocks.TryGetValue(feedId, out feedLock))
                    {
                        feedLock = new RepositoryLock(feedId);
                        _feedLocks.Add(feedId, feedLock);
                    }
                    else
                    {
                        feedLock.Reference();
                    }
                    feedLocks.Add(feedLock);
                }
            }
            foreach (var feedLock in feedLocks)
            {
                await feedLock.WaitAsync();
            }
            return feedLocks;
        }

        /// <summary>
        /// An unknown feed id does nothing; for a known one, Release must return true or a
        /// SkylineException is thrown and the entry stays in the dictionary.
        /// </summary>
        internal void RemoveFeedLock(string feedId)
        {
            lock (_feedLocks)
            {
                if (_feedLocks.TryGetValue(feedId, out RepositoryLock feedLock))
                {
                    if (!feedLock.Release())
                    {
                        throw new SkylineException("An attempt was made to remove a lock that is still referenced.");
                    }
                    _feedLocks.Remove(feedId);
                    feedLock.Dispose();
                }
            }
        }

        /// <summary>
        /// Must be matched by ExitNiPkgLock, usually in a finally block, or every later caller
        /// waits forever.
        /// </summary>
        internal async Task EnterNiPkgLock()
        {
            await _packageManagementApiMutex.WaitAsync();
        }

        /// <summary>
        /// Calling this without a matching EnterNiPkgLock makes SemaphoreSlim throw
        /// SemaphoreFullException, since its maximum count is 1.
        /// </summary>
        internal void ExitNiPkgLock()
        {
            _packageManagementApiMutex.Release();
        }

        /// <summary>
        /// Disposes the semaphore and every lock still held in either dictionary, without clearing
        /// the dictionaries; _disposed makes repeated calls do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing && !_disposed)
            {
                _packageManagementApiMutex.Dispose();

                lock (_feedLocks)
                {
                    foreach (KeyValuePair<string, RepositoryLock> feedLock in _feedLocks)
                    {
                        feedLock.Value.Dispose();
                    }
                }


                lock (_packageUrisToLocks)
                {
                    foreach (var packageLock in _packageUrisToLocks.Values)
                    {
                        packageLock.Dispose();
                    }
                }
                
                _disposed = true;
            }
            
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
