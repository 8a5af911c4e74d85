/*
 * Drives the reel background animation node found under the id anim_bg. It hands out actions that,
 * when run, post state machine events to that node to start its animation or return it to the
 * default state.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game341
{
    public class AmericanEagleReelAnimationComponent : SlotComponentBase
    {
        private SceneObject _bgAnim;

        protected override void OnInitialize()
        {
            _bgAnim = GameEnvironment.RootScene.BFSearch<SceneObject>(AmericanEagleConstants.ReelAnimId);

            base.OnInitialize();
        }

        public AbstractIntervalAction StartReelAnimation()
        {
            // The free spin check happens when the action runs, not when it is built. Free or gift
            // free spins post play_1; any other spin posts play_0.
            return new FuncAction(() =>
            {
                if (GameEnvironment.SlotState.IsFreespins ||
                    GameEnvironment.SlotState.IsGiftFreeSpins)
                {
                    _bgAnim.PostStateMachineEvent(
                        string.Format(AmericanEagleConstants.StatePlayPattern, 1));
                }
                else
                {
                    _bgAnim.PostStateMachineEvent(
                        string.Format(AmericanEagleConstants.StatePlayPattern, 0));
                }
            });
        }

        public AbstractIntervalAction StopReelAnimation()
        {
            return new FuncAction(() =>
            {
                // Posts "default" to the node, returning it to its default state.
                _bgAnim.PostStateMachineEvent(AmericanEagleConstants.DefaultState);
            });
        }
    }
}
