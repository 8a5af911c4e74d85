/*
 * Stores response bodies as files named by the SHA-1 hex of a key. A file counts as valid while
 * its last write time is newer than the lifetime, which is seven days by default. Every file
 * operation holds one lock, and Open returns null for a missing or expired file instead of
 * throwing.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Core.Storage;

namespace Core.Cache
{
    public class CacheManager
    {
        private static readonly TimeSpan DefaultLifetime = TimeSpan.FromDays(7);

        private readonly object _lock = new object();
        private readonly IDirectory _directory;
        private readonly TimeSpan _lifetime;

        public CacheManager(IDirectory directory, TimeSpan? lifetime = null)
        {
            _directory = directory;
            _lifetime = lifetime ?? DefaultLifetime;
        }

        public string CreateHash(string key)
        {
            using (var sha1 = SHA1.Create())
            {
                var bytes = sha1.ComputeHash(Encoding.UTF8.GetBytes(key));
                var sb = new StringBuilder(bytes.Length * 2);
                foreach (var b in bytes)
                {
                    // Writes two lowercase hex digits per byte, so a 20-byte SHA-1 gives a
                    // 40-character name.
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }

        public bool IsValidFileExists(string hash)
        {
            lock (_lock)
            {
                var file = _directory.File(hash);
                // Expired files are not deleted here; they stay until RemoveFile deletes them or
                // Save overwrites them.
                return file.Exists && DateTime.Now - file.LastWriteTime < _lifetime;
            }
        }

        public Stream Open(string hash)
        {
            lock (_lock)
            {
                // IsValidFileExists takes the same lock again, which Monitor allows on one thread.
                return IsValidFileExists(hash) ? _directory.File(hash).Open(XFileMode.Read) : null;
            }
        }

        public void Save(string hash, byte[] content)
        {
            lock (_lock)
            {
                _directory.Create();
                using (var stream = _directory.File(hash).Open(XFileMode.Write))
                {
                    stream.Write(content, 0, content.Length);
                }
            }
        }

        public bool RemoveFile(string hash)
        {
            lock (_lock)
            {
                var file = _directory.File(hash);
                if (!file.Exists) return false;
                file.Delete();
                return true;
            }
        }
    }
}
