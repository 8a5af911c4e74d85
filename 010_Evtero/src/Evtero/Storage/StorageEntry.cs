namespace Evtero.Storage
{
	/// <summary>
	/// A file or directory of a storage, by its path.
	/// </summary>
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
			get { return System.IO.Path.GetFileName(Path.TrimEnd('/', '\\')); }
		}

		public override string ToString()
		{
			return Type + ": " + Path;
		}
	}
}
