/*
 * Keeps a jackpot panel in step with the bet range. The panel node is found by its scene id during
 * initialization. On a range-change event, or on slot state init, the range id for the current
 * total bet is computed and passed to a virtual hook. The hook is empty here, so subclasses supply
 * the actual panel changes.
 */
using Core.Controllers.Infra.Events;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelsJackpot
{
    /// <summary>
    /// Базовый класс для компонентов, которые переключают состояния джекпот-панелей
    /// при смене ставочных диапазонов.
    /// </summary>
    public class JackpotPanelStatesSwitcherComponentBase : SlotComponentBase
    {
        protected ControlNode JackpotPanel;
        private readonly IBetRange _betRange;
        private readonly BetManager _betManager;
        private readonly string _jackpotPanelSceneId;

        protected JackpotPanelStatesSwitcherComponentBase(IBetRange betRange, BetManager betManager,
            string jackpotPanelSceneId)
        {
            _betRange = betRange;
            _betManager = betManager;
            _jackpotPanelSceneId = jackpotPanelSceneId;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            JackpotPanel = GameEnvironment.RootScene.BfSearch<ControlNode>(_jackpotPanelSceneId);
        }

        protected override bool HandleEvent(IEvent e)
        {
            // The bet range change still goes on to the base handler. The init event is consumed
            // below and returns false without calling it.
            if (SimpleEventWithId.IsSimpleEvent(e, "BetRangeSelectedIndexChangedEvent"))
            {
                DoPanelSwitch();
            }

            if (e is SlotStateInitEvent)
            {
                DoPanelSwitch();
                return false;
            }

            return base.HandleEvent(e);
        }

        private void DoPanelSwitch()
        {
            //получаем ИД ставочного диапазона по текущей общей ставке
            int betRangeId = _betRange.GetRangeIdByTotalBet(_betManager.TotalBet);

            ChangeJackpotPanelStateByBetRange(betRangeId);
        }

        /// <summary>
        /// Receives only the range id; overrides reach the panel through JackpotPanel.
        /// </summary>
        protected virtual void ChangeJackpotPanelStateByBetRange(int betRangeId)
        {
        }
    }
}
