/*
 * Declares a file contract: existence, size, path and timestamps, deletion, and opening a Stream
 * in a SyncFileMode.
 */
using System;
using System.IO;


namespace SyncPclStorage
{
	public enum SyncFileMode {
		OpenForRead,
		Create,
		Open,
		Append
	}
	
	public interface IFile
	{
		bool Exists { get; }

		long Size { get; }

		Stream Open (SyncFileMode mode);

		void Delete ();

		void DeleteSafe ();

		string Path { get; }

		DateTime LastWriteTime { get; }

		DateTime CreationTime { get; }
	}
	
}
