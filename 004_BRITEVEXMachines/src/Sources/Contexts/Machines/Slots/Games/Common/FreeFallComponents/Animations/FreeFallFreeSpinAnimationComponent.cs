/*
 * Drives the free spin and gift spin animations of a free fall slot. On initialize it attaches
 * lazily built animations to the state machine's respin transitions. Entering a respin shows the
 * new win lines, and leaving one explodes the previous winning grid into the new one. A scatter
 * hit starts a begin-free-spin line action, while plain free spin and gift spin animations are
 * empty. Between start and stop it hides the cheat area for the span of free spins through the
 * event aggregator.
 */
using Evtero.Actions;
using Evtero.Actions.Interval;
using ReelsEngine;
using BRITEVEX.AnimationActions;
using SM.AnimationActions.Sounds;
using BRITEVEX.Machines.Slots.Components.Actions.FreeFall;
using BRITEVEX.Machines.Slots.Components.Actions.FreeFall.Rewards;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.FreeFallSlot;
using BRITEVEX.Machines.Slots.FreeFallSlot.Engine;
using BRITEVEX.Machines.Slots.FreeFallSlot.Transitions;
using System.Collections.Generic;
using System.Linq;
using Evtero.Scene.V3;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.EventBusExtensions.Events;
using SM.ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.FreeFallComponents.Actions;
using BRITEVEX.Machines.Feature;
using BRITEVEX.Machines.FeatureComponents.Base.Machanic;
using BRITEVEX.Machines.FeatureComponents.Base.MachanicComponents;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Library.Components;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.FreeFallComponents.Animations
{
    internal class FreeFallFreeSpinAnimationComponent : FreeSpinAnimationComponent
    {
        protected readonly MachinesEventAggregator _machinesEventAggregator;
        private IList<AbstractIntervalAction> _getFeatureAnimationBeforeExplodeAnimationOld;

        /// <summary>
        /// The art engine is optional. When it is null, the pre-explode feature animation becomes a
        /// zero-length empty action.
        /// </summary>
        public FreeFallFreeSpinAnimationComponent(MachinesEventAggregator machinesEventAggregator, ArtEngineComponent artEngine = null)
        {
            _machinesEventAggregator = machinesEventAggregator;
            _artEngineComponent = artEngine;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The state machine must be a FreeFallGameStateMachine<SpinResponseEx>. The as cast
            // gives null otherwise, and registering the transitions would then throw a
            // NullReferenceException.
            AppendRespinAnimations(StateMachine as FreeFallGameStateMachine<SpinResponseEx>);
        }

        /// <summary>
        /// Each lambda runs when its transition fires, with that transition's response r, so every
        /// animation is built from current data. Leaving a respin for free spins or for stop uses
        /// the regular sound model, while going back to gift spins uses the free spin sound model.
        /// </summary>
        protected virtual void AppendRespinAnimations(FreeFallGameStateMachine<SpinResponseEx> ffsm)
        {
            ffsm.FreeSpinToRespin.SetLazyAnimation((r) =>
            {
                return CreateRespinAnimation(r, GameEnvironment.GameConfig.FreeSpinConfig);
            });

            ffsm.RespinToFreeSpin.SetLazyAnimation(r =>
            {
                return GetExplodeAnimation(ffsm, r, GetRegularSoundModel());
            });

            ffsm.RespinToStop.SetLazyAnimation(r =>
            {
                return GetExplodeAnimation(ffsm, r, GetRegularSoundModel());
            });

            ffsm.GiftSpinToRespin.SetLazyAnimation((r) =>
            {
                return CreateRespinAnimation(r, GameEnvironment.GameConfig.GiftSpinConfig);
            });

            ffsm.RespinToGiftSpin.SetLazyAnimation(r =>
            {
                return GetExplodeAnimation(ffsm, r, GameEnvironment.FreeSpinSoundModel);
            });
        }

        /// <summary>
        /// The explosion goes from the respin's previous response (its win lines and grid) to the
        /// new grid in r. It runs after the feature animation and always uses the free spin config,
        /// whichever transition calls it.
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
                    GameEnvironment.GameConfig.FreeSpinConfig,
                    soundModel,
                    Params.WildIcons));
        }

        protected virtual AbstractIntervalAction GetFeatureAnimationBeforeExplodeAnimationOld()
        {
            if (_artEngineComponent != null)
            {
                // The art engine builds the animation registered under this exact key.
                return _artEngineComponent.BuildAnimation("GetFeatureAnimationBeforeExplodeAnimationOld");
            }

            return new EmptyIntervalAction(0);
        }

        protected override void OnStart()
        {
            base.OnStart();

            // OnStop removes these handlers using the same delegates. Keep the two lists matched,
            // or the handlers stay attached after the component stops.
            GameEnvironment.SlotState.StartFreeSpins += OnStartFreeSpins;
            GameEnvironment.SlotState.BeforeStopFreeSpins += OnEndFreeSpins;
        }

        protected override void OnStop()
        {
            base.OnStop();

            GameEnvironment.SlotState.StartFreeSpins -= OnStartFreeSpins;
            GameEnvironment.SlotState.BeforeStopFreeSpins -= OnEndFreeSpins;
        }

        /// <summary>
        /// Runs before free spins stop and shows the cheat area again.
        /// </summary>
        protected void OnEndFreeSpins(SpinResponseEx spinResponseEx)
        {
            _machinesEventAggregator.EnableChaetArea.Raise();
        }
        
        protected void OnStartFreeSpins(SpinResponseEx spinResponseEx)
        {
            _machinesEventAggregator.DisableCheatArea.Raise();
        }

        protected override AbstractIntervalAction CreateStartSpinAnimation(BaseActionPlanBuilder apb, ISpinConfig spinConfig)
        {
            return new StartSpinAction(GameEnvironment.ReelEngine, GameEnvironment.AnticipatorActivator, GameEnvironment.GameConfig.AnticipationConfig,
                GameEnvironment.LineRenderObject, GameEnvironment.FreeSpinSoundModel.GetStartSpinSound(), spinConfig);
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponseEx response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            return new SlotStopAction(GameEnvironment.ReelEngine, response.ViewReels, spinConfig, soundModel);
        }

        protected override AbstractIntervalAction CreateScatterAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            // Finds the first win line with LineIndex 0 whose first icon is a scatter. Cell
            // indexes run row by row, so the column is index % ReelCount and the row is index /
            // ReelCount. With 5 reels, index 7 reads ViewReels[2][1].
            var scatterLine = response.WinLines.FirstOrDefault(p =>
                p.LineIndex == 0 && Params.ScatterIcons.Contains(response.ViewReels[p.IconsIndexes.First() % GameEnvironment.ReelConfig.ReelCount][p.IconsIndexes.First() / GameEnvironment.ReelConfig.ReelCount]));

            // With no such line, the response is shown as an ordinary respin line win under the
            // free spin config.
            if (scatterLine == null)
            {
                return CreateRespinAnimation(response, GameEnvironment.GameConfig.FreeSpinConfig);
            }
            return new FreeFallBeginFreeSpinLineAction(GameEnvironment.ReelEngine, response.ViewReels, response.WinLines,
                GameEnvironment.LineModel, GameEnvironment.LineRenderObject, this.GameEnvironment.GameConfig.FreeSpinConfig, "repeated",
                this.GameEnvironment.FreeSpinSoundModel.GetWinSound(), this.GameEnvironment.FreeSpinSoundModel.GetStartSpinSound(), Params.ScatterIcons);
        }

        /// <summary>
        /// Both of these return a zero-length action, so free spin and gift spin outcomes add no
        /// animation of their own. Line wins in this component are built by CreateRespinAnimation.
        /// </summary>
        protected override AbstractIntervalAction CreateFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new EmptyIntervalAction(0);
        }

        protected override AbstractIntervalAction CreateGiftFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new EmptyIntervalAction(0);
        }

        protected virtual AbstractIntervalAction CreateRespinAnimation(SpinResponseEx r, ISpinConfig config)
        {
            // On the response that begins free spins, nothing is shown. Otherwise the win lines
            // play with the free spin win sound and are then cleared, so they are not left drawn.
            if(r.FreeSpins.IsBegin)
            {
                return new EmptyIntervalAction(0);
            }
            return new SeriesAction(
                new FreeFallFreeSpinLineAction(GameEnvironment.ReelEngine, r.ViewReels, r.WinLines,
                    GameEnvironment.LineModel, GameEnvironment.LineRenderObject, config, GameEnvironment.FreeSpinSoundModel.GetWinSound(), FsSound),
                new ClearLinesAction(GameEnvironment.LineRenderObject)
            );
        }
    }
}
