/*
 * Builds the Game23 scatter line animation and registers it as a lazy animation on the
 * ScatterToBeginFreeSpin transition, where it plays the scatter lines blinking. The line action is
 * stored in a field, so an action built earlier by BuildScatterLineAnimation is reused.
 */
using Evtero;
using Evtero.Actions;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using ReelsEngine.Components;
using ReelsEngine.Configs;
using ReelsEngine.configs;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Games.Game23
{
    class CarnivalFrenzyScatterAnimationComponent : ScatterAnimationComponent
    {
        private CarnivalFrenzyScatterLineAction _carnivalFrenzyScatterLineAction;

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The factory runs when the transition asks for its animation; it builds the line
            // action from StopToScatter's current response only if none was built before.
            GameEnvironment.GameStateMachine.ScatterToBeginFreeSpin.SetLazyAnimation(() =>
            {
                if (_carnivalFrenzyScatterLineAction == null)
                {
                    _carnivalFrenzyScatterLineAction = (CarnivalFrenzyScatterLineAction)BuildScatterLineAnimation(GameEnvironment.GetActionPlanBuilder<BaseActionPlanBuilder>(), GameEnvironment.GameStateMachine.StopToScatter.CurrentResponse);
                }
                return _carnivalFrenzyScatterLineAction.ScatterLinesBlinking();
            });
        }

        /// <summary>
        /// Stores the new action in the field as well as returning it, which lets the lazy
        /// animation above reuse it and makes the cast there match.
        /// </summary>
        protected override AbstractIntervalAction BuildScatterLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            _carnivalFrenzyScatterLineAction = new CarnivalFrenzyScatterLineAction(
                GameEnvironment.ReelEngine,
                response.ViewReels,
                response.WinLines,
                GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject,
                GetRegularSpinConfig(),
                "repeated",
                GetRegularSoundModel().GetWinSound(),
                GetRegularSoundModel().GetStartSpinSound(),
                Params.ScatterIcons);
            return _carnivalFrenzyScatterLineAction;
        }
    }
}
