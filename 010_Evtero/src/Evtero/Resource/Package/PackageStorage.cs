/*
 * Storage backed by one package file. Existence checks and opens are name lookups in the package,
 * the path helpers use System.IO.Path, and GetEntries reports top-level names. Disposing the
 * storage disposes the package.
 */
using System;
using System.IO;
using Evtero.Storage;

namespace Evtero.Resource.Package
{
	public class PackageStorage : IStorage
	{
		private readonly PackageFile _package;

		public PackageStorage(PackageFile package)
		{
			if (package == null)
				throw new ArgumentNullException(nameof(package));
			_package = package;
		}

		public PackageFile Package
		{
			get { return _package; }
		}

		public string GetDirectoryName(string path)
		{
			return Path.GetDirectoryName(path);
		}

		public string GetAssetName(string path)
		{
			return Path.GetFileName(path);
		}

		public string CombinePath(string path1, string path2)
		{
			// PackageFile.Normalize turns any backslashes that platform path combining inserts
			// into '/' before lookup.
			return Path.Combine(path1, path2);
		}

		public bool StreamExists(string name)
		{
			return _package.Contains(name);
		}

		public Stream OpenStream(string name)
		{
			return _package.OpenEntry(name);
		}

		public StorageEntry[] GetEntries()
		{
			var list = new SetArray<StorageEntry>();
			foreach (var name in _package.EntryNames)
			{
				// A name with a slash reports its first directory with the slash kept, e.g.
				// ui/a.png gives ui/.
				int slash = name.IndexOf('/');
				if (slash < 0)
					list.Add(new StorageEntry(StorageEntry.EntryType.File, name));
				else
					list.Add(new StorageEntry(StorageEntry.EntryType.Directory, name.Substring(0, slash + 1)));
			}
			return list.Array;
		}

		public void Dispose()
		{
			_package.Dispose();
		}
	}
}
