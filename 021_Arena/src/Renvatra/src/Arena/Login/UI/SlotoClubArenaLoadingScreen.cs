using System;
using Configs;
using Configs.Db.Models;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Resources;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using SM.Addressables;
using BRITEVEX.Analytics;
using BRITEVEX.Arena.Sound;
using SM.Configs;
using Evtero.Resources;
using Autofac;
using Evtero.Content;
using Evtero.Resources.Resource;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Arena.Generic.Models.Configs;
using ContentSystem.Libs;
using ContentSystem;
using Core;
using Evtero;
using BRITEVEX.Arena.Generic.View.MainMenu;
using SM.FOS.Sound;
using SM.Network;
using XMath;
using Type = Evtero.Resources.Resource.Type;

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

        protected override void InitializeComponents()
        {
            _preloaderContainer = _sceneObject.FindById<ControlNode>("PreloaderContainer");
            base.InitializeComponents();
        }
    }
}
