/*
 * Stores each value in its own file inside one directory, with the key used as the file name and
 * the supplied serializer writing the contents. Every operation runs under one instance lock, so
 * calls made through the same instance don't interleave. Other instances or processes using the
 * same directory are not covered by that lock.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Storage;

namespace Core.Settings
{
    public class FilePerKeyValueStorage : IKeyValueStorage
    {
        private readonly object _lock = new object();
        private readonly IDirectory _directory;
        private readonly IObjectSerializer _serializer;

        public FilePerKeyValueStorage(IDirectory directory, IObjectSerializer serializer)
        {
            _directory = directory;
            _serializer = serializer;
        }

        public T Get<T>(string key, T defaultValue)
        {
            T value;
            return TryGet(key, out value) ? value : defaultValue;
        }

        public bool TryGet<T>(string key, out T value)
        {
            lock (_lock)
            {
                var file = _directory.File(key);
                // A missing file is the only "not set" case; exceptions from the serializer on a
                // present but unreadable file propagate.
                if (!file.Exists)
                {
                    value = default(T);
                    return false;
                }
                using (var stream = file.Open(XFileMode.Read))
                {
                    value = _serializer.Read<T>(stream);
                }
                return true;
            }
        }

        public void Put<T>(string key, T value)
        {
            lock (_lock)
            {
                // Creates the directory first, so the first Put into a fresh location succeeds.
                _directory.Create();
                using (var stream = _directory.File(key).Open(XFileMode.Write))
                {
                    _serializer.Write(stream, value);
                }
            }
        }

        /// <summary>
        /// T is ignored; any existing file for the key counts as set.
        /// </summary>
        public bool IsSet<T>(string key)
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
                _directory.File(key).Delete();
            }
        }

        public void Clear()
        {
            lock (_lock)
            {
                // Deletes every file found in the directory, so files not written through this
                // storage are removed too.
                foreach (var file in _directory.GetFiles("*"))
                {
                    file.Delete();
                }
            }
        }

        public IList<string> GetAllKeys()
        {
            lock (_lock)
            {
                return _directory.GetFiles("*").Select(f => System.IO.Path.GetFileName(f.Path)).ToList();
            }
        }
    }
}
