/*
 * Supplies the per-reel start and stop animation data for the icon-driven multi-engine reels of a
 * cash slot. It also refreshes Fast Cash icon texts just before stop icons are handed on.
 * HandleEvent keeps the features DTO extracted from each incoming event, and ReplaceStopReelIcons
 * reads that stored DTO, so at least one event must be handled before a stop is built.
 * OnInitialize creates a default mode-id selector only when none was assigned from outside. Both
 * info builders reduce the linear reel index to its slot, so timing, anticipation and sounds are
 * keyed per slot.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Controllers.Infra.Events;
using Evtero;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes.ReelActions;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes.ReelsModeSelector;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Icon;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.FastCash;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StartReel;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel;
using SM.TextValueFormatter.Implementation.Container;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.ReelsActions
{
    internal class CashSlotIconMultiReelActionDataBuilderPassiveLogicComponent: IconMultiReelActionDataBuilderPassiveLogicComponent
    {
        /// <summary>
        /// Public so it can be assigned before initialization; OnInitialize creates the default
        /// selector only while this is still null.
        /// </summary>
        public ICashReelsModeIdSelector CashReelsModeIdSelector;

        private readonly MultiEngineIconModelComponent _multiEngineIconModelComponent;
        private readonly DefaultRangeFormatContainer _rangeFormatContainer;

        /// <summary>
        /// Replaced on every handled event, and the previous value is passed to the command that
        /// produces the next one.
        /// </summary>
        private FeaturesEventDto _featuresEventDto;
        

        public CashSlotIconMultiReelActionDataBuilderPassiveLogicComponent(MultiEngineResponseHolderComponent multiEngineResponseHolderComponent,
            MultiEngineReelEngineComponent multiEngineReelEngineComponent, MultiEngineReelConfigComponent multiEngineReelConfigComponent,
            MultiEngineAnticipatorActivatorComponentBase multiEngineAnticipatorActivatorComponentBase,
            MultiEngineIconModelComponent multiEngineIconModelComponent) : base(multiEngineResponseHolderComponent, multiEngineReelEngineComponent, multiEngineReelConfigComponent,
            multiEngineAnticipatorActivatorComponentBase)
        {
            _multiEngineIconModelComponent = multiEngineIconModelComponent;
            _rangeFormatContainer = new DefaultRangeFormatContainer();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            if (CashReelsModeIdSelector == null)
            {
                CashReelsModeIdSelector = new CashReelsModeIdSelector(CashSlotConstants.DefaultReelsModeIds, CashSlotConstants.IndependentReelsModeIds);
            }
        }

        protected override int[] ReplaceStopReelIcons(int reelIndex, int[] reelIcons, ReelsActionsContext context)
        {
            if (_featuresEventDto.IsFeatureAvailable("Fast Cash") && 
                _featuresEventDto.GetFeatureBuilderInfo("Fast Cash").FeatureModelDto != null)
            {
                // Uses PreviousResponse when present and otherwise StartGameResponse, so the first
                // spin after start still has a response to pick the mode from.
                var response = PreviousResponse ?? StartGameResponse;
                // Takes the first non-null per-engine Fast Cash DTO; First throws if every entry
                // is null.
                var fastcashFeature = ((MultiEngineDto<FastCashFeatureModelDto>)_featuresEventDto.GetFeatureBuilderInfo("Fast Cash").FeatureModelDto).Dtos
                    .First(f => f != null);

                // Writes the Fast Cash texts for this reel into the icon model of the independent
                // reels mode chosen for the response. This happens before the base class replaces
                // the icons.
                new ChangeIconTextAggregatorCommand(new GetFastCashIconTextDtoCommand(_rangeFormatContainer, fastcashFeature, reelIndex, Params.SlotColumns),
                    _multiEngineIconModelComponent.IconModels[CashReelsModeIdSelector.GetIndependentReelsModeId(response)]).Execute();
            }

            return base.ReplaceStopReelIcons(reelIndex, reelIcons, context);
        }

        protected override bool HandleEvent(IEvent e)
        {
            _featuresEventDto = new GetFeatureDtoFromEventCommand(e, _featuresEventDto).GetCommandResult<FeaturesEventDto>();
            return base.HandleEvent(e);
        }

        protected override ReelStartAnimationInfo.ReelInfo CreateStartReelInfo(IReadOnlyList<ReelStartAnimationInfo> reelStartAnimationInfos, int reel, int[] reelIcons, ReelsActionsContext context, int freeSpinModeId)
        {
            int slot, row;
            // Only the slot is used below; row is discarded.
            LinearMatrixUtils.GetPositionFromLinearIndex(reel, MultiEngineReelConfigComponent.ReelConfigs[EngineIndex].ReelCount, out slot, out row);
            var playSound = ShouldStartReel(reel);
            var spinSpeed = GetSpinSpeed(context.SpinConfig, freeSpinModeId);

            // The vertical velocity is the spin speed divided by the engine's FPS, so 1200 at 60
            // FPS gives 20. The start delay grows with the slot: with SpinStartDelay 0.1, the
            // reels of slot 3 start after 0.3, and reels sharing a slot start together.
            return new ReelStartAnimationInfo.ReelInfo(reel,
                                           new Vector2D(0, spinSpeed / ((global::ReelsEngine.ReelEngineBase)context.ReelEngine).ReelConfig.FPS), 
                                           context.SpinConfig.AccelerationDuration,
                                           context.SpinConfig.SpinStartDelay * slot, 
                                           reelIcons,
                                           playSound: playSound,
                                           continueDuration: context.SpinConfig.ContinueDuration);
        }

        protected override ReelStopAnimationInfo.ReelInfo CreateStopReelInfo(IReadOnlyList<ReelStopAnimationInfo> animationInfos, int reel, int[] reelIcons, ReelStopAnimationInfo.TriggerIconInfo triggerIconInfo, ReelsActionsContext context)
        {
            int slot, row;
            LinearMatrixUtils.GetPositionFromLinearIndex(reel, MultiEngineReelConfigComponent.ReelConfigs[EngineIndex].ReelCount, out slot, out row);
            var playSound = ShouldStopReel(reel);

            // Stop delay, anticipation and stop sound are all keyed by slot rather than by reel,
            // so SpinStopDelay 0.2 puts every reel of slot 2 at 0.4.
            return new ReelStopAnimationInfo.ReelInfo(reel,
                                          reelIcons, 
                                          context.SpinConfig.SpinStopDelay * slot,
                                          IsReelAnticipatedInConfig(context.AnticipationConfig, slot),
                                          context.SoundModel.GetStopReelSound(slot), 
                                          playSound);
        }
    }
}
