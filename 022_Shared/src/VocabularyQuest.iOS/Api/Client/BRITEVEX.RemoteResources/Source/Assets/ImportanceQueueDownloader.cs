/*
 * A worker that drains the shared blocking collection of importance queues one at a time, awaiting
 * each queue's downloads before it takes the next one and disposing each queue afterwards. A
 * TaskCanceledException carrying its own token, or a package failure, ends the run and sets
 * IsCompleted, which lets the scheduler start a replacement.
 */
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using XLog;
using RemoteResources;

namespace BRITEVEX.RemoteResourcesExtensions.Assets
{
	internal sealed class ImportanceQueueDownloader
	{
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(ImportanceQueueDownloader));

		private readonly BlockingCollection<ImportanceQueue> _queues;
		private readonly CancellationTokenSource _cts;

		private ImportanceQueue _current;

		public ImportanceQueueDownloader() : this(null)
		{
		}

        public void Dispose()
        {
            _cts.Cancel();
            _current?.Dispose();
        }

        public ImportanceQueueDownloader(BlockingCollection<ImportanceQueue> queues)
		{
			_queues = queues;
			// With no collection, or nothing queued, the worker starts out completed.
			IsCompleted = _queues == null || !_queues.Any();
			_cts = new CancellationTokenSource();
		}

		public bool IsCompleted { get; private set; }

        public async Task Run()
        {
            try
            {
                // GetConsumingEnumerable removes each queue as it is taken and blocks while the
                // collection is empty.
                foreach (var queue in _queues.GetConsumingEnumerable())
                {
                    _current = queue;
                    using (queue)
                    {
                        _cts.Token.ThrowIfCancellationRequested();

                        Log.Info($"Start to load queue of resources with importance {queue.Importance}");
                        await queue.Downloading(_cts.Token).ConfigureAwait(false);
						Log.Info($"Resources with importance {queue.Importance} have been loaded");
					}
                }

                Log.Info("All required queues have been downloaded.");
            }
            catch (TaskCanceledException e)
            {
                // Cancellations that come from any other token propagate.
                if (e.CancellationToken != _cts.Token) { throw; }

                Log.Warn("Cancellation requested, stopping.");
            }
            catch (RemoteResourceException e)
            {
                Log.Warn("Package initialization failed; stopping.", e);
            }

            // Reached only after a normal end or one of the handled exceptions; any other
            // exception leaves IsCompleted false.
            IsCompleted = true;
        }
	}
}
