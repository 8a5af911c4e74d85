/*
 * Base scene for a bonus game view. It exposes the selectable items and hooks for actions before
 * show and hide, which by default do nothing for zero time. It can also turn off touch on every
 * item at once.
 */
using System.Linq;
using Evtero.Actions.Interval;
using Evtero.Scene.V3.Widgets;
using NewMinigameEngine.Core;
using SYDENOR.Common.Utils;

namespace BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame
{
    public abstract class BonusViewBase : SceneBase
    {
        /// <summary>
        /// Set by subclasses; these are the widgets the scenario's Selection listens to.
        /// </summary>
        public WidgetNode[] Items { get; protected set; }

        public virtual AbstractIntervalAction DoBeforeShow(
            BonusDtoBase bonusGameDto)
        {
            // Zero-length default, so a view with no entrance animation still yields an action to
            // sequence.
            return new EmptyIntervalAction(0);
        }

        public virtual AbstractIntervalAction DoBeforeHide(
            BonusDtoBase bonusGameDto)
        {
            return new EmptyIntervalAction(0);
        }

        public void DeactivateAllItems()
        {
            // Each item is cast to ButtonNode, so every entry must be a button for this call to
            // succeed.
            Items.Select(i => (ButtonNode) i).ToArray().SetButtonsTouchability(false);
        }
    }
}
