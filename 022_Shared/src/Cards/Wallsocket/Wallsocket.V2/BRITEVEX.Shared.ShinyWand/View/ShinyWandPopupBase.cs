/*
 * Abstract popup base with a ShinyWandResult that raises Disposing during managed disposal, before
 * the base popup disposes.
 */
using System;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.ShinyWand.View
{
    public abstract class ShinyWandPopupBase : PopupV3<ShinyWandResult>
    {
        /// <summary>
        /// Starts with an empty handler, so raising the event needs no null check.
        /// </summary>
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
