/*
 * Animates the super free spins multiplier label: it sets the value on a reel-scene node and then
 * flies it to the bottom panel's win text. Nodes are looked up once in the constructor, and the
 * win-text anchor is created lazily on first use. ShowMultiplier returns an action rather than
 * running it, so the caller decides when it plays.
 */
using ContentSystem.Scenes;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Controllers;

namespace BRITEVEX.Machines.Slots.Components.Promotions.SuperFreeSpins
{
    internal class SuperFreeSpinsPromotionMultiplierView
    {
        private readonly ControlNode _multiplier;
        private readonly AbstractNode _slotCenter;
        private readonly ContainerNode _panelScene;

        private ContainerNode _totalWinAnchor;

        public SuperFreeSpinsPromotionMultiplierView(SlotScenes scenes)
        {
            ContainerNode reelScene = scenes.ReelScene;
            _multiplier = reelScene.FindById<ControlNode>("multiplier_promo");
            _slotCenter = reelScene.FindById("multiplier_holder");
            _panelScene = scenes.BottomPanelScene;
        }

        public AbstractIntervalAction ShowMultiplier(int multiplier)
        {
            if (_multiplier == null)
            {
                // With no multiplier node in the reel scene, a zero-length action is returned, so
                // callers can still sequence it without a null check.
                return new EmptyIntervalAction(0);
            }

            // The flight to the win text takes as long as the node's "hide" state, so the move
            // spans the hide animation started just before it.
            var duration = _multiplier.FindStateDuration("hide");

            var to = GetMultiplierTarget();

            // Order: set the text, move to the holder node, play "show" and wait, start "hide",
            // fly to the win anchor, then reset to "default" so the next call starts from a clean
            // state.
            var action = new SequenceInterval(
                Act.Text(_multiplier, multiplier),
                Act.Move(_multiplier, _slotCenter, 10),
                Act.ChangeStateAndWait(_multiplier, "show"),
                Act.ChangeState(_multiplier, "hide"),
                Act.Move(_multiplier, to, duration, _slotCenter),
                Act.ChangeState(_multiplier, "default"));

            return action;
        }

        private ContainerNode GetMultiplierTarget()
        {
            // The anchor is created from the "WinValueTxt" node only once and then cached; later
            // calls reuse the same node.
            if (_totalWinAnchor == null)
            {
                _totalWinAnchor = _panelScene.FindById<BitmapTextNode>("WinValueTxt").CreateTextAnchor();
            }

            return _totalWinAnchor;
        }
    }
}
