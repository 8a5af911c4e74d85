/*
 * Base for splash screens built from two scenes, the splash and a loading indicator. Their paths
 * come from the SceneResource attributes on T1 and T2, so both type arguments must carry one. A
 * subclass combines the two nodes through the abstract CreateSplashScreen and returns the view
 * that becomes Screen. Only the first creation is timed under "Splash" using the settings
 * provider; later rebuilds skip the timing.
 */
using System;
using ContentSystem.Scenes;
using SceneFactory = ContentSystem.Scenes.SceneFactory;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Model;
using SYDENOR.Common.PerfomanceMonitor;
using SYDENOR.Common.Services;
using SYDENOR.Common.Settings;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Splash
{
    public abstract class SplashScreenWithLoadingIndicator<T1, T2> : SplashScreen
    {
        private readonly Func<ApplicationSettingsProvider> _settingsProvider;
        /// <summary>
        /// True until the first CreateSplashScreen call, which clears it before timing so that
        /// every later call is untimed.
        /// </summary>
        private bool _isFirstLoad = true;

        protected abstract ISplashScreenView CreateSplashScreen(
            ContainerNode splashScreen,
            Evtero.Content.IHierarchicContentManager contentManager,
            ContainerNode loadingIndicator);

        protected SplashScreenWithLoadingIndicator(ContainerNode root, SceneFactory sceneFactory, Func<ApplicationSettingsProvider> settingsProvider) : base(root, sceneFactory)
        {
            _settingsProvider = settingsProvider;
        }

        protected override void CreateSplashScreen()
        {
            Log.Info(LogCategory.UiEngine | LogCategory.Init, "Preparing Splash screen...");

            SplashScreenComponents components;

            if (_isFirstLoad)
            {
                _isFirstLoad = false;

                using (TimeMonitor.Create("Splash", _settingsProvider))
                {
                    components = CreateSplashScreenComponents();
                }
            }
            else
            {
                components = CreateSplashScreenComponents();
            }

            // Passes no content manager, only the two scene nodes created just above.
            Screen = CreateSplashScreen(
                components.SplashScreen,
                null,
                components.LoadingIndicator
            );

            // Draw order -1 is applied to whichever view the subclass returns.
            Screen.AsNode.DrawOrder = -1;
            Log.Info(LogCategory.UiEngine | LogCategory.Init, "Splash screen is ready!");
        }

        /// <summary>
        /// Builds both scenes from attribute paths; a missing attribute on T1 or T2 makes the path
        /// lookup fail here.
        /// </summary>
        private SplashScreenComponents CreateSplashScreenComponents()
        {
            return new SplashScreenComponents
            {
                SplashScreen = SceneFactory.CreateAndInitialize<ContainerNode>(typeof(T1).GetResourceMetadata<SceneResourceAttribute>().Path),
                LoadingIndicator = SceneFactory.CreateAndInitialize<ContainerNode>(typeof(T2).GetResourceMetadata<SceneResourceAttribute>().Path)
            };
        }
    }

    /// <summary>
    /// Plain holder passing the two created scene nodes from CreateSplashScreenComponents to
    /// CreateSplashScreen.
    /// </summary>
    public class SplashScreenComponents
    {
        public ContainerNode SplashScreen;
        public ContainerNode LoadingIndicator;
    }
}
