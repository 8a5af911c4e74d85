/*
 * Wraps an IDirectory as crash report storage that opens, lists, checks and deletes files by name.
 * The prefixed variant adds a fixed prefix to the names of the files it writes.
 */
using System;
using System.IO;
using Core.Crashes;
using Core.Storage;

namespace SYDENOR.Common.Crashes
{
    public class PlatformStorage : IPlatformStorage
    {
        private readonly IDirectory _storage;

        public PlatformStorage(IDirectory storage)
        {
            _storage = storage;
            // The directory is created as soon as the storage object is built, before any file is
            // opened.
            _storage.Create();
        }

        public Stream OpenRead(string fileName)
        {
            return _storage.File(fileName).Open(XFileMode.Read);
        }

        public Boolean Exists(string fileName)
        {
            return _storage.File(fileName).Exists;
        }

        public virtual Stream OpenWrite(string fileName)
        {
            return _storage.File(fileName).Open(XFileMode.Write);
        }

        /// <summary>
        /// Returns bare names, so a file at "crashes/abc.json" comes back as "abc".
        /// </summary>
        public string[] GetFileNames(string fileNamePattern = null)
        {
            var files = _storage.GetFiles(fileNamePattern);
            string[] fileNames = new string[files.Length];
            for (var i = 0; i < files.Length; i++)
            {
                fileNames[i] = System.IO.Path.GetFileNameWithoutExtension(files[i].Path);
            }

            return fileNames;
        }

        /// <summary>
        /// Returns false instead of failing when the file does not exist.
        /// </summary>
        public Boolean Delete(string fileName)
        {
            if (_storage.File(fileName).Exists)
            {
                _storage.File(fileName).Delete();
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Only OpenWrite adds the prefix. Reads, Exists and Delete take the name as given, such as a
    /// name returned by GetFileNames, which already carries the prefix.
    /// </summary>
    public class PlatformStorageWithPrefix : PlatformStorage
    {
        private string _prefix;

        public PlatformStorageWithPrefix(IDirectory storage, string prefix) : base(storage)
        {
            _prefix = prefix;
        }

        public override Stream OpenWrite(string fileName)
        {
            return base.OpenWrite(_prefix + fileName);
        }

        /// <summary>
        /// Drops the dots and adds a dash, so "1.2.3" becomes "123-".
        /// </summary>
        public static string PreparePrefix(string prefix)
        {
            return prefix.Replace(".", string.Empty) + "-";
        }
    }
}
