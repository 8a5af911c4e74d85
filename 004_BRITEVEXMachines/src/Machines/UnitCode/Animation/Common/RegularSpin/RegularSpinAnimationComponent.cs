/*
 * Wires regular-spin animations into the game state machine. OnInitialize installs the start-spin
 * and stop animations, a line animation for returns to idle from regular spins and from bonuses,
 * and a wait-for-stop animation for immediate stops. Whether the line animation is for auto-spins
 * or regular spins is decided each time it is built, through virtual factory methods. The base
 * class builds everything with the action plan builder. The derived class in the Actions namespace
 * overrides those factories to construct StartSpinAction, SlotStopAction, RegularSpinLineAction
 * and AutoSpinLineAction directly.
 */
using ReelsEngine;
using System.Reactive;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.GamingStandards;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using ReelsEngine.BaseGame.StateMachine.Transitions.AutoSpins;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.Animations
{
    using Lines;
    using ReelsEngine.Lines;
    using Sounds;
    using static ReelsEngine.BaseGame.ActionPlans;
    using RegularWildActionPlans = Games.Common.RegularWildActionPlans;
    using Infra.ReelsEngine;

    class RegularSpinAnimationComponent : AnimationComponentBase
    {
        protected override void OnInitialize()
        {
            var sm = GameEnvironment.GameStateMachine;
            var apb = GameEnvironment.GetActionPlanBuilder<BaseActionPlanBuilder>();

            // These are virtual calls, so subclass overrides decide what the start and stop
            // transitions play.
            CreateStartSpinAnimation(sm, apb);
            CreateStopAnimation(sm, apb);

            sm.RegularSpinToIdle.SetLazyAnimation(r => GetLineAniamtion(apb, r, GetRegularSoundModel));
            // Bonus-to-idle passes a factory that creates a DummySoundModel. Only line-animation
            // code that calls the factory gets that model; code that calls GetRegularSoundModel
            // directly does not.
            sm.BonusToIdle.SetLazyAnimation(r => GetLineAniamtion(apb, r, () => new DummySoundModel()));

            // Shared by the two lambdas below. Entering MakeRequest stores a fresh wait-for-stop
            // action, and the immediate-stop transition returns whichever action was stored last.
            AbstractIntervalAction waitForStopAction = null;
            sm.MakeRequest.EnterAction = new FuncAction(() => waitForStopAction = Spin.WaitForSlotStop(GameEnvironment.ReelEngine), true);
            // If ImmediatelyStopToStop is requested before MakeRequest has ever been entered, this
            // factory returns null.
            sm.ImmediatelyStopToStop.SetLazyAnimation(() => waitForStopAction);
        }

        protected virtual AbstractIntervalAction CreateLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response, System.Func<IReelSoundModel> soundModelFactory)
        {
            return apb.BuildRegularLineAnimation(response.WinLines, response.ViewReels, GetRegularSpinConfig(), soundModelFactory.Invoke());
        }

        protected virtual AbstractIntervalAction CreateAutoSpinsLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response, System.Func<IReelSoundModel> soundModelFactory)
        {
            // After the builder's auto-spin animation, an EndBlink from the wild action plans runs
            // on the line renderer using the free-spin blink duration.
            return new SequenceAction(
                apb.BuildAutoSpinsLineAnimation(response.WinLines, response.ViewReels, GameEnvironment.GameConfig.FreeSpinConfig, soundModelFactory.Invoke()),
                RegularWildActionPlans.Line.EndBlink(GameEnvironment.LineRenderObject, GameEnvironment.GameConfig.FreeSpinConfig.BlinkDuration));
        }

        protected virtual void CreateStopAnimation(GameStateMachine<SpinResponseEx> sm, BaseActionPlanBuilder apb)
        {
            sm.MakeRequestToStopRegularSpin.SetLazyAnimation(r => apb.CheckAnticipationsBehavior(r.ViewReels, GameEnvironment.GameConfig.AnticipationConfig, GetRegularSpinConfig(), GetRegularSoundModel()));
        }

        /// <summary>
        /// Virtual so the derived class can set the start transition without the builder's
        /// start-spin plan.
        /// </summary>
        protected virtual void CreateStartSpinAnimation(GameStateMachine<SpinResponseEx> sm, BaseActionPlanBuilder apb)
        {
            sm.IdleToMakeRequest.SetLazyAnimation(() => apb.BuildStartSpinPlan(GetRegularSpinConfig(), GetRegularSoundModel(), GameEnvironment.GameConfig.AnticipationConfig));
        }

        private AbstractIntervalAction GetLineAniamtion(BaseActionPlanBuilder apb, SpinResponseEx response, System.Func<IReelSoundModel> soundModelFactory)
        {
            // Auto-spin state is checked each time a line animation is built, so switching
            // auto-spins on or off between spins changes which animation is used.
            return GameEnvironment.SlotState.IsAutospins
                ? CreateAutoSpinsLineAnimation(apb, response, soundModelFactory)
                : CreateLineAnimation(apb, response, soundModelFactory);
        }
    }
}

namespace BRITEVEX.Machines.Slots.Components.Actions.Animations
{
    using Components.Animations;
    using Lines;
    using ReelsEngine.Lines;
    using Sounds;
    using Actions.Sounds;
    using Infra.ReelsEngine;
    using Slots.Components.Actions;
    using Stop;

    class RegularSpinAnimationComponent : Components.Animations.RegularSpinAnimationComponent
    {
        protected override void CreateStartSpinAnimation(GameStateMachine<SpinResponseEx> sm, BaseActionPlanBuilder apb)
        {
            // CreateStartSpinAction is passed as the factory, so subclasses can override that
            // method to change the start action.
            sm.IdleToMakeRequest.SetLazyAnimation(CreateStartSpinAction);
        }

        protected override AbstractIntervalAction CreateLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response, System.Func<IReelSoundModel> soundModelFactory)
        {
            // apb and soundModelFactory are not read here. The action gets the regular win sound,
            // the "repeated" animation name and the machine's wild icons.
            return new RegularSpinLineAction(GameEnvironment.ReelEngine, response.ViewReels, response.WinLines, GameEnvironment.LineModel, GameEnvironment.LineRenderObject, GetRegularSpinConfig(),
                (FastString)"repeated", Params.WildIcons, GetRegularSoundModel().GetWinSound());
        }

        protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response, System.Func<IReelSoundModel> soundModelFactory)
        {
            // The win sound comes from soundModelFactory, so during auto-spins the bonus-to-idle
            // path gets the DummySoundModel's win sound.
            return new AutoSpinLineAction(GameEnvironment.ReelEngine,
                response.WinLines, GameEnvironment.LineModel, GameEnvironment.LineRenderObject, GameEnvironment.GameConfig.FreeSpinConfig, soundModelFactory.Invoke().GetWinSound());
        }

        protected override void CreateStopAnimation(GameStateMachine<SpinResponseEx> sm, BaseActionPlanBuilder apb)
        {
            // Replaces the builder's anticipation check with a SlotStopAction, which receives the
            // anticipation config and anticipator activator itself.
            sm.MakeRequestToStopRegularSpin.SetLazyAnimation(CreateSlotStopAction);
        }

        protected virtual AbstractIntervalAction CreateStartSpinAction()
        {
            return new StartSpinAction(GameEnvironment.ReelEngine, GameEnvironment.AnticipatorActivator, GameEnvironment.GameConfig.AnticipationConfig, GameEnvironment.LineRenderObject, GetRegularSoundModel().GetStartSpinSound(), GetRegularSpinConfig());
        }

        /// <summary>
        /// Virtual so subclasses can change the stop action; the view reels come from the response
        /// passed by the transition.
        /// </summary>
        protected virtual AbstractIntervalAction CreateSlotStopAction(SpinResponseEx r)
        {
            return new SlotStopAction(GameEnvironment.ReelEngine, r.ViewReels, GetRegularSpinConfig(), GameEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel(), GameEnvironment.AnticipatorActivator);
        }
    }
}
