/*
 * Adds button handling to the popup base. After base initialization a subclass supplies its
 * buttons, and each one gets the same click handler. The first click on any of them detaches every
 * handler before OnButtonClicked runs, so only one click is acted on.
 */
using System.Collections.Generic;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Audio;
using BRITEVEX.CommonViews.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.FreeSpinsPopups
{
    internal abstract class FreeSpinsPopupWithButtonBase : FreeSpinsPopupBase
    {
        private IReadOnlyList<ButtonNode> _buttons;

        protected abstract IReadOnlyList<ButtonNode> GetButtons();

        protected abstract void OnButtonClicked();

        protected FreeSpinsPopupWithButtonBase(ContainerNode node, IHierarchicContentManager contentManager)
                : base(node, contentManager)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // Kept in a field so that exactly this list is unsubscribed later, whether by a click
            // or by Dispose.
            _buttons = GetButtons();
            SubscribeButtons();
        }
        
        protected override void Dispose(bool disposing)
        {
            // Handlers are detached before base disposal runs.
            UnsubscribeButtons();
            base.Dispose(disposing);
        }

        private void UnsubscribeButtons()
        {
            foreach (var b in _buttons)
            {
                b.Clicked -= ButtonOnClicked;
            }
        }

        private void ButtonOnClicked()
        {
            UnsubscribeButtons();
            OnButtonClicked();
        }

        private void SubscribeButtons()
        {
            foreach (var b in _buttons)
            {
                b.Clicked += ButtonOnClicked;
            }
        }
    }
}
