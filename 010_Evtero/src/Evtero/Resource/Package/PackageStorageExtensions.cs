/*
 * Opens a named stream from an IStorage, parses it as a binary package and wraps it in a
 * PackageStorage; any null input or failed step returns null.
 */
using System.IO;
using Evtero.Storage;

namespace Evtero.Resource.Package
{
	public static class PackageStorageExtensions
	{
		public static PackageStorage CreateBinaryPackage(this IStorage storage, string packageName, bool caseSensitive = false)
		{
			if (storage == null || packageName == null)
				return null;
			var stream = storage.OpenStream(packageName);
			if (stream == null)
				return null;
			// A stream that cannot seek is first copied fully into memory, and the original is
			// disposed after the copy.
			if (!stream.CanSeek)
			{
				var copy = new MemoryStream();
				using (stream)
					stream.CopyTo(copy);
				stream = copy;
			}
			var package = PackageFile.Open(stream, PackageFile.Signature, caseSensitive);
			if (package == null)
			{
				// The stream is disposed here only when parsing fails; when parsing succeeds it
				// stays open.
				stream.Dispose();
				return null;
			}
			return new PackageStorage(package);
		}
	}
}
