/*
 * Implements resource storage on top of an IDirectory. File open, delete and size calls go to the
 * directory's file objects, free space comes from the device info, and GetResourceDescription
 * reads the version metadata packed inside a resource zip. Any problem reading that metadata
 * yields the default description, with version 1.0.0 and minimum app version 1.0.0.
 */
using System;
using System.IO;
using Core.Storage;
using XLog;
using Evtero;
using Evtero.Storage;
using Evtero.Utils;
using Evtero.Zip;
using Newtonsoft.Json;
using RemoteResources;
using SYDENOR.Common;
using SYDENOR.Common.Logging;

namespace BRITEVEX.RemoteResourcesExtensions
{
	public class RemoteResourceStorage : IRemoteResourceStorage<ResourceFileDescription>
	{
		private static readonly Logger Log = LogManager.Default.GetLogger(nameof(RemoteResourceStorage));

		/// <summary>
		/// The same static instance is returned for every fallback.
		/// </summary>
		private static readonly ResourceFileDescription DefaultResourceFileDescription = new ResourceFileDescription
		{
			Version = "1.0.0",
			MinAppVersion = "1.0.0"
		};

		private readonly IDirectory _directory;
		private readonly IDeviceRawInfo _deviceInfo;

		public RemoteResourceStorage(IDirectory directory, IDeviceRawInfo deviceInfo)
		{
			_directory = directory;
			_deviceInfo = deviceInfo;
		}

		public Stream OpenRead(string path)
		{
			return _directory.File(path).Open(XFileMode.Read);
		}

		public Stream OpenReadWrite(string path)
		{
			return _directory.File(path).Open(XFileMode.ReadWrite);
		}

		public void DeleteFile(string path)
		{
			_directory.File(path).Delete();
		}

		public int GetFileSize(string path)
		{
			// A missing file reports size 0 instead of throwing.
			return _directory.File(path).Exists
				? (int)_directory.File(path).Size
				: 0;
		}

		public long GetAvailableSpace()
		{
			return _deviceInfo.AvailableFreeSpace;
		}

		public ResourceFileDescription GetResourceDescription(string path)
		{
			try
			{
				Log.Debug(LogCategory.Resources, $"Get resource version from path {path}");

				// The path is resolved against the directory's root path and opened as a zip
				// archive to reach its version.info entry.
				using (var streamSource = new StorageStreamSource(new FileStorage(_directory.Path), path))
				using (var archive = new ZipArchive<FastZipStrategy>(streamSource, true))
				using (var versionFile = archive.OpenStream("version.info"))
				{
					if (versionFile == null)
					{
						return DefaultResourceFileDescription;
					}

					using (var sr = new StreamReader(versionFile))
					{
						var content = sr.ReadToEnd();
						if (content == null)
						{
							return DefaultResourceFileDescription;
						}

						// The entry holds JSON that is mapped onto ResourceFileDescription; a null
						// result falls back to the default.
						return (ResourceFileDescription)JsonConvert.DeserializeObject(content, typeof(ResourceFileDescription)) ?? DefaultResourceFileDescription;
					}
				}
			}
			catch (Exception e)
			{
				Log.Warn(LogCategory.Resources, $"Unable to get resource version from path {path}", e);
				return DefaultResourceFileDescription;
			}
		}
	}
}
