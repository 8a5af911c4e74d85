/*
 * Provides file access rooted in the installed package: the constructor finds the package file
 * through the package manager and opens it as a zip archive. Asset storage reads from the
 * archive's "assets" folder. GetFolderPath maps special folders to fixed paths.
 */
using System.IO;
using Android.App;
using Android.Content;
using Evtero.Storage;

namespace Evtero.Android
{
	internal class FileSystem : IFileSystem
	{
		private const string AssetsDirectory = "assets";

		private readonly string _appFileName;
		private readonly string _appDirName;
		private readonly IFileStorage _assetStorage;

		public FileSystem(Activity activity)
		{
			var pkgMan = activity.BaseContext.PackageManager;
			// SourceDir is the installed package file's full path; it is split into a directory,
			// used for the underlying file storage, and a file name, used to open the zip.
			var apkInfo = pkgMan.GetPackageInfo(activity.BaseContext.PackageName, global::Android.Content.PM.PackageInfoFlags.Configurations);

			_appDirName = Path.GetDirectoryName(apkInfo.ApplicationInfo.SourceDir);
			_appFileName = Path.GetFileName(apkInfo.ApplicationInfo.SourceDir);
			_assetStorage = new Evtero.Storage.ZipFileStorage(
				Evtero.Storage.ZipFile.CreateZipFile(new Evtero.Storage.FileStorage(_appDirName), _appFileName, false),
			                                     AssetsDirectory);
		}

		public string GetFolderPath(SpecialFolder folder)
		{
			// Only Asset and Fonts have paths; every other folder gives an empty string.
			switch (folder)
			{
			case SpecialFolder.Asset:
				return AssetsDirectory;
			case SpecialFolder.Fonts:
				return "/system/fonts";
			default:
				return "";
			}
		}

		public IFileStorage AssetStorage
		{
			get
			{
				return _assetStorage;
			}
		}

		/// <summary>
		/// Each call opens a separate zip storage over the same package's "assets" folder; Dispose
		/// here does not release these.
		/// </summary>
		public IFileStorage CreateAssetStorage(string path)
		{
			return new ZipFileStorage(
					Evtero.Storage.ZipFile.CreateZipFile(new Evtero.Storage.FileStorage(_appDirName), _appFileName, false),
			                                     AssetsDirectory);
		}

		public void Dispose()
		{
			_assetStorage.Dispose();
		}
	}
}
