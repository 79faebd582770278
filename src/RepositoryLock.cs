using System;
using System.Threading.Tasks;

namespace NationalInstruments.Skyline.Repository
{
    /// <summary>
    /// Provides a lock around a resource to prevent contention between async processes.
    /// </summary>
    public class RepositoryLock : IDisposable
    {
        private int _refCount;
        private readonly System.Threading.SemaphoreSlim _lock;
        private bool _disposed;

        /// <summary>
        /// Is the Uri of the locked resource.
        /// </summary>
        public string Uri { get; private set; }

        /// <summary>
        /// Initializes an instance of <see cref="RepositoryLock"/>.
        /// </summary>
        /// <param name="uri">Is the Uri for the resource being locked.</param>
        public RepositoryLock(string uri)
        {
            Uri = uri;
            _lock = new System.Threading.SemaphoreSlim(1, 1);
            _refCount = 1;
        }

        /// <summary>
        /// Waits asynchronously until the resource is unlocked.
        /// </summary>
        /// <returns>Task.</returns>
        public async Task WaitAsync()
        {
            await _lock.WaitAsync();
        }

        /// <summary>
        /// Releases the lock on the resource.
        /// </summary>
        /// <returns>A value determining whether the RepositoryLock can be disposed.</returns>
        public bool Release()
        {
            _lock.Release();
            return --_refCount <= 0;
        }

        /// <summary>
        /// Adds a new reference to this RepositoryLock.
        /// </summary>
        public void Reference()
        {
            _refCount++;
        }

        /// <summary>
        /// Disposes the lock.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposing || _disposed)
            {
                return;
            }

            _lock.Dispose();
            _disposed = true;
        }

        /// <summary>
        /// Disposes this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
