/*
 * Adjusts stop icons for the default reel mode of a cash slot before the base builder uses them.
 * It refreshes Fast Cash icon texts in the default mode's icon model and, when enabled, swaps
 * joining expanding wild ids for regular wild ids in place. HandleEvent stores the features DTO
 * each event carries, and ReplaceStopReelIcons reads it later. Context has no default and is read
 * on every stop, so it must be assigned before the first stop is built.
 */
using System.Linq;
using Core.Controllers.Infra.Events;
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
using SM.TextValueFormatter.Implementation.Container;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.ReelsActions
{
    internal class CashSlotMultiReelActionDataBuilderPassiveLogicComponent : MultiReelActionDataBuilderPassiveLogicComponent
    {
        public ICashReelsModeIdSelector CashReelsModeIdSelector;
        /// <summary>
        /// Not set by the constructor; it has to be assigned from outside before any stop icons are
        /// replaced.
        /// </summary>
        public CashSlotMultiReelActionDataBuilderContext Context;

        protected readonly MultiEngineIconModelComponent MultiEngineIconModelComponent;
        protected readonly DefaultRangeFormatContainer RangeFormatContainer;

        /// <summary>
        /// Protected so subclasses overriding GetFastCashFeatureDto can read the same stored DTO.
        /// </summary>
        protected FeaturesEventDto FeaturesEventDto;
        

        public CashSlotMultiReelActionDataBuilderPassiveLogicComponent(MultiEngineResponseHolderComponent multiEngineResponseHolderComponent,
            global::BRITEVEX.Machines.Slots.Components.DefaultReelsEngine.DefaultMultiEngineReelEngineComponent multiEngineReelEngineComponent, MultiEngineReelConfigComponent multiEngineReelConfigComponent,
            MultiEngineAnticipatorActivatorComponentBase multiEngineAnticipatorActivatorComponentBase,
            MultiEngineIconModelComponent multiEngineIconModelComponent) : base(multiEngineResponseHolderComponent, multiEngineReelEngineComponent, multiEngineReelConfigComponent,
            multiEngineAnticipatorActivatorComponentBase)
        {
            MultiEngineIconModelComponent = multiEngineIconModelComponent;
            RangeFormatContainer = new DefaultRangeFormatContainer();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            if (CashReelsModeIdSelector == null)
            {
                CashReelsModeIdSelector = new CashReelsModeIdSelector(CashSlotConstants.DefaultReelsModeIds, CashSlotConstants.IndependentReelsModeIds);
            }
        }

        protected override bool HandleEvent(IEvent e)
        {
            FeaturesEventDto = new GetFeatureDtoFromEventCommand(e, FeaturesEventDto).GetCommandResult<FeaturesEventDto>();
            return base.HandleEvent(e);
        }

        protected override int[] ReplaceStopReelIcons(int reelIndex, int[] reelIcons, ReelsActionsContext context)
        {
            if (FeaturesEventDto.IsFeatureAvailable("Fast Cash") && 
                FeaturesEventDto.GetFeatureBuilderInfo("Fast Cash").FeatureModelDto != null)
            {
                var fastcashFeature = GetFastCashFeatureDto(reelIcons);
                // Falls back to StartGameResponse when there is no previous response.
                var response = PreviousResponse ?? StartGameResponse;

                new ChangeIconTextAggregatorCommand(new GetFastCashIconTextDtoCommand(RangeFormatContainer, fastcashFeature, reelIndex, Params.SlotColumns),
                    MultiEngineIconModelComponent.IconModels[CashReelsModeIdSelector.GetDefaultReelsModeId(response)]).Execute();
                
            }

            // Runs on the same array the base call receives, so the base sees the replaced wild
            // ids.
            if (Context.HasJoiningExpandingWild)
            {
                ReplaceExpandingWilds(reelIcons);
            }

            return base.ReplaceStopReelIcons(reelIndex, reelIcons, context);
        }

        /// <summary>
        /// Rewrites reelIcons in place. With configs present, every config is tested in order
        /// against the current value, so a later config sees an id that an earlier one already
        /// replaced. Without configs, ids found in JoiningExpandingWilds become SingleWildIconId:
        /// for example, [5, 12, 7] with wilds [12, 13] and single wild 4 becomes [5, 4, 7].
        /// </summary>
        private void ReplaceExpandingWilds(int[] reelIcons)
        {
            for (int i = 0; i < reelIcons.Length; i++)
            {
                if (Context.JoiningExpandingWildConfigs != null)
                {
                    foreach (var item in Context.JoiningExpandingWildConfigs)
                    {
                        if (item.ExpandingWilds.Contains(reelIcons[i]))
                        {
                            reelIcons[i] = item.RegularWildIconIndex;
                        }
                    }
                }
                else if (System.Array.IndexOf(Context.JoiningExpandingWilds, reelIcons[i]) > -1)
                {
                    reelIcons[i] = Context.SingleWildIconId;
                }
            }
        }

        /// <summary>
        /// The default picks the first non-null per-engine DTO and ignores reelIcons, which only
        /// overriding subclasses can use. First throws if all entries are null.
        /// </summary>
        protected virtual FastCashFeatureModelDto GetFastCashFeatureDto(int[] reelIcons)
        {
            return ((MultiEngineDto<FastCashFeatureModelDto>)FeaturesEventDto.GetFeatureBuilderInfo("Fast Cash").FeatureModelDto).Dtos
                   .First(f => f != null);
        }
    }
}
