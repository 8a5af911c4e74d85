/*
 * Key-value store that keeps one JSON file per key in a directory, using the key as the file name.
 * Every operation runs under one lock, so calls through the same instance never interleave.
 * Missing directories are treated as empty stores on read, and created on the first write.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Settings;
using SyncPclStorage;

namespace SYDENOR.Common.Env
{
    public class FilePerKeyValueStorage : IKeyValueStorage
    {
        /// <summary>
        /// Guards all directory access made through this instance; other instances over the same
        /// directory are not covered by it.
        /// </summary>
        private readonly object _lock = new object();
        private readonly IDirectory _directory;
        private readonly IObjectSerializer _serializer = new JsonObjectSerializer();

        public FilePerKeyValueStorage(IDirectory directory)
        {
            _directory = directory;
        }

        public T Get<T>(string key, T defaultValue)
        {
            lock (_lock)
            {
                var file = _directory.File(key);
                // A key with no file yields defaultValue without touching the serializer.
                if (!file.Exists)
                {
                    return defaultValue;
                }
                using (var stream = file.Open(SyncFileMode.OpenForRead))
                {
                    return _serializer.Read<T>(stream);
                }
            }
        }

        public void Put<T>(string key, T value)
        {
            lock (_lock)
            {
                // The directory is created before the file is opened, so the first Put into a
                // fresh location has somewhere to write.
                _directory.Create();
                using (var stream = _directory.File(key).Open(SyncFileMode.Create))
                {
                    _serializer.Write(stream, value);
                }
            }
        }

        public bool IsSet(string key)
        {
            lock (_lock)
            {
                return _directory.File(key).Exists;
            }
        }

        public void Remove(string key)
        {
            lock (_lock)
            {
                _directory.File(key).DeleteSafe();
            }
        }

        public void Clear()
        {
            lock (_lock)
            {
                // Returns early when the directory was never created, because there are no files
                // to delete; GetAllKeys does the same and returns an empty list.
                if (!_directory.Exists())
                {
                    return;
                }
                foreach (var file in _directory.GetFiles("*"))
                {
                    file.DeleteSafe();
                }
            }
        }

        public IList<string> GetAllKeys()
        {
            lock (_lock)
            {
                if (!_directory.Exists())
                {
                    return new List<string>();
                }
                // Each file's path is reduced to its bare name, which is the key that Put wrote it
                // under.
                return _directory.GetFiles("*").Select(f => System.IO.Path.GetFileName(f.Path)).ToList();
            }
        }
    }
}
