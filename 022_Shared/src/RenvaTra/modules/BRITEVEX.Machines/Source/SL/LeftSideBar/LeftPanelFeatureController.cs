/*
 * Base for controllers that each own one left side panel. Subclasses expose the panel and
 * implement Load and Unload. Ready and NotReady are public delegate fields that default to no-ops,
 * so invoking them before they are assigned does nothing.
 */
using System;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.LeftSideBar.Gameplay;

namespace BRITEVEX.LeftSideBar
{
    public abstract class LeftPanelFeatureController : UIControllerBase
    {
        public abstract ILeftSidePanel Panel { get; }

        public System.Action<ILeftSidePanel> Ready = panelContent => { };
        public Action NotReady = () => { };

        protected LeftPanelFeatureController(IUIFactory uiFactory, IOverlayFactory overlayFactory) : base(uiFactory,
            overlayFactory)
        {
        }

        public abstract void Load();

        public abstract void Unload();
    }
}
