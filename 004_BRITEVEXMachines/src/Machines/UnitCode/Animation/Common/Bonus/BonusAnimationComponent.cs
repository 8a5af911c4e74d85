/*
 * Sets up the bonus transitions of the game state machine in two layers. The base class gives the
 * stop-for-bonus transition an anticipation check and the stop-to-bonus transition a bonus line
 * animation, both built by the action plan builder. The derived class in the Actions namespace
 * runs that setup, then replaces the stop animation with a SlotStopAction and the bonus line
 * animation with a BonusLineAction.
 */
using System.Reactive;
using Evtero;
using Evtero.Actions;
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
    using Actions.Sounds;
    using Infra.ReelsEngine;

    class BonusAnimationComponent : AnimationComponentBase
    {
        protected override void OnInitialize()
        {
            var sm = GameEnvironment.GameStateMachine;
            var apb = GameEnvironment.GetActionPlanBuilder<BaseActionPlanBuilder>();

            // Each lambda receives the spin response and builds its animation from that response's
            // view reels or win lines.
            sm.MakeRequestToStopBonus.SetLazyAnimation(r => apb.CheckAnticipationsBehavior(r.ViewReels, GameEnvironment.GameConfig.AnticipationConfig, GetRegularSpinConfig(), GetRegularSoundModel()));

            sm.StopToBonus.SetLazyAnimation(r => CreateBonusAnimation(apb, r));
        }

        protected virtual AbstractIntervalAction CreateBonusAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            // Virtual, so subclasses can replace the bonus line animation while keeping the
            // transition wiring above.
            return apb.BuildBonusLineAnimation(response.WinLines, response.ViewReels, GetRegularSpinConfig(), GameEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel());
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
    using Stop;

    class BonusAnimationComponent : Components.Animations.BonusAnimationComponent
    {
        protected override void OnInitialize()
        {
            // The base call comes first, so the SlotStopAction factory assigned after it is the
            // last one set on MakeRequestToStopBonus.
            base.OnInitialize();

            var sm = GameEnvironment.GameStateMachine;
            sm.MakeRequestToStopBonus.SetLazyAnimation(CreateSlotStopAction);
        }

        protected virtual AbstractIntervalAction CreateSlotStopAction(SpinResponseEx r)
        {
            return new SlotStopAction(GameEnvironment.ReelEngine, r.ViewReels, GetRegularSpinConfig(), GameEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel(), GameEnvironment.AnticipatorActivator);
        }

        protected override AbstractIntervalAction CreateBonusAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            // apb is not read by this override. The action uses the "repeated" animation name and
            // the regular win sound.
            return new BonusLineAction(GameEnvironment.ReelEngine, response.ViewReels, response.WinLines, GameEnvironment.LineModel, GameEnvironment.LineRenderObject, GetRegularSpinConfig(),
                (FastString)"repeated", GetRegularSoundModel().GetWinSound());
        }
    }
}
