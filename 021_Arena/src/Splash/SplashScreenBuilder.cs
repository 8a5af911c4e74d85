/*
 * Picks which splash screen to build. In stand mode with a machine scene factory it returns the
 * game-mode splash. Otherwise it asks the provider for a background and returns the dynamic splash
 * when one exists, or the regular splash when none does. Dispose disposes the provider.
 */
using System;
using ContentSystem.Scenes;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.Model;
using SYDENOR.Common.Services;
using SYDENOR.Common.Settings;
using BRITEVEX.Arena.Scenes;
using BRITEVEX.Arena.States;
using BRITEVEX.Arena.StaticAssets;
using BRITEVEX.CommonViews.Splash;
using BRITEVEX.EventsBus;
using BRITEVEX.FRE.Views;
using BRITEVEX.HeroGame.Core.Scenes;

namespace BRITEVEX.Arena.Splash
{
    public class SplashScreenBuilder : ISplashScreenBuilder, IDisposable
    {
        private readonly SceneFactory _sceneFactory;
        private readonly SceneFactory _machineSceneFactory;
        private readonly ControlNode _root;
        private readonly DynamicSplashSceneProvider _splashProvider;
        private readonly bool _standMode;

        public SplashScreenBuilder(ControlNode root, SceneFactory sceneFactory, SceneFactory machineSceneFactory, DynamicSplashSceneProvider splashProvider, bool standMode)
        {
            _root = root;
            _sceneFactory = sceneFactory;
            _machineSceneFactory = machineSceneFactory;
            _splashProvider = splashProvider;
            _standMode = standMode;
        }

        public ISplashScreen GetSplashScreen()
        {
            // Stand mode alone is not enough; without a machine scene factory, selection falls
            // through to the background check.
            if (_standMode && _machineSceneFactory != null)
            {
                return new GameMode.ApplicationGameModeSplashScreen(_root, _sceneFactory, _machineSceneFactory);
            }

            // The provider is asked for a background only when the game-mode splash is not chosen.
            var background = _splashProvider.GetBackground();

            if (background != null)
            {
                // The background passes to the dynamic splash screen, which disposes it in its own
                // Dispose.
                return new Dynamic.ApplicationDynamicSplashScreen(_root, _sceneFactory, background);
            }

            return new ApplicationRegularSplashScreen(_root, _sceneFactory);
        }

        public void Dispose()
        {
            _splashProvider.DisposeIfNotNull();
        }
    }
}
