/*
 * Wires a real RemoteResourceDownloadQueue to a downloader built from test doubles. Files land in
 * a fresh temp folder, settings only record updates, verification always passes and logging is
 * thrown away. LocalHttpServer serves bundles 1 to 3, while bundle 4 is registered with no file on
 * the server and so gets a 404. Queue calls go through ThreadWithContext.Send, and the tests wait
 * on the Downloaded and DownloadFailed events via WaitFor. xUnit creates a new instance for each
 * test, so each test gets its own folder, server and queue, and Dispose tears them down.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using RemoteResources;
using Xunit;

namespace Renvatra.Tests.Infrastructure
{
    public class RemoteResourceDownloadQueueTests : IDisposable
    {
        private class Resource : RemoteResource<int>, ICanClone<Resource>
        {
            /// <summary>
            /// MemberwiseClone makes a shallow copy, so any reference fields are shared between the
            /// original and the clone.
            /// </summary>
            public Resource Clone() => (Resource)MemberwiseClone();
        }

        private class FileStorage : IRemoteResourceStorage
        {
            private readonly string _dir;
            public FileStorage(string dir) { _dir = dir; }
            public Stream OpenRead(string path) => File.OpenRead(Path.Combine(_dir, path));
            public Stream OpenReadWrite(string path) => File.Open(Path.Combine(_dir, path), FileMode.OpenOrCreate, FileAccess.ReadWrite);
            public void DeleteFile(string path) => File.Delete(Path.Combine(_dir, path));
            public int GetFileSize(string path) => (int)new FileInfo(Path.Combine(_dir, path)).Length;
            /// <summary>
            /// Reporting unlimited space means free space never limits a download here.
            /// </summary>
            public long GetAvailableSpace() => long.MaxValue;
            public string GetResourceVersion(string path) => null;
        }

        private class Settings : IRemoteResourceSettings<int, Resource>
        {
            public readonly List<Resource> Updated = new List<Resource>();
            /// <summary>
            /// Get always returns a new empty list, Set and Delete do nothing, and Update only
            /// records the resource for inspection.
            /// </summary>
            public List<Resource> Get(int bundleId) => new List<Resource>();
            public void Set(int bundleId, List<Resource> resources) { }
            public void Update(Resource resource) => Updated.Add(resource);
            public void Delete(Resource resource) { }
        }

        private class Verifier : IRemoteResourceVerifier
        {
            public bool Verify<TBundleId>(IDownloadable<TBundleId> resource, bool thorough) => true;
        }

        private class Logger : IRemoteResourceLogger
        {
            public void Trace(string message, Exception ex = null) { }
            public void Trace(string message, params object[] ps) { }
            public void Debug(string message, Exception ex = null) { }
            public void Debug(string message, params object[] ps) { }
            public void Info(string message, Exception ex = null) { }
            public void Info(string message, params object[] ps) { }
            public void Warn(string message, Exception ex = null) { }
            public void Warn(string message, params object[] ps) { }
            public void Error(string message, Exception ex = null) { }
            public void Error(string message, params object[] ps) { }
            public void Fatal(string message, Exception ex = null) { }
            public void Fatal(string message, params object[] ps) { }
        }

        /// <summary>
        /// A GUID in the name gives every test instance its own download folder.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "renvatra-rr-" + Guid.NewGuid().ToString("N"));
        private readonly LocalHttpServer _server;
        private readonly ThreadWithContext _thread = new ThreadWithContext();
        private readonly RemoteResourceBundleRepository<int, Resource> _repository = new RemoteResourceBundleRepository<int, Resource>();
        private readonly ProgressReporter<int> _progress = new ProgressReporter<int>();
        private readonly RemoteResourceDownloadQueue<int, Resource> _queue;

        public RemoteResourceDownloadQueueTests()
        {
            Directory.CreateDirectory(_dir);
            _server = new LocalHttpServer(new Dictionary<string, byte[]>
            {
                { "1.zip", Enumerable.Range(0, 70000).Select(i => (byte)i).ToArray() },
                { "2.zip", new byte[] { 2, 2 } },
                { "3.zip", new byte[] { 3, 3, 3 } },
            });
            var logger = new Logger();
            var downloader = new RemoteResourceDownloader<int, Resource>(new DownloadWorker(() => new HttpClient(), logger), _repository,
                new FileStorage(_dir), new Settings(), _progress, new Verifier(), logger);
            _queue = new RemoteResourceDownloadQueue<int, Resource>(downloader, _progress, _thread, logger);
            _repository.SetBundles(new[] { 1, 2, 3, 4 }.Select(id => new RemoteResourceBundle<int, Resource>
            {
                Id = id,
                Resources = { new Resource { BundleId = id, Url = _server.BaseUrl + id + ".zip", FileName = id + ".zip" } }
            }).ToArray());
        }

        public void Dispose()
        {
            // The queue is disposed on its own thread first; only then is that thread disposed and
            // the files removed.
            _thread.Send(_queue.Dispose);
            _thread.Dispose();
            _server.Dispose();
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Returns a task holding the ids in the order their bundles ended, with failures stored
        /// negated (4 becomes -4). It completes with a copy of the list once count entries arrive,
        /// and fails after 20 seconds. It must be called before anything is enqueued so that no
        /// event is missed.
        /// </summary>
        private Task<List<int>> WaitFor(int count, List<int> log)
        {
            var done = new TaskCompletionSource<List<int>>();
            // The lock guards the list and the count check against event calls that overlap.
            Action<int> onEnd = id => { lock (log) { log.Add(id); if (log.Count == count) done.TrySetResult(log.ToList()); } };
            _queue.Downloaded += onEnd;
            _queue.DownloadFailed += (id, e) => onEnd(-id);
            return done.Task.WaitAsync(TimeSpan.FromSeconds(20));
        }

        [Fact]
        public async Task The_last_enqueued_bundle_downloads_first_and_a_non_priority_one_last()
        {
            var finished = WaitFor(3, new List<int>());

            _thread.Send(() =>
            {
                // All four calls run in one Send. The expected finish order is 3, 1, 2: the last
                // bundle queued with priority comes first, and the non-priority bundle 2 comes
                // after both priority bundles.
                _queue.Enqueue(1);
                _queue.EnsureAllowedInLimitedMode(2);
                _queue.EnqueueNonPriority(2);
                _queue.Enqueue(3);
            });

            Assert.Equal(new[] { 3, 1, 2 }, await finished);
            Assert.Equal(Enumerable.Range(0, 70000).Select(i => (byte)i), File.ReadAllBytes(Path.Combine(_dir, "1.zip")));
            // A bundle that downloads successfully leaves its progress state at Done.
            Assert.Equal(ProgressState.Done, _progress.GetState(1).ProgressState);
        }

        [Fact]
        public async Task A_missing_resource_fails_its_bundle_and_leaves_the_queue_while_the_next_one_downloads()
        {
            RemoteResourceException error = null;
            // This handler is added before WaitFor's, so the exception is already stored by the
            // time the wait can complete.
            _queue.DownloadFailed += (id, e) => error = e;
            var finished = WaitFor(2, new List<int>());

            _thread.Send(() =>
            {
                _queue.Enqueue(2);
                _queue.Enqueue(4);
            });

            // Bundle 4 fails on its 404 before bundle 2 finishes, and the failure is raised as
            // RemoteResourceMissingException.
            Assert.Equal(new[] { -4, 2 }, await finished);
            Assert.IsType<RemoteResourceMissingException>(error);
            // A failed bundle no longer counts as queued.
            Assert.False(_queue.IsInQueue(4));
            Assert.Equal(new byte[] { 2, 2 }, File.ReadAllBytes(Path.Combine(_dir, "2.zip")));
        }
    }
}
