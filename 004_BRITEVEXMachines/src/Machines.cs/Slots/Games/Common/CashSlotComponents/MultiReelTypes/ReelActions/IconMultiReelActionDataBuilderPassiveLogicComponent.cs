/*
 * Builds the start and stop animation data for several reel engines in one spin, with one entry
 * per engine. For each engine marked active in the response holder, it stores that engine's index
 * in EngineIndex and builds an icon reels context with the engine's reel engine and anticipation
 * config. It then turns the engine's view reels into per-reel animation infos. Several overrides
 * read EngineIndex instead of taking it as a parameter, so they give the right engine only while
 * the loop that set it is running. Reels are addressed by linear cell index, and GetReelsIndexes
 * lists every cell except those the response marks as sticky.
 */
using System.Collections.Generic;
using Linq.Extras;
using Evtero;
using Evtero.Ext;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Icon;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StartReel;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.IconReels;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes.ReelActions
{
    internal class IconMultiReelActionDataBuilderPassiveLogicComponent : IconReelsActionDataBuilderPassiveLogicComponent
    {
        private readonly MultiEngineResponseHolderComponent _multiEngineResponseHolderComponent;
        private readonly MultiEngineAnticipatorActivatorComponentBase _multiEngineAnticipatorActivatorComponentBase;

        /// <summary>
        /// Shared between the engine loops and the overrides; it holds the engine being built and
        /// keeps its last value after a loop ends.
        /// </summary>
        protected int EngineIndex;
        protected readonly MultiEngineReelEngineComponent MultiEngineReelEngineComponent;
        protected readonly MultiEngineReelConfigComponent MultiEngineReelConfigComponent;

        public IconMultiReelActionDataBuilderPassiveLogicComponent(MultiEngineResponseHolderComponent multiEngineResponseHolderComponent,
                                                                   MultiEngineReelEngineComponent multiEngineReelEngineComponent,
                                                                   MultiEngineReelConfigComponent multiEngineReelConfigComponent,
                                                                   MultiEngineAnticipatorActivatorComponentBase multiEngineAnticipatorActivatorComponentBase)
        {
            _multiEngineResponseHolderComponent = multiEngineResponseHolderComponent;
            MultiEngineReelEngineComponent = multiEngineReelEngineComponent;
            MultiEngineReelConfigComponent = multiEngineReelConfigComponent;
            _multiEngineAnticipatorActivatorComponentBase = multiEngineAnticipatorActivatorComponentBase;
        }

        /// <summary>
        /// Reads EngineIndex, so outside the engine loops it returns the config of the last engine
        /// processed, or of engine 0 if none was.
        /// </summary>
        protected override IAnticipationConfig GetAnticipationConfig()
        {
            return MultiEngineReelConfigComponent.GameConfigs[EngineIndex].AnticipationConfig;
        }

        /// <summary>
        /// Each engine's start data is built from that engine's entry in SubViewReels and from the
        /// response's FreeSpinModeId.
        /// </summary>
        protected override ReelsStartAnimationDto CalculateReelsStartAnimationDto(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            // The flag is passed on to pick the spin config and sound model for every engine.
            bool isFreeSpinsInterupted = FreeSpinWasNotInterrupted(currentResponse, previousResponse);
            var engineStartReels = new List<EngineReelsStartAnimationDto>();
            // Inactive engines add a null entry, so array positions match engine indexes: active
            // flags [true, false] give [dto, null].
            for (int engineIndex = 0;engineIndex < _multiEngineResponseHolderComponent.ActiveEnginesFromResponse.Length; engineIndex++)
            {
                EngineReelsStartAnimationDto engineReelsStartAnimationDto = null;

                if (_multiEngineResponseHolderComponent.ActiveEnginesFromResponse[engineIndex])
                {
                    // Must be set before the context and infos are built, because the overrides
                    // below read it.
                    EngineIndex = engineIndex;
                    ReelsActionsContext context = CreateStartReelsActionsContextForEngineIndex(engineIndex, isFreeSpinsInterupted, currentResponse, previousResponse);
                    engineReelsStartAnimationDto = CreateReelsStartAnimationDto(
                        BuildEngineReelStartAnimationInfos(_multiEngineResponseHolderComponent.SubViewReels[engineIndex], context, currentResponse.FreeSpinModeId), context);
                }

                engineStartReels.Add(engineReelsStartAnimationDto);
            }
            return new ReelsStartAnimationDto(engineStartReels.ToArrayOrSelf());
        }
        
        /// <summary>
        /// Mirrors the start pass, with the same active flags and the same null entries for
        /// inactive engines, but builds stop contexts and stop infos.
        /// </summary>
        protected override ReelsStopAnimationDto CalculateReelsStopAnimationDto(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            bool isFreeSpinsInterupted = FreeSpinWasNotInterrupted(currentResponse, previousResponse);
            var engineStopReels = new List<EngineReelsStopAnimationDto>();
            for (int engineIndex = 0;engineIndex < _multiEngineResponseHolderComponent.ActiveEnginesFromResponse.Length; engineIndex++)
            {
                EngineReelsStopAnimationDto engineReelsStopAnimationDto = null;

                if (_multiEngineResponseHolderComponent.ActiveEnginesFromResponse[engineIndex])
                {
                    EngineIndex = engineIndex;
                    ReelsActionsContext context = CreateStopReelsActionsContextForEngineIndex(engineIndex, isFreeSpinsInterupted, currentResponse, previousResponse);
                    engineReelsStopAnimationDto = CreateReelsStopAnimationDto(BuildEngineReelStopAnimationInfos(_multiEngineResponseHolderComponent.SubViewReels[engineIndex], context), context);
                }

                engineStopReels.Add(engineReelsStopAnimationDto);
            }
            return new ReelsStopAnimationDto(engineStopReels.ToArrayOrSelf());
        }

        protected ReelsActionsContext CreateStartReelsActionsContextForEngineIndex(int engineIndex, bool isFreeSpinsInterupted, SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            // Start indexes come from the base class for the current and previous responses, and
            // the stop index slot of this context is null.
            var startReelsIndexes = GetStartReelsIndexes(currentResponse, previousResponse);
            return new IconReelsActionsContext(MultiEngineReelConfigComponent.GameConfigs[engineIndex].AnticipationConfig, 
                                               MultiEngineReelEngineComponent.ReelEngines[engineIndex],
                                               _multiEngineAnticipatorActivatorComponentBase.AnticipatorsActivator,
                                               GetRegularSpinConfig(GameEnvironment.SlotState, isFreeSpinsInterupted, GameEnvironment.GameConfig), 
                                               GetRegularSoundModel(GameEnvironment.SlotState, isFreeSpinsInterupted, GameEnvironment.FreeSpinSoundModel, GameEnvironment.RegularSpinSoundModel),
                                               startReelsIndexes, null);
        }

        protected override IReadOnlyList<ReelStartAnimationInfo> BuildEngineReelStartAnimationInfos(List<List<int>> viewReels, ReelsActionsContext context, int freeSpinModeId)
        {
            var iconReelsActionsContext = (IconReelsActionsContext) context;
            var reelStartAnimationInfos = new List<ReelStartAnimationInfo>(iconReelsActionsContext.StartReelsIndexes.Count);

            // Infos are added in index order, and each delay is computed from the infos already in
            // the list, so changing the order changes the delays.
            foreach (var linearReelIndex in iconReelsActionsContext.StartReelsIndexes)
            {
                // Only the first output is used, as the position into viewReels; the second is
                // discarded.
                LinearMatrixUtils.GetPositionFromLinearIndex(linearReelIndex, MultiEngineReelConfigComponent.ReelConfigs[EngineIndex].ReelCount, out var counter, out var _);
                int[] reelIcons = GetStartReelIcons(linearReelIndex, viewReels[counter].ToArray(), iconReelsActionsContext);
                reelStartAnimationInfos.Add(new ReelStartAnimationInfo(CreateStartReelInfo(reelStartAnimationInfos, linearReelIndex, reelIcons, iconReelsActionsContext, freeSpinModeId)));
            }
            return reelStartAnimationInfos;
        }

        protected override ReelStartAnimationInfo.ReelInfo CreateStartReelInfo(IReadOnlyList<ReelStartAnimationInfo> reelStartAnimationInfos, int reel, int[] reelIcons, ReelsActionsContext context, int freeSpinModeId)
        {
            bool shouldStartReel = ShouldStartReel(reel);
            int spinSpeed = GetSpinSpeed(context.SpinConfig, freeSpinModeId);

            // Velocity is vertical only: a spin speed of 1200 with an FPS of 60 gives a step of 20
            // per frame.
            return new ReelStartAnimationInfo.ReelInfo(reel, new Vector2D(0f, spinSpeed / context.ReelEngine.ReelConfig.FPS), context.SpinConfig.AccelerationDuration, ReelsStartAnimationDtoAnalyzer.GetDelayByReelNumber(reelStartAnimationInfos, reel, shouldStartReel, context.SpinConfig.SpinStartDelay), reelIcons, shouldStartReel, context.SpinConfig.ContinueDuration);
        }

        protected ReelsActionsContext CreateStopReelsActionsContextForEngineIndex(int engineIndex, bool isFreeSpinsInterupted, SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            // Stop indexes come from the base class, and the start index slot of this context is
            // null.
            var stopReelsIndexes = GetStopReelsIndexes(currentResponse, previousResponse);
            return new IconReelsActionsContext(MultiEngineReelConfigComponent.GameConfigs[engineIndex].AnticipationConfig, 
                                               MultiEngineReelEngineComponent.ReelEngines[engineIndex], 
                                               _multiEngineAnticipatorActivatorComponentBase.AnticipatorsActivator, 
                                               GetRegularSpinConfig(GameEnvironment.SlotState, isFreeSpinsInterupted, MultiEngineReelConfigComponent.GameConfigs[engineIndex]),
                                               GetRegularSoundModel(GameEnvironment.SlotState, isFreeSpinsInterupted, GameEnvironment.FreeSpinSoundModel, GameEnvironment.RegularSpinSoundModel),
                                               null, stopReelsIndexes);
        }

        protected override List<ReelStopAnimationInfo> BuildEngineReelStopAnimationInfos(List<List<int>> viewReels , ReelsActionsContext context)
        {
            // The cast throws InvalidCastException if the context is not an
            // IconReelsActionsContext; both context factories here build that type.
            var iconReelsActionsContext = (IconReelsActionsContext) context;
            var reelStopAnimationInfos = new List<ReelStopAnimationInfo>(iconReelsActionsContext.StopReelsIndexes.Count);

            foreach (var linearReelIndex in iconReelsActionsContext.StopReelsIndexes)
            {
                LinearMatrixUtils.GetPositionFromLinearIndex(linearReelIndex, MultiEngineReelConfigComponent.ReelConfigs[EngineIndex].ReelCount, out var counter, out var _);
                // ReplaceStopReelIcons receives the cell's linear index, so the icons it returns
                // can differ from the ones in viewReels.
                int[] reelIcons = ReplaceStopReelIcons(linearReelIndex, viewReels[counter].ToArray(), iconReelsActionsContext);

                var animationInfo = CreateStopReelInfo(reelStopAnimationInfos, linearReelIndex, reelIcons, null, iconReelsActionsContext);
                // Only the reel info is filled in; the other three parts of the stop info stay
                // null, and no trigger icon is passed.
                reelStopAnimationInfos.Add(new ReelStopAnimationInfo(null, null, null, animationInfo));
            }

            return reelStopAnimationInfos;
        }

        protected override ReelStopAnimationInfo.ReelInfo CreateStopReelInfo(IReadOnlyList<ReelStopAnimationInfo> animationInfos, int reel, int[] reelIcons, ReelStopAnimationInfo.TriggerIconInfo triggerIconInfo, ReelsActionsContext context)
        {
            // The counter selects the stop sound, so cells that map to the same counter share one
            // sound.
            LinearMatrixUtils.GetPositionFromLinearIndex(reel, MultiEngineReelConfigComponent.ReelConfigs[EngineIndex].ReelCount, out var counter, out var _);
            bool shouldStopReel = ShouldStopReel(reel);

            // Anticipation comes from the context's config for this linear index, and the delay
            // comes from the stop infos already built.
            return new ReelStopAnimationInfo.ReelInfo(reel, reelIcons, ReelsStopAnimationDtoAnalyzer.GetDelayByReelNumber(animationInfos, reel, shouldStopReel, context.SpinConfig.SpinStopDelay), IsReelAnticipatedInConfig(context.AnticipationConfig, reel), context.SoundModel.GetStopReelSound(counter), shouldStopReel);
        }

        protected override List<int> GetReelsIndexes(SpinResponseEx response)
        {
            List<int> stopReelsIndexes = new List<int>();

            // Linear indexes of the cells that hold sticky icons in this response.
            int[] stickyIconsIndexes = new GetStickyIconsCommand(response).GetCommandResult<int[]>();

            // For example, with ReelCount 5 and LineCount 3 the loops visit 15 cells column by
            // column, and any cell whose linear index is listed as sticky is left out.
            for (var col = 0; col < MultiEngineReelConfigComponent.ReelConfigs[EngineIndex].ReelCount; col++)
            {
                for (var row = 0; row < MultiEngineReelConfigComponent.ReelConfigs[EngineIndex].LineCount; row++)
                {
                    int linearIndex = LinearMatrixUtils.GetLinearIndex(col, row, MultiEngineReelConfigComponent.ReelConfigs[EngineIndex].ReelCount);
                    if (ShouldRunReelByIndex(stickyIconsIndexes, linearIndex))
                    {
                        stopReelsIndexes.Add(linearIndex);
                    }
                }
            }

            return stopReelsIndexes;
        }

        private bool ShouldRunReelByIndex(int[] stickyReelIndexes, int currentReelIndex)
        {
            // True when the index is absent from the sticky list, so an empty list keeps every
            // cell.
            return stickyReelIndexes.IndexOf(currentReelIndex) == -1;
        }
    }
}
