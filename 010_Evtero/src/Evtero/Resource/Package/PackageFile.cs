/*
 * Reads a binary package. The header holds a signature, a version and an entry count, followed for
 * each entry by a UTF-8 name, an offset and a length. ReadTable parses this table into a map keyed
 * by normalized names. CheckFile only validates the table, while Open keeps the stream for later
 * reads. OpenEntry copies an entry into memory under a lock because all entries share one stream
 * position, and Dispose closes that stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Evtero.Resource.Package
{
	// format chosen: no file of the sources gives it
	public sealed class PackageFile : IDisposable
	{
		public const uint Signature = 1630754387u;

		public const ushort Version = 1;

		private readonly object _sync = new object();

		private readonly Stream _stream;

		/// <summary>
		/// Maps each normalized name to its offset and length in bytes from the start of the
		/// package.
		/// </summary>
		private readonly Dictionary<string, KeyValuePair<long, long>> _entries;

		private PackageFile(Stream stream, Dictionary<string, KeyValuePair<long, long>> entries)
		{
			_stream = stream;
			_entries = entries;
		}

		public static int CheckFile(Stream stream, uint signature, bool verifyEntries)
		{
			var entries = ReadTable(stream, signature, StringComparer.Ordinal);
			if (entries == null)
				return 0;
			if (verifyEntries)
			{
				long length = stream.Length;
				foreach (var entry in entries.Values)
				{
					// Rejects entries that reach past the stream, e.g. offset 90 with length 20 in
					// a 100-byte stream.
					if (entry.Key < 0 || entry.Value < 0 || entry.Key + entry.Value > length)
						return 0;
				}
			}
			return Version;
		}

		public static PackageFile Open(Stream stream, uint signature, bool caseSensitive)
		{
			// With case-insensitive lookup, names that differ only in case map to one entry.
			var entries = ReadTable(stream, signature, caseSensitive ? StringComparer.Ordinal : StringComparer.OrdinalIgnoreCase);
			return entries == null ? null : new PackageFile(stream, entries);
		}

		public IEnumerable<string> EntryNames
		{
			get { return _entries.Keys; }
		}

		public bool Contains(string name)
		{
			return name != null && _entries.ContainsKey(Normalize(name));
		}

		public Stream OpenEntry(string name)
		{
			KeyValuePair<long, long> entry;
			if (name == null || !_entries.TryGetValue(Normalize(name), out entry))
				return null;
			var bytes = new byte[entry.Value];
			lock (_sync)
			{
				// Positioning and reading stay together under the lock; otherwise concurrent calls
				// would read at each other's offsets.
				_stream.Position = entry.Key;
				int read = 0;
				while (read < bytes.Length)
				{
					int count = _stream.Read(bytes, read, bytes.Length - read);
					// A stream that ends early throws instead of returning a truncated entry.
					if (count <= 0)
						throw new EndOfStreamException("Package entry " + name + " runs past the end of the package");
					read += count;
				}
			}
			return new MemoryStream(bytes, false);
		}

		public void Dispose()
		{
			_stream.Dispose();
		}

		internal static string Normalize(string name)
		{
			// E.g. \img\a.png becomes img/a.png.
			return name.Replace('\\', '/').TrimStart('/');
		}

		private static Dictionary<string, KeyValuePair<long, long>> ReadTable(Stream stream, uint signature, StringComparer comparer)
		{
			if (stream == null || !stream.CanRead || !stream.CanSeek)
				return null;
			try
			{
				stream.Position = 0;
				// Leaves the stream open for OpenEntry; integers are read little-endian.
				var reader = new BinaryReader(stream, Encoding.UTF8, true);
				if (reader.ReadUInt32() != signature)
					return null;
				if (reader.ReadUInt16() != Version)
					return null;
				int count = reader.ReadInt32();
				if (count < 0)
					return null;
				var entries = new Dictionary<string, KeyValuePair<long, long>>(comparer);
				for (int i = 0; i < count; i++)
				{
					int nameLength = reader.ReadUInt16();
					var nameBytes = reader.ReadBytes(nameLength);
					if (nameBytes.Length != nameLength)
						return null;
					long offset = reader.ReadInt64();
					long length = reader.ReadInt64();
					// A repeated name overwrites the earlier entry.
					entries[Normalize(Encoding.UTF8.GetString(nameBytes))] = new KeyValuePair<long, long>(offset, length);
				}
				return entries;
			}
			catch (EndOfStreamException)
			{
				return null;
			}
			catch (IOException)
			{
				return null;
			}
		}
	}
}
