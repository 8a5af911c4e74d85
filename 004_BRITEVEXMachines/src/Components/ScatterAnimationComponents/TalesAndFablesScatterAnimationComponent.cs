/*
 * Adds a lazy animation to the scatter-to-begin-free-spin transition that blinks the scatter
 * lines. BuildScatterLineAnimation stores each action it builds in a shared field, and the lazy
 * animation reuses that action. It builds one from the stop-to-scatter response only if the field
 * is still empty.
 */
using Evtero;
using Evtero.Actions;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Games.Game269
{
    class TalesAndFablesScatterAnimationComponent : ScatterAnimationComponent
    {
        private TalesAndFablesScatterLineAction _talesAndFablesScatterLineAction;

        protected override void OnInitialize()
        {
            base.OnInitialize();
            GameStateMachine<SpinResponseEx> gameStateMachine = GameEnvironment.GameStateMachine;
            gameStateMachine.ScatterToBeginFreeSpin.SetLazyAnimation(() =>
            {
                if (_talesAndFablesScatterLineAction == null)
                {
                    _talesAndFablesScatterLineAction =
                        (TalesAndFablesScatterLineAction) BuildScatterLineAnimation(
                            GameEnvironment.GetActionPlanBuilder<BaseActionPlanBuilder>(),
                            GameEnvironment.GameStateMachine.StopToScatter
                                .CurrentResponse);
                }
                // Returns a new blink action on each call, wrapping the line list the stored
                // action holds at that moment.
                return _talesAndFablesScatterLineAction.ScatterLinesBlinking();
            });
        }

        protected override AbstractIntervalAction BuildScatterLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            // Overwrites the shared field on every build, so the later blink uses the action from
            // the most recent scatter response.
            _talesAndFablesScatterLineAction = new TalesAndFablesScatterLineAction(GameEnvironment.ReelEngine, response.ViewReels, response.WinLines, GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject, GetRegularSpinConfig(), new FastString("repeated"), GetRegularSoundModel().GetWinSound(), GetRegularSoundModel().GetStartSpinSound(), Params.ScatterIcons);
            return _talesAndFablesScatterLineAction;
        }
    }
}
