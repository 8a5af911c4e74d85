/*
 * File or directory entry identified by type and path, both used for equality and hashing.
 */
namespace Evtero.Storage
{
	public class StorageEntry
	{
		public enum EntryType
		{
			File,
			Directory
		}

		public StorageEntry(EntryType type, string path)
		{
			Type = type;
			Path = path;
		}

		public EntryType Type { get; private set; }

		public string Path { get; private set; }

		public string Name
		{
			// Trailing slashes are trimmed first, so a directory path "a/b/" yields "b".
			get { return System.IO.Path.GetFileName(Path.TrimEnd('/', '\\')); }
		}

		public override bool Equals(object obj)
		{
			var other = obj as StorageEntry;
			return other != null && other.Type == Type && other.Path == Path;
		}

		public override int GetHashCode()
		{
			// A null path hashes like an empty one, and the type is added to split file from
			// directory.
			return (Path ?? string.Empty).GetHashCode() * 2 + (int)Type;
		}

		public override string ToString()
		{
			return Type + ": " + Path;
		}
	}
}
