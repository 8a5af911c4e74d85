/*
 * Keeps all of the base respin animation sets and changes only the welcome popup, so that it
 * carries the repeat-win amount.
 */
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.Respins;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.RespinRepeatWinAmount
{
    internal class RespinRepeatWinAmountFeatureActionSource : CashSlotRespinFeatureActionSource
    {
        private ISlotEventDispatcher _slotEventDispatcher;
        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            base.OnInitialize(featureInitializeContext);
            _slotEventDispatcher = featureInitializeContext.EventDispatcher;
        }


        /// <summary>
        /// EachSpinSetFunc calls this on the first respin. The cast fails unless the view DTO is a
        /// RespinRepeatWinAmountDto, and its RepeatWinAmount is sent as the popup's prize pool.
        /// </summary>
        protected override AbstractIntervalAction GetWelcomeCoinGrabPopup(IFeatureViewDto currentFeatureViewDto)
        {
            var dto = (RespinRepeatWinAmountDto) currentFeatureViewDto;
            return new ShowPopupAction("ShowWelcomeCoinGrabPopupEvent", _slotEventDispatcher,
                new CoinsGrabRepeatWinAmountShowPopupEventInfo(dto.RepeatWinAmount));
        }
    }
}
