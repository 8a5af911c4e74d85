/*
 * Builds the free-spin win animation for this game by pairing the line blinking from
 * FlamingDevilsWildActionPlanBuilder with the counter animation from
 * FlamingDevilsFreespinBottomPanelComponent. The bottom-panel action runs on an ActionActivator
 * tied to the game. When it finishes, it ends the returned line animation, so the panel counters
 * decide how long the lines blink. The builder and activator are created in OnInitialize from
 * GameEnvironment, so CreateFreeSpinAnimation depends on initialization having run.
 */
namespace BRITEVEX.Machines.Slots.Games.Game261
{
    using Evtero;
    using Evtero.Actions;
    using Evtero.Audio;
    using Evtero.Content;
    using ReelsEngine;
    using ReelsEngine.BaseGame;
    using ReelsEngine.BaseGame.Config;
    using ReelsEngine.BaseGame.ReelNetAPI;
    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Components.Animations;
    using BRITEVEX.Machines.Slots.Games.Common;

    internal class FlamingDevilsFreespinAnimationComponent : FreespinAnimationComponent
    {
        private readonly Game _game;
        private readonly FlamingDevilsFreespinBottomPanelComponent _bottomPanelComponent;
        private FlamingDevilsWildActionPlanBuilder _actionPlanBuilder;
        private ActionActivator _actionActivator;

        public FlamingDevilsFreespinAnimationComponent(Game game, FlamingDevilsFreespinBottomPanelComponent bottomPanelComponent)
        {
            _game = game;
            _bottomPanelComponent = bottomPanelComponent;
        }

        protected override void OnInitialize()
        {
            // The builder is given an empty animation name and a wild enumerator built with 1,
            // together with the environment's reel engine, line objects, activators and the wild
            // and scatter icon lists.
            _actionPlanBuilder = new FlamingDevilsWildActionPlanBuilder(
                GameEnvironment.ReelEngine, GameEnvironment.LineModel, GameEnvironment.LineRenderObject, (FastString)"",
                GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator, GameEnvironment.FeatureActivator,
                Params.WildIcons, Params.ScatterIcons, new BaseWildEnumerator(1));
            _actionActivator = new ActionActivator(_game);
            base.OnInitialize();
        }

        protected override void OnDispose()
        {
            // Ends a bottom-panel action that is still attached at disposal, so its counters and
            // balance step do not keep running after the component is gone.
            if (_actionActivator.Action != null)
            {
                _actionActivator.End();
            }
            base.OnDispose();
        }

        protected override AbstractIntervalAction CreateFreeSpinAnimation(BaseGame.BaseActionPlanBuilder apb, BRITEVEX.Machines.Networking.Model.SpinResponseEx response)
        {
            // Computing the line animation first keeps its result available for the Done
            // subscription below.
            var lineAnim = _actionPlanBuilder.BuildFreeSpinsLineAnimation(response.WinLines, response.ViewReels, GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel);

            // Each free spin replaces the activator's action. On a no-win spin the panel returns a
            // plain delay, and the line animation is itself a delay, so ending it early on Done
            // changes nothing.
            _actionActivator.Action = _bottomPanelComponent.BuildBottomPanelAnimation(response);
            // The builder's line animation loops through a RepeatAction, and this subscription is
            // what stops it once the panel animation completes.
            _actionActivator.Action.Done += lineAnim.End;
            _actionActivator.Start();
            return lineAnim;
        }
    }
}
