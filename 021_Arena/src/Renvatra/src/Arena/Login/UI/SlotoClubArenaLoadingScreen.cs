/*
 * Loading screen view for a scene resource with a single preloader container node, which is looked
 * up by id and driven by posting state-machine events. Show posts the animated "show" event when
 * the animation type is WithLogoAppearence, and "showStatic" for every other type.
 * ScreenAnimationType therefore has to be set before Show is called.
 */
using System;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Resources;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using SM.Addressables;
using BRITEVEX.Analytics;
using SM.Configs;
using Autofac;
using Evtero.Content;
using BRITEVEX.AutofacExtensions;
using ContentSystem;
using Core;
using Evtero;
using SM.FOS.Sound;
using SM.Network;

namespace BRITEVEX.Arena.Login.UI
{
    [SceneResource("SlotoClub/Preloader/sceneSlotoClubPreloader.object")]
    public class SlotoClubArenaLoadingScreen : UIControlV3, ILoadingScreen
    {
        public LoadingScreenAnimationType ScreenAnimationType { get; set; }
        //UINODES
        public ControlNode _preloaderContainer;

        public void Show()
        {
            if (ScreenAnimationType == LoadingScreenAnimationType.WithLogoAppearence)
            {
                PreloaderContainer_Show();
            }
            else
            {
                PreloaderContainer_ShowStatic();
            }
        }

        /// <summary>
        /// contentManager is optional and passed straight to the base.
        /// </summary>
        public SlotoClubArenaLoadingScreen(ContainerNode rootNode, IHierarchicContentManager contentManager = null)
            : base(rootNode, contentManager)
        {
        }

        public ContainerNode Node => this;

        public void PreloaderContainer_Default()
        {
            _preloaderContainer.PostStateMachineEvent("default");
        }
        public void PreloaderContainer_Show()
        {
            _preloaderContainer.PostStateMachineEvent("show");
        }
        public void PreloaderContainer_ShowStatic()
        {
            _preloaderContainer.PostStateMachineEvent("showStatic");
        }

        /// <summary>
        /// _preloaderContainer must be assigned before Show or the container helpers run, since
        /// they post to it directly.
        /// </summary>
        protected override void InitializeComponents()
        {
            _preloaderContainer = _sceneObject.FindById<ControlNode>("PreloaderContainer");
            base.InitializeComponents();
        }
    }
}
