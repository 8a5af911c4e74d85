/*
 * Sets up regular-spin animations for machines that use no-win-line actions. It extends the shared
 * regular-spin component, whose OnInitialize calls these overrides to wire the transitions. When
 * started, it fetches the free-spin sound from the root scene. It then swaps in its own start-spin
 * action, its own line action for normal spins and its own line action for auto-spins.
 */
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using ReelsEngine.BaseGame.StateMachine.Transitions.AutoSpins;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions.Animations;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations
{
    internal partial class RegularSpinAnimationComponent : Components.Actions.Animations.RegularSpinAnimationComponent
    {
        protected BaseSoundSceneObject FsSound;

        protected override void OnStart()
        {
            base.OnStart();

            // FsSound is passed to every auto-spin line action built here and is null until
            // OnStart has run.
            FsSound = SlotSceneHelper.GetFreeSpinsSound(GameEnvironment.RootScene);
        }

        protected override void CreateStartSpinAnimation(GameStateMachine<SpinResponseEx> sm, BaseActionPlanBuilder apb)
        {
            // The action is built through a factory rather than up front, so the config and sound
            // model are read when the animation is requested.
            sm.IdleToMakeRequest.SetLazyAnimation(() => new StartSpinAction(GameEnvironment.ReelEngine, GameEnvironment.AnticipatorActivator, GameEnvironment.GameConfig.AnticipationConfig, GameEnvironment.LineRenderObject, GetRegularSoundModel().GetStartSpinSound(), GetRegularSpinConfig()));
        }

        protected override AbstractIntervalAction CreateLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response, System.Func<IReelSoundModel> soundModelFactory)
        {
            // This override uses GetRegularSoundModel, not soundModelFactory, so the bonus-to-idle
            // path also gets the regular win sound here. It passes the "repeated" animation name
            // and the machine's wild icons.
            return new RegularSpinNoWinLineAction(GameEnvironment.ReelEngine, response.ViewReels, response.WinLines, GameEnvironment.LineModel, GameEnvironment.LineRenderObject, GetRegularSpinConfig(),
                (FastString)"repeated", Params.WildIcons, GetRegularSoundModel().GetWinSound());
        }

        protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response, System.Func<IReelSoundModel> soundModelFactory)
        {
            // Auto-spins use the free-spin config, the win sound from the supplied factory, and
            // the free-spin sound fetched in OnStart.
            return new AutoSpinNoWinLineAction(GameEnvironment.ReelEngine, response.ViewReels, response.WinLines, GameEnvironment.LineModel, GameEnvironment.LineRenderObject,
                GameEnvironment.GameConfig.FreeSpinConfig, soundModelFactory.Invoke().GetWinSound(), FsSound);
        }
    }
}
