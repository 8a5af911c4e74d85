/*
 * Checks a downloaded resource by opening its file, named by the resource's FileName under the
 * directory's path, as a zip archive and running the archive's own test. Any exception while
 * opening or testing the file is logged and reported as a failed verification.
 */
using System;
using Core.Storage;
using XLog;
using Evtero.Storage;
using Evtero.Utils;
using Evtero.Zip;
using RemoteResources;
using SYDENOR.Common.Logging;

namespace BRITEVEX.RemoteResourcesExtensions
{
	public class RemoteResourceVerifier : IRemoteResourceVerifier
	{
		private static readonly Logger Log = LogManager.Default.GetLogger(nameof(RemoteResourceVerifier));

		private readonly IDirectory _directory;

		public RemoteResourceVerifier(IDirectory directory)
		{
			_directory = directory;
		}

		public bool Verify<TBundleId>(IDownloadable<TBundleId> resource, bool thorough)
		{
			try
			{
				using (var streamSource = new StorageStreamSource(new FileStorage(_directory.Path), resource.FileName))
				using (var archive = new ZipArchive<FullZipStrategy>(streamSource, true))
				{
					return archive.TestArchive();
				}
			}
			catch (Exception e)
			{
				Log.Error(LogCategory.Machine | LogCategory.Resources,
					$"Zip validation failed for remote resource '{resource.FileName}'", e);
				return false;
			}
		}
	}
}
