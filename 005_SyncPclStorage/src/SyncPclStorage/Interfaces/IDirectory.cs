/*
 * Declares a directory contract: create it, test existence, and get named or pattern-matched child
 * directories and files.
 */
using System.IO;


namespace SyncPclStorage
{
	public interface IDirectory
	{
		void Create ();

		IDirectory Subdirectory (string name);

		IFile File (string name);

		string Path { get; }

		IFile[] GetFiles (string pattern);

		bool Exists ();

		IDirectory [] GetDirectories (string pattern);
	}
	
}
