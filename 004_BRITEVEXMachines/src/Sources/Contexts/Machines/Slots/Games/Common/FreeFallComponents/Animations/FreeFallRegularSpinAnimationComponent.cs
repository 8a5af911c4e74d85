/*
 * Drives the regular (non-free) spin animations for a free fall slot. On initialize it hooks
 * lazily built animations onto the respin transitions. Going into a respin shows win lines, coming
 * back explodes the previous winning grid into the new one, and recovery into a respin only waits.
 * Line animations pick the auto spin or manual variant when they are built. Spin start and stop
 * actions use the regular spin config and sound model.
 */
using Evtero.Actions;
using Evtero.Actions.Interval;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Slots.Components.Actions.FreeFall;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.FreeFallSlot;
using BRITEVEX.Machines.Slots.FreeFallSlot.Engine;
using BRITEVEX.Machines.Slots.FreeFallSlot.Transitions;
using System;
using Evtero.Scene.Common.Audio;
using Evtero.Scene.V3;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.Lines;
using BRITEVEX.EventBusExtensions.Events;
using SM.ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.FreeFallComponents.Actions;
using BRITEVEX.Machines.Slots.FreeFallSlot.Spine;
using Transitions = BRITEVEX.Machines.Slots.FreeFallSlot.Transitions;
using BRITEVEX.Machines.Feature;
using BRITEVEX.Machines.FeatureComponents.Base.Machanic;
using BRITEVEX.Machines.FeatureComponents.Base.MachanicComponents;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Library.Components;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.FreeFallComponents.Animations
{
    internal class FreeFallRegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        public FreeFallRegularSpinAnimationComponent(ArtEngineComponent artEngineComponent = null)
            : base(artEngineComponent)
        {

        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The as cast yields null unless the state machine is a
            // FreeFallGameStateMachine<SpinResponseEx>, and the registrations below would then
            // throw.
            FreeFallGameStateMachine<SpinResponseEx> ffsm = StateMachine as FreeFallGameStateMachine<SpinResponseEx>;
            AppendRespinAnimations(ffsm);
        }

        protected virtual void AppendRespinAnimations(FreeFallGameStateMachine<SpinResponseEx> ffsm)
        {
            ffsm.RegularSpinToRespin.SetLazyAnimation(r =>
            {

                // The method group is passed, not its result. Only the auto spin branch calls it,
                // and it does so when it builds its action.
                return GetRegularSpinToRespinLineAnimation(r, GetRegularSoundModel);
            });

            ffsm.RespinToRegularSpin.SetLazyAnimation(r =>
            {

                return GetExplodeAnimation(ffsm, r, GetRegularSoundModel());
            });

            ffsm.RespinRecoveryToRespin.SetLazyAnimation(r =>
            {
                // Recovery into a respin only waits a fixed DelayAction(400) before the respin
                // continues.
                return DelayRespinRecoveryToRespin();
            });

            // Clearing the action leaves the regular-spin-to-idle transition with no animation in
            // this game.
            ffsm.RegularSpinToIdle.Action = null;
        }

        protected virtual AbstractIntervalAction GetFeatureAnimationBeforeExplodeAnimationOld()
        {
            if (_artEngineComponent != null)
            {
                return _artEngineComponent.BuildAnimation("GetFeatureAnimationBeforeExplodeAnimationOld");
            }

            return new EmptyIntervalAction(0);
        }

        protected virtual AbstractIntervalAction GetFeatureAnimationBeforeLineAnimationOld()
        {
            if (_artEngineComponent != null)
            {
                return _artEngineComponent.BuildAnimation("GetFeatureAnimationBeforeLineAnimationOld");
            }

            return new EmptyIntervalAction(0);
        }

        /// <summary>
        /// Unlike the free spin component, this explosion uses the regular spin config. The win
        /// lines and grid it explodes from come from the respin's previous response.
        /// </summary>
        protected virtual AbstractIntervalAction GetExplodeAnimation(FreeFallGameStateMachine<SpinResponseEx> ffsm, SpinResponseEx r, IReelSoundModel soundModel)
        {
            return new SeriesAction(
                GetFeatureAnimationBeforeExplodeAnimationOld(),
                new SlotExplodeAction(
                    GameEnvironment.ReelEngine as FreeFallReelsEngine,
                    ffsm.Respin.PreviousResponse.WinLines,
                    ffsm.Respin.PreviousResponse.ViewReels,
                    r.ViewReels,
                    GetRegularSpinConfig(),
                    soundModel,
                    Params.WildIcons));
        }

        /// <summary>
        /// Passes a null plan builder, which neither line builder in this class uses. IsAutospins
        /// is read when the animation is built, so a later change of auto spin mode does not switch
        /// the variant.
        /// </summary>
        protected AbstractIntervalAction GetRegularSpinToRespinLineAnimation(SpinResponseEx response, Func<IReelSoundModel> soundsFactory)
        {

            return new SeriesAction(
                GetFeatureAnimationBeforeLineAnimationOld(),
                GameEnvironment.SlotState.IsAutospins
                    ? CreateAutoSpinsLineAnimation(null, response, soundsFactory)
                    : CreateLineAnimation(null, response, soundsFactory));

        }

        protected override AbstractIntervalAction CreateLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response, Func<IReelSoundModel> soundModelFactory)
        {
            // The passed sound factory is not used here. The win sound comes from
            // GetRegularSoundModel, and the wild icons are handed to the line action.
            return new FreeFallRegularSpinLineAction(GameEnvironment.ReelEngine, response.ViewReels, response.WinLines,
                GameEnvironment.LineModel, GameEnvironment.LineRenderObject, GetRegularSpinConfig(), "repeated", Params.WildIcons,
                GetRegularSoundModel().GetWinSound());
        }

        protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response, Func<IReelSoundModel> soundModelFactory)
        {

            // This variant uses the free spin config and the factory's win sound. It also passes
            // FsSound, which the auto spin action pauses while the win plays.
            return new FreeFallAutoSpinAction(GameEnvironment.ReelEngine, response.ViewReels, response.WinLines,
                GameEnvironment.LineModel, GameEnvironment.LineRenderObject, this.GameEnvironment.GameConfig.FreeSpinConfig, soundModelFactory().GetWinSound(), FsSound);
        }

        protected override void CreateStartSpinAnimation(GameStateMachine<SpinResponseEx> sm, BaseActionPlanBuilder apb)
        {
            // Registered lazily, so a new start spin action is created with the current config and
            // sounds each time the idle-to-request transition fires.
            sm.IdleToMakeRequest.SetLazyAnimation(() => new StartSpinAction(GameEnvironment.ReelEngine, GameEnvironment.AnticipatorActivator, GameEnvironment.GameConfig.AnticipationConfig,
                GameEnvironment.LineRenderObject, GetRegularSoundModel().GetStartSpinSound(), GetRegularSpinConfig()));
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponseEx r)
        {
            return new SlotStopAction(GameEnvironment.ReelEngine, r.ViewReels, GetRegularSpinConfig(), GetRegularSoundModel());
        }

        private AbstractIntervalAction DelayRespinRecoveryToRespin()
        {
            return new DelayAction(400);
        }
    }
}
