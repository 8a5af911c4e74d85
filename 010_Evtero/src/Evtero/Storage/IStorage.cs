/*
 * Storage abstraction for combining paths, checking and opening streams, and listing entries.
 */
using System;
using System.IO;

namespace Evtero.Storage
{
	public interface IStorage : IDisposable
	{
		string GetDirectoryName(string path);

		string GetAssetName(string path);

		string CombinePath(string path1, string path2);

		bool StreamExists(string name);

		Stream OpenStream(string name);

		StorageEntry[] GetEntries();
	}
}
