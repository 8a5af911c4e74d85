/*
 * Finds a game's resource package "game{id}.zip" and builds the resource hierarchy from it. The
 * override folder is searched only in override mode, then the bundled package.zip assets, then the
 * resource folder.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Content;
using Evtero.Storage;
using SYDENOR.Common;
using SYDENOR.Common.Resources;
using BRITEVEX.Shared.Common;
using SyncPclStorage;

namespace BRITEVEX.Arena.Game
{
	public class GameContentProvider : IGameContentProvider
	{
		private readonly Evtero.Game _game;
		private readonly IFileStorage _resStorage;
		private readonly IFileStorage _overrideResStorage;
		private readonly IFileStorage _assetsStorage;

		public GameContentProvider(
			Evtero.Game game,
			IDirectory resDir,
			IDirectory overrideResDir)
		{
			_game = game;

			_resStorage = new FileStorage(resDir.Path);
			_assetsStorage = new ZipFileStorage(ZipFile.CreateZipFile(game.Platform.FileSystem.AssetStorage, "package.zip"), string.Empty);
			_overrideResStorage = new FileStorage(overrideResDir.Path);
		}

		public ResourceHierarchyHolder GameContentManagers(int gameId)
		{
			var hierarchyBuilder = new ResourceHierarchyBuilder(_game);

			var storage = new ZipFileStorage(GetGameZipFile(gameId), string.Empty);
			hierarchyBuilder.Build(storage);

			Dictionary<string, IHierarchicContentManager> map = hierarchyBuilder.Map;
			// The storage's Dispose is handed to the holder as its cleanup. It is not disposed
			// here while the managers still read from it.
			return new ResourceHierarchyHolder(map, hierarchyBuilder.ContentMgr, storage.Dispose);
		}

		private ZipFile GetGameZipFile(int gameId)
		{
			ZipFile file = null;
			if (RemoteResourcesMode.IsOverride)
				file = ZipFile.CreateZipFile(_overrideResStorage, GetPackageName(gameId));
			// The chain falls through to the next source whenever CreateZipFile yields null.
			return file
				?? ZipFile.CreateZipFile(_assetsStorage, GetPackageName(gameId))
				?? ZipFile.CreateZipFile(_resStorage, GetPackageName(gameId));
		}

		private static string GetPackageName(int gameId)
		{
			// For example, gameId 42 gives "game42.zip".
			return string.Format("game{0}.zip", gameId);
		}
	}
}
