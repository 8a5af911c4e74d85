/*
 * Reuses the base during-win-lines jackpot animation command for a multi-engine slot, changing
 * only where the jackpot DTO comes from. The feature model is cast to a per-engine container, and
 * the first engine whose DTO is not null supplies the data.
 */
using System;
using System.Linq;
using Evtero.Actions.Interval;
using Evtero.Actions.Interval.Ease;
using SYDENOR.Common.Proto;
using SYDENOR.Common.Proto.Machines;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Content.Engine;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.ReelsJackpot;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.ReelsJackpot;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.IconReels;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.AnimationComponents.Obsolete
{
    [Obsolete("use JackpotIndicationComponent instead. Used old version jp")]
    class ReelsJackpotDuringWinlinesForMultiReelAnimationCommandOld : ReelsJackpotDuringWinlinesAnimationCommand
    {
        public ReelsJackpotDuringWinlinesForMultiReelAnimationCommandOld(SpinResponseEx currentResponse,
            ISlotEventDispatcher slotEventDispatcher,
            FeaturesEventDto featuresEventDto,
            SlotStateProvider stateProvider)
            : base(currentResponse, slotEventDispatcher, featuresEventDto, stateProvider)
        {
        }

        /// <summary>
        /// The cast requires a MultiEngineDto model, and First throws InvalidOperationException if
        /// every engine's DTO is null. Engines after the first non-null one are ignored.
        /// </summary>
        protected override ReelsJackpotModelDto GetDto(IFeatureBuilderGeneralInfo reelsJackpotInfo)
        {
            return ((MultiEngineDto<ReelsJackpotModelDto>)reelsJackpotInfo.FeatureModelDto).Dtos.First(f => f != null);
        }
    }
}
