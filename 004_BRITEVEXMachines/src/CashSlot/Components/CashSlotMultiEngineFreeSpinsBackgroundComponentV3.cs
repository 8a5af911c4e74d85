/*
 * Extends the multi-engine free-spins background so the game and reels backgrounds switch to the
 * respins look when the game starts with a respin pending, or when the welcome coin-grab popup
 * closes. When the win coin-grab popup closes, they switch back to the free-spin or regular look.
 * Every event, matched or not, is still passed on to the base handler.
 */
using System.Text;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.SlotConsts;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.SlotEventDispatcher.EventData;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.UIComponents
{
    /// <summary>
    /// Компонент собирает этапы жизненного цикла выбранного бонуса и переключает фон.
    /// </summary>
    public class CashSlotMultiEngineFreeSpinsBackgroundComponentV3 : MultiEngineFreespinsBackgroundComponentV3
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();
            
            // After a load into a pending respin, the respin backgrounds are set at once instead
            // of waiting for a popup event.
            if (StartGameResponse.Respin.NextSpinWillBeRespin)
            {
                SetReSpinsBg();
            }
        }

        protected override bool HandleEvent(IEvent e)
        {
            StringEventData eventData;
            if (SimpleEventWithId.TryGetSimpleEventData(e, CashSlotState.Events.CLOSE_MACHINE_POPUP_EVENT, out eventData))
            {
                if (eventData.Value == CashSlotConstants.ShowWelcomeCoinGrabPopupEventId)
                {
                    SetReSpinsBg();
                }
                else if (eventData.Value == CashSlotConstants.ShowWinCoinGrabPopupEventId)
                {
                    SetActualBg();
                }
            }

            return base.HandleEvent(e);
        }

        /// <summary>
        /// Builds state names such as "game_bg_" followed by StateNames["respins"]. If StateNames
        /// has no "respins" entry, the lookup throws. The method is virtual so subclasses can
        /// replace the respin look.
        /// </summary>
        protected virtual void SetReSpinsBg()
        {
            var gameBgEvent = new StringBuilder().AppendFormat("game_bg_{0}", StateNames["respins"]).ToString();
            SetActiveState(SlotBgObject, gameBgEvent);

            var reelsBgEvent = new StringBuilder().AppendFormat("reels_bg_{0}", StateNames["respins"]).ToString();
            SetActiveState(ReelBgObject, reelsBgEvent);
        }

        /// <summary>
        /// The current response decides the target look: the free-spin background if the next spin
        /// is a free spin, otherwise the regular one.
        /// </summary>
        protected void SetActualBg()
        {
            if (CurrentResponse.Spin.NextSpinWillBeFreeSpin)
            {
                SetFreeSpinBg();
            }
            else
            {
                SetRegularSpinBg();
            }
        }
    }
}
