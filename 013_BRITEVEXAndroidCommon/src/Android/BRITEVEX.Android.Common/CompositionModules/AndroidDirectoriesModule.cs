/*
 * Registers named IDirectory instances under the app's Personal folder, so consumers resolve
 * storage locations by name. The names include game data, image cache, settings, remote resources
 * and assets, and statistics.
 */
using System;
using Autofac;
using SyncPclStorage;

namespace BRITEVEX.Android.Common.CompositionModules
{
	public class AndroidDirectoriesModule : Module
	{
		protected override void Load(ContainerBuilder builder)
		{
			var root = SyncStorage.Provider.OpenDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
			var remoteRootDirectory = root.Subdirectory("RemoteResources");
			// Only RemoteResources is created here; the other subdirectories are registered
			// without being created.
			remoteRootDirectory.Create();
			builder.RegisterInstance(root).Named<IDirectory>("GameDirectory");
			builder.RegisterInstance(root.Subdirectory("ImageCache")).Named<IDirectory>("ImageCacheDirectory");
			builder.RegisterInstance(root.Subdirectory("Settings")).Named<IDirectory>("SettingsDirectory");
			builder.RegisterInstance(remoteRootDirectory).Named<IDirectory>("RemoteResourcesDirectory");
			builder.RegisterInstance(remoteRootDirectory.Subdirectory("Assets")).Named<IDirectory>("RemoteAssetsDirectory");
			builder.RegisterInstance(root.Subdirectory("IconSettings")).Named<IDirectory>("GameIconsSettingsDirectory");
			builder.RegisterInstance(root.Subdirectory("RemoteResourcesSettings")).Named<IDirectory>("RemoteResourcesSettingsDirectory");
			builder.RegisterInstance(root.Subdirectory("RemoteAssetsSettings")).Named<IDirectory>("RemoteAssetsSettingsDirectory");
			builder.RegisterInstance(root.Subdirectory("Statistics")).Named<IDirectory>("MachinesStatistics");
		}
	}
}
