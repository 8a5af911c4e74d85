/*
 * Defines plain data holders for asset package descriptions, the downloadable package type that
 * the remote resource manager works with, and a concurrent priority collection.
 * RemoteAssetsPackage carries a URL, a file name, version data and a task that signals the end of
 * its download. PriorityQueue spreads items over one ConcurrentQueue per priority level. It always
 * serves the lowest-numbered non-empty level first, and keeps a shared count across levels.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RemoteResources;
using SM.Segmentation.API;

namespace BRITEVEX.RemoteResourcesExtensions.Assets.Model
{
    public class Assets
    {
        #pragma warning disable 0649
        public string Version;
        public Package[] Packages;
        #pragma warning restore 0649

        public override string ToString()
        {
            return $"Version: {Version}";
        }
    }

    public class Package
    {
        public string Id { get; set; }

        public string Path { get; set; }

        public string Crc32 { get; set; }

        public string Version { get; set; }

        public int Size { get; set; }

        public PackageFlags Flags { get; set; }

        public PackageImportance Importance { get; set; }

        public List<string> Tags { get; set; }

        public string Locale { get; set; }

        public override string ToString()
        {
            return $"Id: {Id}, Version: {Version}, Crc32: {Crc32}, Size: {Size}, Importance: {Importance}";
        }
    }

    /// <summary>
    /// Priority 0 is served first because TryTake scans the queues from index 0 upward. For
    /// example, with three levels, adding A with priority 2 and then B with priority 0 makes the
    /// next TryTake return B and the one after it return A. Within one level, items come out in the
    /// order they were added.
    /// </summary>
    internal class PriorityQueue<T> : IProducerConsumerCollection<T>
    {
        /// <summary>
        /// Maps each item to its level. The result must lie between 0 and PriorityCount - 1, or
        /// TryAdd throws ArgumentException.
        /// </summary>
        private readonly Func<T, int> _prioritySelector;
        private readonly ConcurrentQueue<T>[] _queues;
        private readonly int _priorityCount;

        public PriorityQueue(int priorityCount, Func<T, int> prioritySelector)
        {
            if (priorityCount < 1)
                throw new ArgumentOutOfRangeException(nameof(priorityCount),
                    "At least one priority should be defined.");

            _priorityCount = priorityCount;
            _prioritySelector = prioritySelector ?? throw new ArgumentNullException(nameof(prioritySelector));
            _queues = new ConcurrentQueue<T>[priorityCount];
            for (int i = 0; i < priorityCount; i++)
                _queues[i] = new ConcurrentQueue<T>();
        }

        /// <summary>
        /// Yields items level by level, in the same order TryTake would remove them, without
        /// removing anything. Each level is walked through its ConcurrentQueue enumerator, which
        /// works on a snapshot of that queue.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            for (int priority = 0; priority < _priorityCount; priority++)
            {
                foreach (var item in _queues[priority])
                    yield return item;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        public void CopyTo(Array array, int index) => CopyTo(array as T[], index);

        public int PriorityCount => _priorityCount;

        public int Count => _count;

        public bool IsSynchronized => false;

        public object SyncRoot => throw new NotSupportedException("This feature is not supported.");

        public void CopyTo(T[] array, int index)
        {
            if (array == null)
                throw new ArgumentNullException(nameof(array));

            ToArray().CopyTo(array, index);
        }

        /// <summary>
        /// Concatenates a snapshot of each level in priority order, so the array matches
        /// enumeration order. Levels are copied one after another, not all at once.
        /// </summary>
        public T[] ToArray()
        {
            var list = new List<T>();
            foreach (var ar in _queues)
            {
                list.AddRange(ar.ToArray());
            }

            return list.ToArray();
        }

        public bool TryAdd(T item)
        {
            var priority = _prioritySelector(item);
            if (priority < 0 || priority >= _priorityCount)
            {
                throw new ArgumentException(
                    $"Invalid priority, computed for item. Should be positive value, less than PriorityCount");
            }

            var queue = _queues[priority];
            queue.Enqueue(item);

            // The shared counter uses Interlocked because adds and takes may run on different
            // threads. It changes just after the enqueue, so Count can briefly differ from the
            // queue contents.
            Interlocked.Increment(ref _count);

            return true;
        }

        public bool TryTake(out T item)
        {
            for (int priority = 0; priority < _priorityCount; priority++)
            {
                var queue = _queues[priority];
                if (queue.TryDequeue(out item))
                {
                    Interlocked.Decrement(ref _count);
                    return true;
                }
            }

            item = default(T);
            return false;
        }

        /// <summary>
        /// Backing field for Count. It is changed only by the Interlocked calls in TryAdd and
        /// TryTake.
        /// </summary>
        private int _count;
    }

    /// <summary>
    /// A single downloadable resource whose file name is also what ToString returns. Url and
    /// FileName override the base class from private fields that only SetUrl, SetFileName and
    /// CopyTo change.
    /// </summary>
    public class RemoteAssetsPackage : RemoteResource<string>, ICanClone<RemoteAssetsPackage>
    {
        private string _url;
        private string _fileName;

        #pragma warning disable 0649
        public string Version;
        public PackageFlags Flags;
        public PackageImportance Importance;
        public string Crc32;
        public List<string> Tags;
        public string Locale;
        #pragma warning restore 0649
        /// <summary>
        /// Callers see this as the Downloading task. Because the field is internal, only this
        /// assembly can complete it.
        /// </summary>
        internal readonly TaskCompletionSource<object> DownloadingOperation = new TaskCompletionSource<object>();

        /// <summary>
        /// Defaults to SegmentationProfile.Empty instead of null and is left out of JSON. Only this
        /// assembly can set it.
        /// </summary>
        [JsonIgnore]
        public SegmentationProfile SegmentationProfile { get; internal set; } = SegmentationProfile.Empty;

        public RemoteAssetsPackage(string fileName)
        {
            _fileName = fileName;
        }

        public override string ToString()
        {
            return _fileName;
        }


        [JsonIgnore]
        public Task Downloading => DownloadingOperation.Task;

        public override string Url => _url;

        public override string FileName => _fileName;

        /// <summary>
        /// MemberwiseClone is shallow. The clone shares the Tags list, the DownloadingOperation
        /// source and the SegmentationProfile reference with the original, so completing one
        /// package's download task also completes the clone's.
        /// </summary>
        public RemoteAssetsPackage Clone()
        {
            return (RemoteAssetsPackage)MemberwiseClone();
        }

        /// <summary>
        /// Writes this package's URL, bundle id, file name, offset, size, CRC, version and tags
        /// into another instance. Tags is assigned by reference, so both instances share one list.
        /// </summary>
        public void CopyTo(RemoteAssetsPackage other)
        {
            other._url = Url;
            other.BundleId = BundleId;
            other._fileName = FileName;
            other.Offset = this.Offset;
            other.Size = Size;
            other.Crc32 = Crc32;
            other.Version = Version;
            other.Tags = Tags;
        }

        public void SetUrl(string url)
        {
            _url = url;
        }

        public void SetFileName(string fileName)
        {
            _fileName = fileName;
        }
    }
}
