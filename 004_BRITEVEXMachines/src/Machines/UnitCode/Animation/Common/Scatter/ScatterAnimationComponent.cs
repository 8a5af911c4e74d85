/*
 * Sets up the scatter transitions. The base class installs an anticipation check on the
 * stop-for-scatter transition and a scatter line animation on the stop-to-scatter transition, both
 * through virtual methods that use the action plan builder. The derived class in the Actions
 * namespace overrides both methods to construct SlotStopAction and ScatterLineAction directly. It
 * also gives BonusToScatter the scatter line animation.
 */
using System.Reactive;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.GamingStandards;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using ReelsEngine.BaseGame.StateMachine.Transitions.AutoSpins;
using ReelsEngine.BaseGame.StateMachine.Transitions.Inner;
using BRITEVEX.Machines.Networking;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.Animations
{
    using Lines;
    using ReelsEngine.Lines;
    using Sounds;

    class ScatterAnimationComponent : AnimationComponentBase
    {

        protected override void OnInitialize()
        {
            var sm = GameEnvironment.GameStateMachine;
            var apb = GameEnvironment.GetActionPlanBuilder<BaseActionPlanBuilder>();

            // Both transitions go through virtual methods, so overrides decide what runs; each
            // lambda receives the spin response.
            sm.MakeRequestToStopScatter.SetLazyAnimation(r => CheckAnticipationsBehavior(apb, r));

            sm.StopToScatter.SetLazyAnimation(r => BuildScatterLineAnimation(apb, r));
        }

        protected virtual AbstractIntervalAction CheckAnticipationsBehavior(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return apb.CheckAnticipationsBehavior(response.ViewReels, GameEnvironment.GameConfig.AnticipationConfig, GetRegularSpinConfig(), GetRegularSoundModel());
        }

        protected virtual AbstractIntervalAction BuildScatterLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return apb.BuildScatterLineAnimation(response.WinLines, response.ViewReels, GetRegularSpinConfig(), GameEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel());
        }
    }
}

namespace BRITEVEX.Machines.Slots.Components.Actions.Animations
{
    using Animations;
    using Components.Animations;
    using Lines;
    using ReelsEngine.Lines;
    using Sounds;
    using Actions.Sounds;
    using Infra.ReelsEngine;
    using Stop;

    class ScatterAnimationComponent : Components.Animations.ScatterAnimationComponent
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            var sm = GameEnvironment.GameStateMachine;

            // apb is null here. The override below does not read it, so any further override of
            // BuildScatterLineAnimation must cope with a null builder.
            sm.BonusToScatter.SetLazyAnimation(r => BuildScatterLineAnimation(null, r));
        }

        protected override AbstractIntervalAction BuildScatterLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            // Passes both the regular win sound and the start-spin sound, along with the machine's
            // scatter icons and the "repeated" animation name.
            return new ScatterLineAction(GameEnvironment.ReelEngine, response.ViewReels, response.WinLines, GameEnvironment.LineModel, GameEnvironment.LineRenderObject,
                GetRegularSpinConfig(), (FastString)"repeated", GetRegularSoundModel().GetWinSound(), GetRegularSoundModel().GetStartSpinSound(), Params.ScatterIcons);
        }

        protected override AbstractIntervalAction CheckAnticipationsBehavior(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            // This override does not call the builder's anticipation check; it returns a
            // SlotStopAction that receives the anticipation config and anticipator activator.
            return new SlotStopAction(GameEnvironment.ReelEngine, response.ViewReels, GetRegularSpinConfig(), GameEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel(), GameEnvironment.AnticipatorActivator);
        }
    }
}
