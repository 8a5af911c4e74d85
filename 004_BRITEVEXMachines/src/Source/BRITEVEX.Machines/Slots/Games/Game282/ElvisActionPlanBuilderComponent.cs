/*
 * Creates the ElvisActionPlanBuilder from the game environment, the "big_videos" scene object and
 * a playlist on the "game" scene object, and installs it as the environment's action plan builder.
 * A HoldAction wraps StartFsBgSound and EndFsBgSound; free-spin and autospin events hold and
 * release it, and those callbacks switch the builder's PlayRegularSpinSound flag off and on.
 */
using System;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Games.Game282
{
    public class ElvisActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        private ElvisActionPlanBuilder _elvisActionPlanBuilder;
        private HoldAction _soundHoldAction;

        protected override void OnInitialize()
        {
            var bigVideos = GameEnvironment.RootScene.FindById<SceneObject>("big_videos");
            var bigVideoActivator = new BigVideoActivator(bigVideos);
            var playlist = new ElvisPlaylist(GameEnvironment.RootScene.FindById<SceneObject>("game"));

            _elvisActionPlanBuilder = new ElvisActionPlanBuilder(
                GameEnvironment.ReelEngine,
                GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject,
                "",
                GameEnvironment.AnticipatorActivator,
                GameEnvironment.WildActivator,
                GameEnvironment.FeatureActivator,
                Params.WildIcons,
                Params.ScatterIcons,
                new BaseWildEnumerator(1),
                bigVideoActivator,
                Params,
                playlist);

            GameEnvironment.ActionPlanBuilder = _elvisActionPlanBuilder;
            
            // StartFsBgSound turns the regular spin music off and EndFsBgSound turns it back on,
            // so free spins and autospins play no regular spin music.
            _soundHoldAction = new HoldAction(
                new Action(StartFsBgSound),
                new Action(EndFsBgSound),
                false);

            GameEnvironment.SlotState.StartFreeSpins += _ => _soundHoldAction.Hold();
            // Released before free spins stop, not after, so plans built while free spins end
            // already use the regular music again.
            GameEnvironment.SlotState.BeforeStopFreeSpins += _ => _soundHoldAction.Release();
            GameEnvironment.SlotState.StartAutospins += () => _soundHoldAction.Hold();
            GameEnvironment.SlotState.StopAutospins += () => _soundHoldAction.Release();
        }

        private void StartFsBgSound()
        {
            _elvisActionPlanBuilder.PlayRegularSpinSound = false;
        }

        private void EndFsBgSound()
        {
            _elvisActionPlanBuilder.PlayRegularSpinSound = true;
        }
    }
}
