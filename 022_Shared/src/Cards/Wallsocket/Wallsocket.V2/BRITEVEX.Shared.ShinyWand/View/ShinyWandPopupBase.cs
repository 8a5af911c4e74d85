using System;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.ShinyWand.View
{
    // Base of the Shiny Wand popups: a V3 popup that closes with a ShinyWandResult and tells its presenter
    // (IPresenterView.Disposing) when it goes away.
    public abstract class ShinyWandPopupBase : PopupV3<ShinyWandResult>
    {
        public event Action Disposing = () => { };

        protected ShinyWandPopupBase(ContainerNode node, IHierarchicContentManager contentManager)
            : base(node, contentManager)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Disposing();
            }
            base.Dispose(disposing);
        }
    }
}
