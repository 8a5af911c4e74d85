using System;
// using Configs; (another version's namespace: nothing of it is used here)
// using Configs.Db.Models; (another version's namespace: nothing of it is used here)
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Resources;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using SM.Addressables;
using BRITEVEX.Analytics;
// using BRITEVEX.Arena.Sound; (another version's namespace: nothing of it is used here)
using SM.Configs;
// using Evtero.Resources; (another version's namespace: nothing of it is used here)
using Autofac;
using Evtero.Content;
// using Evtero.Resources.Resource; (another version's namespace: nothing of it is used here)
using BRITEVEX.AutofacExtensions;
// using BRITEVEX.Arena.Generic.Models.Configs; (another version's namespace: nothing of it is used here)
// using ContentSystem.Libs; (another version's namespace: nothing of it is used here)
using ContentSystem;
using Core;
using Evtero;
// using BRITEVEX.Arena.Generic.View.MainMenu; (another version's namespace: nothing of it is used here)
using SM.FOS.Sound;
using SM.Network;
// using XMath; (another version's namespace: nothing of it is used here)
// using Type = Evtero.Resources.Resource.Type; (another version's namespace: nothing of it is used here)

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
