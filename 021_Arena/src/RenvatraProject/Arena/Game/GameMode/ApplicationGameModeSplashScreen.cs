/*
 * Builds the game-mode splash from a scene created by the machine scene factory. It prefers a
 * dynamic splash wrapped around a static background and falls back to the background alone when
 * the dynamic one cannot be built. Removal swallows failures at each step, so base.Remove still
 * runs.
 */
using System;
using Autofac;
using Evtero.Scene.V3;
using SYDENOR.Common.Chat;
using SYDENOR.Common.Screen;
using BRITEVEX.Arena.Splash;
using BRITEVEX.Arena.Splash.Dynamic;
using BRITEVEX.AutofacExtensions;
using ContentSystem.Scenes;
using SceneFactory = ContentSystem.Scenes.SceneFactory;
using SYDENOR.Common.UI;
using System.Collections.Generic;
using Evtero.Utils;
using Evtero.Ext;
using BRITEVEX.Arena.Game;
using BRITEVEX.CommonViews.Overlays;

namespace BRITEVEX.Arena.GameMode
{
    public class ApplicationGameModeSplashScreen : SplashScreen
    {
        private ScreenManager _screenManager;
        private SceneFactory _machineSceneFactory;
        private GameModeSplashScreen _background;
        private readonly ScreenSettings _screenSettings;
        private RegularLoadingIndicator _loadingIndicator;
        private DynamicSplashScreen _splashScreen;
        private ContainerNode _loadingScreen;

        public ApplicationGameModeSplashScreen(ContainerNode root, SceneFactory sceneFactory, SceneFactory machineSceneFactory) : base(root, sceneFactory)
        {
            // Held apart from the base factory because the splash scene is created from this one.
            _machineSceneFactory = machineSceneFactory;
        }

        protected override void CreateSplashScreen()
        {
            // The scene path comes from the SceneResourceAttribute on GameModeSplashScreen, so
            // relocating that scene only needs the attribute changed.
            string splashResourcePath = typeof(GameModeSplashScreen).GetResourceMetadata<SceneResourceAttribute>().Path;
            _loadingScreen = _machineSceneFactory.CreateAndInitialize<ContainerNode>(splashResourcePath);
            _background = new GameModeSplashScreen(_loadingScreen, null, _screenManager).SetCoordinates();

            // Any exception from the dynamic splash constructor leaves Screen set to the plain
            // background, so a splash still shows.
            try
            {
                Screen = new DynamicSplashScreen(_loadingScreen, null, _background);
            }
            catch (Exception)
            {
                Screen = _background;
            }
        }

        public override void Remove()
        {
            // Each step has its own try, so a failure in the first still lets base.Remove run;
            // exceptions from both steps are discarded.
            try
            {
                _splashScreen.Remove();
            }
            catch (Exception)
            {
            }

            try
            {
                base.Remove();
            }
            catch (Exception)
            {
            }
        }

        public override void Dispose()
        {
            // Base disposal runs first, then the background; the loading indicator is cancelled
            // only when one exists.
            base.Dispose();
            _background.DisposeIfNotNull();
            _loadingIndicator?.Cancel();
        }
    }
}
