/*
 * Builds the start and stop animation data for every reel engine of a multi-engine slot. Each loop
 * walks the active-engine flags from the response holder and creates a per-engine dto from that
 * engine's sub view reels, anticipation config, reel engine, anticipator activator, spin config
 * and sound model. Inactive engines get null, so list positions match engine indexes. Before
 * stopping, an optional IIconReplacer may rewrite a copy of the full view reels, and the sub view
 * reels are then re-extracted from it. The start loop also records the engine index that
 * GetAnticipationConfig reads.
 */
using System.Collections.Generic;
using Evtero.Ext;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.DefaultBehavior;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StartReel;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes.ReelActions
{
    internal class MultiReelActionDataBuilderPassiveLogicComponent : ReelsActionDataBuilderPassiveLogicComponent
    {
        /// <summary>
        /// Optional; when it is null, stop animations use the holder's sub view reels unchanged.
        /// </summary>
        public IIconReplacer IconReplacer { get; set; }
        private readonly MultiEngineResponseHolderComponent
            _multiEngineResponseHolderComponent;
        private readonly MultiEngineReelConfigComponent
            _multiEngineReelConfigComponent;

        private readonly MultiEngineAnticipatorActivatorComponentBase
            _multiEngineAnticipatorActivatorComponentBase;

        /// <summary>
        /// Set only by the start loop. It holds 0 until the first active engine is processed and
        /// afterwards holds the index of the last active engine.
        /// </summary>
        private int _engineIndex;

        protected readonly MultiEngineReelEngineComponent MultiEngineReelEngineComponent;

        public MultiReelActionDataBuilderPassiveLogicComponent(
            MultiEngineResponseHolderComponent multiEngineResponseHolderComponent,
            MultiEngineReelEngineComponent multiEngineReelEngineComponent,
            MultiEngineReelConfigComponent multiEngineReelConfigComponent,
            MultiEngineAnticipatorActivatorComponentBase multiEngineAnticipatorActivatorComponentBase)
        {
            _multiEngineResponseHolderComponent = multiEngineResponseHolderComponent;
            MultiEngineReelEngineComponent = multiEngineReelEngineComponent;
            _multiEngineReelConfigComponent = multiEngineReelConfigComponent;
            _multiEngineAnticipatorActivatorComponentBase = multiEngineAnticipatorActivatorComponentBase;
        }

        protected override ReelsStartAnimationDto CalculateReelsStartAnimationDto(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            // Passed, together with the slot state, into both the spin-config lookup and the
            // sound-model lookup for every engine of this spin.
            bool isFreeSpinsInterupted = FreeSpinWasNotInterrupted(currentResponse, previousResponse);

            List<EngineReelsStartAnimationDto> list = new List<EngineReelsStartAnimationDto>();
            for (int i = 0; i < _multiEngineResponseHolderComponent.ActiveEnginesFromResponse.Length; i++)
            {
                EngineReelsStartAnimationDto engineReelsStartAnimationDto = null;
                // Example: flags [true, false] yield [dto, null], keeping position 1 for the
                // inactive engine.
                if (_multiEngineResponseHolderComponent.ActiveEnginesFromResponse[i])
                {
                    // Stored before this engine's start infos are built, so GetAnticipationConfig
                    // answers for this engine during this iteration.
                    _engineIndex = i;
                    ReelsActionsContext reelsActionsContext = GetReelsActionsContext(i, isFreeSpinsInterupted);
                    engineReelsStartAnimationDto = CreateReelsStartAnimationDto(
                        BuildEngineReelStartAnimationInfos(
                            _multiEngineResponseHolderComponent.SubViewReels[i],
                            reelsActionsContext,
                            currentResponse.FreeSpinModeId),
                        reelsActionsContext);
                }

                list.Add(engineReelsStartAnimationDto);
            }

            return new ReelsStartAnimationDto(list.ToArrayOrSelf());
        }

        protected override IAnticipationConfig GetAnticipationConfig()
        {
            // Reads the index left by the start loop; the stop loop does not update it.
            return _multiEngineReelConfigComponent.GameConfigs[_engineIndex].AnticipationConfig;
        }

        protected override ReelsStopAnimationDto CalculateReelsStopAnimationDto(SpinResponseEx currentResponse,
            SpinResponseEx previousResponse)
        {
            bool isFreeSpinsInterupted = FreeSpinWasNotInterrupted(currentResponse, previousResponse);
            // Computed once for all engines before the loop and indexed by the same engine
            // position.
            List<List<int>>[] replacedSubViewReels =
                GetReplacedSubViewReels(_multiEngineResponseHolderComponent.SubViewReels, currentResponse);
            List<EngineReelsStopAnimationDto> list = new List<EngineReelsStopAnimationDto>();
            for (int i = 0; i < _multiEngineResponseHolderComponent.ActiveEnginesFromResponse.Length; i++)
            {
                EngineReelsStopAnimationDto engineReelsStopAnimationDto = null;
                if (_multiEngineResponseHolderComponent.ActiveEnginesFromResponse[i])
                {
                    ReelsActionsContext reelsActionsContext = GetReelsActionsContext(i, isFreeSpinsInterupted);
                    engineReelsStopAnimationDto = CreateReelsStopAnimationDto(
                        BuildEngineReelStopAnimationInfos(replacedSubViewReels[i], reelsActionsContext),
                        reelsActionsContext);
                }

                list.Add(engineReelsStopAnimationDto);
            }

            return new ReelsStopAnimationDto(list.ToArrayOrSelf());
        }

        /// <summary>
        /// Gathers one engine's data from collections indexed by engine index, so each of them
        /// needs an entry for every active engine.
        /// </summary>
        private ReelsActionsContext GetReelsActionsContext(int engineIndex, bool isFreeSpinsInterupted)
        {
            return new ReelsActionsContext(_multiEngineReelConfigComponent.GameConfigs[engineIndex].AnticipationConfig,
                MultiEngineReelEngineComponent.ReelEngines[engineIndex],
                _multiEngineAnticipatorActivatorComponentBase.AnticipatorActivators[engineIndex],
                GetRegularSpinConfig(
                    GameEnvironment.SlotState,
                    isFreeSpinsInterupted,
                    _multiEngineReelConfigComponent.GameConfigs[engineIndex]),
                GetRegularSoundModel(
                    GameEnvironment.SlotState,
                    isFreeSpinsInterupted,
                    GameEnvironment.FreeSpinSoundModel,
                    GameEnvironment.RegularSpinSoundModel));
        }

        private List<List<int>>[] GetReplacedSubViewReels(
            List<List<int>>[] originalSubViewReels,
            SpinResponseEx currentResponse)
        {
            // The replacer receives this copy as its view reels, not the holder's sub view reels.
            var origininalViewReels = ReelsProbe.CopyReels(currentResponse.ViewReels);
            if (IconReplacer == null)
            {
                return originalSubViewReels;
            }

            var context = new IconReplaceContext(origininalViewReels,
                currentResponse, MultiEngineReelEngineComponent, 0);

            // A true result means the grid changed, so sub view reels are rebuilt from the
            // modified copy for every engine slot, active or not.
            if (IconReplacer.TryReplaceIcons(context))
            {
                List<List<int>>[] replacedSubViewReels =
                    new List<List<int>>[_multiEngineResponseHolderComponent.ActiveEnginesFromResponse.Length];
                for (int i = 0; i < _multiEngineResponseHolderComponent.ActiveEnginesFromResponse.Length; i++)
                {
                    replacedSubViewReels[i] =
                        MultiEngineReelEngineComponent.ExtractSubViewReels(i, origininalViewReels);
                }

                return replacedSubViewReels;
            }

            // A false result keeps the holder's original sub view reels.
            return originalSubViewReels;
        }
    }
}
