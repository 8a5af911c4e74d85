/*
 * Builds the reels-jackpot animation that plays before win lines from the first non-null
 * per-engine jackpot DTO. When a jackpot was collected, it queues Anim Set, Show Set and Reset
 * Set, then enables the bottom panel, with an extra leading Anim Set in most states. When nothing
 * was built, the win lines feature is unavailable and free spins are off, it uses Anim Set alone.
 * Otherwise the result is an empty action, so Result is never null after Execute.
 */
using System;
using System.Linq;
using Evtero.Actions;
using Evtero.Actions.Interval;
using SYDENOR.Common.Proto;
using SYDENOR.Common.Proto.Networking;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.ReelsJackpot;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.AnimationComponents.Obsolete
{
    [Obsolete("use JackpotIndicationComponent instead. Used old version jp")]
    class ReelsJackpotBeforeWinlinesByMultiReelAnimationCommandOld : ICommandWithResult<AbstractIntervalAction>
    {
        readonly FeaturesEventDto _featuresEventDto;
        readonly ICommand _enableBottomPanelCommand;
        readonly SlotStateProvider _stateProvider;

        public ReelsJackpotBeforeWinlinesByMultiReelAnimationCommandOld(
            FeaturesEventDto featuresEventDto, 
            ICommand enableBottomPanelCommand,
            SlotStateProvider stateProvider)
        {
            _featuresEventDto = featuresEventDto;
            _enableBottomPanelCommand = enableBottomPanelCommand;
            _stateProvider = stateProvider;
        }

        public AbstractIntervalAction Result { get; private set; }

        public void Execute()
        {
            var reelsJackpotInfo = _featuresEventDto.GetFeatureBuilderInfo("Reels Jackpot");
            if (reelsJackpotInfo.IsAvailable)
            {
                // The cast requires the feature model to be a MultiEngineDto. First throws
                // InvalidOperationException when every engine's DTO is null.
                var reelsJackpotDto = ((MultiEngineDto<ReelsJackpotModelDto>)reelsJackpotInfo.FeatureModelDto).Dtos.First(f => f != null);
                var isAnyJackpotCollected = reelsJackpotDto.IsAnyJackpotCollected();

                if (isAnyJackpotCollected)
                {
                    IActionBuilder actionBuilder = SeriesActionBuilder.CreateActionBuilder();

                    // This is false only when free spins and a regular respin are both active. For
                    // example, in free spins without a respin it is true, so Anim Set is queued
                    // here and again at the start of the series below.
                    if (!_stateProvider.IsFreespins || !_stateProvider.IsRegularRespin)
                    {
                        actionBuilder.Add(_featuresEventDto.GetAnimationById("Reels Jackpot", "Anim Set"));
                    }

                    actionBuilder.Add(new SeriesAction(new[]
                    {
                        _featuresEventDto.GetAnimationById("Reels Jackpot", "Anim Set"),
                        _featuresEventDto.GetAnimationById("Reels Jackpot", "Show Set"),
                        _featuresEventDto.GetAnimationById("Reels Jackpot", "Reset Set"),
                        new RunCommandAction(_enableBottomPanelCommand)
                    }));

                    Result = actionBuilder.Build();
                }
            }

            // This fallback applies only when no jackpot animation was built above.
            if (!_featuresEventDto.GetFeatureBuilderInfo("Win Lines").IsAvailable && !_stateProvider.IsFreespins)
            {
                if (Result == null)
                {
                    Result = _featuresEventDto.GetAnimationById("Reels Jackpot", "Anim Set");
                }
            }

            // The empty action ensures callers always get an action to run.
            if (Result == null)
            {
                Result = new EmptyIntervalAction();
            }
        }
    }
}
