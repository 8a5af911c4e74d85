/*
 * Shared base for locked bottom-bar icons. It re-raises clicks on the subclass's Icon button as
 * LockIconClicked. It also runs a tooltip that closes on the next touch release anywhere on the
 * touch panel. ShowLockTooltip lets the subclass show and fill the tooltip, then subscribes a
 * one-shot handler that unsubscribes itself and calls HideLockTooltip.
 */
using Evtero;
using Evtero.Components;
using Evtero.Content;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views.LockView
{
    using Game = Evtero.Game;
    /// <summary>
    /// These position names are the same strings the subclasses post as tooltip events.
    /// </summary>
    public static class LockTooltipPosition
    {
        public static string LeftPosition = "left";
        public static string RightPosition = "right";
        public static string CentralPosition = "central";
    }
    
    public abstract class LockIconViewBase: UIControlV3
    {
        private readonly Game _game;

        /// <summary>
        /// The event starts with an empty handler, so raising it never throws for lack of
        /// subscribers.
        /// </summary>
        public event System.Action LockIconClicked = () => { };
        public abstract ButtonNode Icon { get; }
        public abstract void ShowLock();
        public abstract void HideLockTooltip();
        public abstract void OnShowLockTooltip(string level, string state);

        protected LockIconViewBase(Evtero.Scene.V3.ContainerNode rootNode, IHierarchicContentManager contentManager, Game game) : base(rootNode, contentManager)
        {
            _game = game;
            // Icon is abstract and is read during base construction, so the subclass must have
            // assigned its button before this line runs.
            Icon.Clicked +=  () => {
                LockIconClicked();
            };
        }

        public void ShowLockTooltip(string level, string state)
        {
            OnShowLockTooltip(level, state);
            // Removing the handler first keeps repeated calls from adding it twice, and removing a
            // handler that was never added does nothing.
            TouchUnsubscribe();
            _game.Platform.TouchPanel.Up += TouchPanelOnUp;
        }

        private void TouchPanelOnUp(Evtero.Input.Touch arg1, Evtero.Input.Touch arg2)
        {
            TouchUnsubscribe();
            HideLockTooltip();
        }

        private void TouchUnsubscribe()
        {
            _game.Platform.TouchPanel.Up -= TouchPanelOnUp;
        }

        protected override void Dispose(bool disposing)
        {
            // Drops the touch handler so the touch panel no longer calls into a disposed view.
            TouchUnsubscribe();
            base.Dispose(disposing);
        }
    }
}
