/*
 * Supplies splash-scene content for one game by building a content hierarchy from that game's
 * files under the app storage's RemoteResources folder. A packaged archive takes priority, and an
 * unpacked Assets/game<id> folder comes second. When neither exists, no content provider is
 * created here and IsLoadedGame is false, which callers can check before relying on game content.
 */
using System;
using System.IO;
using ContentSystem;
using ContentSystem.Scenes;
using Evtero.Compression;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Periphery;
using Evtero.Storage;
using Evtero.Utils;
using SYDENOR.Common;
using SYDENOR.Common.Animations;
using SYDENOR.Common.Authentication;
using SYDENOR.Common.Cheats.Render;
using SYDENOR.Common.Screen;
using SYDENOR.Common.Settings;
using SYDENOR.Common.UI;
using BRITEVEX.Arena.Login;
using BRITEVEX.Arena.Splash;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Machines.Load;
using BRITEVEX.Shared.FirstStart;
using GamePackageNameFormatter = BRITEVEX.Machines.Load.GamePackageNameFormatter;

namespace BRITEVEX.Arena.GameMode
{
    public class GameModeSplashSceneFactoryProvider : SplashSceneFactoryProviderBase
    {
        private ZipStorage _gameFileStorage;
        private ContentNode _gameRootNode;
        private ContentHierarchy _gameHierarchy;
        /// <summary>
        /// Set by the constructor to true when either the package or the asset folder was found.
        /// </summary>
        public bool IsLoadedGame;

        public GameModeSplashSceneFactoryProvider(RenvatraGame game, int gameId, ScreenManager screenManager, string platformName) : base(screenManager, platformName)
        {
            var packagePath = Path.Combine(game.Platform.FileSystem.AppStorage.RootDirectory, "RemoteResources", GamePackageNameFormatter.GetPackageName(gameId));
            // For game 3 this is <root>/RemoteResources/Assets/game3; the package path takes its
            // file name from GamePackageNameFormatter instead.
            var assetsPath = Path.Combine(game.Platform.FileSystem.AppStorage.RootDirectory, "RemoteResources", "Assets", "game" + Convert.ToString(gameId));
            
            if(File.Exists(packagePath))
            {
                // The archive is opened by a path relative to app storage, while the existence
                // check above used the full path built from its root directory.
                var archive = game.Platform.FileSystem.AppStorage.CreateZipArchive("RemoteResources/" + GamePackageNameFormatter.GetPackageName(gameId), false);
                _gameFileStorage = new ZipStorage(archive, string.Empty);
                var hierarchyBuilder = new ContentHierarchyBuilder(new ContentBuilder(game));
                _gameRootNode = hierarchyBuilder.Build(_gameFileStorage);
                // Disposing the hierarchy disposes the zip storage through this callback;
                // releaseContentOnDispose is false.
                _gameHierarchy = new ContentHierarchy(_gameRootNode, () => _gameFileStorage.Dispose(), releaseContentOnDispose: false);
                ContentProvider = new ContentProvider(_gameHierarchy);
                IsLoadedGame = true;
            }
            else if(Directory.Exists(assetsPath))
            {
                var gameFileStorage = new FileStorage(assetsPath);
                var hierarchyBuilder = new ContentHierarchyBuilder(new ContentBuilder(game));
                _gameRootNode = hierarchyBuilder.Build(gameFileStorage);
                // The lambda captures the local file storage, since this branch keeps no field for
                // it.
                _gameHierarchy = new ContentHierarchy(_gameRootNode, () => gameFileStorage.Dispose(), releaseContentOnDispose: false);
                ContentProvider = new ContentProvider(_gameHierarchy);
                IsLoadedGame = true;
            }
            else
            {
                IsLoadedGame = false;
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            // DisposeIfNotNull covers the case where neither source existed and no provider was
            // created.
            ContentProvider.DisposeIfNotNull();
        }
    }
}
