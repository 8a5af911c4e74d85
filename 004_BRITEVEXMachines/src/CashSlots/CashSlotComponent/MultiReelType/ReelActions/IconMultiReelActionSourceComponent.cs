/*
 * Produces the interval actions that start, stop and wait for the icon reels of the independent
 * reels mode. Each reel callback picks a mode id through the selector, turns the reel number into
 * a row and column using that mode's reel count, and aims one builder at that mode's render
 * object. Start resolves the mode from the current response. Stop and wait resolve it from the
 * previous response, or from the start-game response when there is none. Stopping the highlight
 * ignores modes and depends only on the anticipator.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes.ReelsModeSelector;
using BRITEVEX.Machines.Slots.Games.Common.IconReels;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StartReel;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.IconReels;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.IconReels.ActionBuilders;
using StopIconReelActionBuilder = BRITEVEX.Machines.Slots.Games.Common.ReelActions.IconReels.ActionBuilders.StopIconReelActionBuilder;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes.ReelActions
{
    public class IconMultiReelActionSourceComponent : IconReelsActionSourceComponent
    {
        /// <summary>
        /// Public so that it can be injected; OnInitialize fills it with the cash-slot default only
        /// when it is left null.
        /// </summary>
        public ICashReelsModeIdSelector CashReelsModeIdSelector;

        private readonly MultiEngineReelConfigComponent _configComponent;

        private readonly MultiEngineIconRenderObjectComponent _multiEngineIconRenderObjectComponent;

        public IconMultiReelActionSourceComponent(MultiEngineReelConfigComponent configComponent,
            MultiEngineIconRenderObjectComponent multiEngineIconRenderObjectComponent)
        {
            _configComponent = configComponent;
            _multiEngineIconRenderObjectComponent = multiEngineIconRenderObjectComponent;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Runs after base.OnInitialize, so when nothing was injected the selector is still
            // null while base initialization runs.
            if (CashReelsModeIdSelector == null)
            {
                CashReelsModeIdSelector = new CashReelsModeIdSelector(CashSlotConstants.DefaultReelsModeIds,
                    CashSlotConstants.IndependentReelsModeIds);
            }
        }

        public override IIntervalActionBuilder[] StartReelFunc(EngineReelsStartAnimationDto engineReelsStartAnimationDto,
            ReelStartAnimationInfo previousReelStartAnimationInfo, ReelStartAnimationInfo currentReelStartAnimationInfo,
            ReelStartAnimationInfo nextReelStartAnimationInfo)
        {
            // The start animation belongs to the spin just received, so the mode comes from
            // CurrentResponse.
            int modeId = CashReelsModeIdSelector.GetIndependentReelsModeId(CurrentResponse);
            // The chosen mode's ReelCount is the width used to split the linear reel number into
            // row and column.
            LinearMatrixUtils.GetPositionFromLinearIndex(currentReelStartAnimationInfo.Reel.ReelNumber,
                _configComponent.ReelConfigs[modeId].ReelCount, out int row, out int column);
            // The render object is cast with as, so if it does not implement IIconReelControl the
            // builder receives null.
            return new IIntervalActionBuilder[]
            {
                new StartIconReelActionBuilder(
                    _multiEngineIconRenderObjectComponent.IconRenderObjects[modeId] as IIconReelControl,
                    row, column, currentReelStartAnimationInfo.Reel.ReelIcons[column],
                    currentReelStartAnimationInfo.Reel.Speed.Y),
            };
        }

        public override IIntervalActionBuilder[] StopReelFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto,
            ReelStopAnimationInfo previousReelStopAnimationInfo, ReelStopAnimationInfo currentReelStopAnimationInfo,
            ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
            // Falls back to StartGameResponse when PreviousResponse is null.
            var response = PreviousResponse ?? StartGameResponse;
            int modeId = CashReelsModeIdSelector.GetIndependentReelsModeId(response);
            LinearMatrixUtils.GetPositionFromLinearIndex(currentReelStopAnimationInfo.Reel.ReelNumber,
                _configComponent.ReelConfigs[modeId].ReelCount, out int row, out int column);
            // Only the column selects the icon list from ReelIcons; the row is passed to the
            // builder alongside it.
            return new IIntervalActionBuilder[]
            {
                new StopIconReelActionBuilder(
                    _multiEngineIconRenderObjectComponent.IconRenderObjects[modeId] as IIconReelControl,
                    row, column, currentReelStopAnimationInfo.Reel.ReelIcons[column]),
            };
        }

        public override IIntervalActionBuilder[] WaitReelStoppedFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto,
            ReelStopAnimationInfo previousReelStopAnimationInfo, ReelStopAnimationInfo currentReelStopAnimationInfo,
            ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
            SpinResponseEx response = PreviousResponse ?? StartGameResponse;
            int modeId = CashReelsModeIdSelector.GetIndependentReelsModeId(response);
            LinearMatrixUtils.GetPositionFromLinearIndex(currentReelStopAnimationInfo.Reel.ReelNumber,
                _configComponent.ReelConfigs[modeId].ReelCount, out int row, out int column);
            // Waits on the same render object through IIconReelFeedback, using a row and column
            // computed the same way as in StopReelFunc.
            return new IIntervalActionBuilder[]
            {
                new WaitIconReelStoppedIntervalActionBuilder(
                    _multiEngineIconRenderObjectComponent.IconRenderObjects[modeId] as IIconReelFeedback,
                    row, column)
            };
        }

        public override IIntervalActionBuilder[] StopHighlightFunc(EngineReelsStartAnimationDto engineReelsStartAnimationDto,
            ReelStartAnimationInfo previousReelStartAnimationInfo, ReelStartAnimationInfo currentReelStartAnimationInfo,
            ReelStartAnimationInfo nextReelStartAnimationInfo)
        {
            // Without an anticipator activator the result is an empty array.
            if (engineReelsStartAnimationDto.AnticipatorActivator == null)
            {
                return Core.Utils.Array<IIntervalActionBuilder>.Empty;
            }

            var list = new List<IIntervalActionBuilder>();
            // The reel numbers come from the anticipation config, and a single builder removes the
            // highlight from all of them.
            int[] anticipatingReelNumbersInConfig =
                ReelsStartAnimationDtoAnalyzer.GetAnticipatingReelNumbersInConfig(
                    engineReelsStartAnimationDto.AnticipationConfig);

            list.Add(new StopReelHighlightIntervalActionBuilder(engineReelsStartAnimationDto.AnticipatorActivator,
                anticipatingReelNumbersInConfig, -1));

            return list.ToArray();
        }
    }
}
