/*
 * Base for UI-control views used as presenter views; it raises Disposing on managed disposal,
 * before base.Dispose runs.
 */
using System;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using BRITEVEX.Presenters.Presenter;

namespace BRITEVEX.ShinyWand.View
{
    public abstract class ShinyWandViewBase : UIControlV3, IPresenterView
    {
        /// <summary>
        /// Starts with an empty handler, so Dispose can raise it without a null check.
        /// </summary>
        public event Action Disposing = () => { };

        protected ShinyWandViewBase(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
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
