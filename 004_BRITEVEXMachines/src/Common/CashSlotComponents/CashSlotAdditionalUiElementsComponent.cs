/*
 * Switches the additional-elements scene node between two gamefield states. At initialization it
 * picks state 1 if a respin is pending and state 0 otherwise. Later it sets 1 when the welcome
 * coin-grab popup closes and 0 when the win coin-grab popup closes.
 */
using Evtero.Ext;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.SlotConsts;
using BRITEVEX.SlotEventDispatcher.EventData;
using BRITEVEX.SlotEventDispatcher;
using System.Text;
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.UIComponents
{
    /// <summary>
    /// Компонент для изменения UI компонентов в зависимости от статуса бонуса на регулярной игре
    /// </summary>
    public class CashSlotAdditionalUiElementsComponent : SlotComponentBase
    {
        private ControlNode _rootSceneObject;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Looked up once at initialization, and every later state change posts to this node.
            _rootSceneObject = GameEnvironment.RootScene.FindById<ControlNode>(CashSlotConstants.AdditionalElementsId);

            if (StartGameResponse.Respin.NextSpinWillBeRespin)
            {
                SetActualState(1);
            }
            else
            {
                SetActualState(0);
            }
        }

        protected override bool HandleEvent(IEvent e)
        {
            StringEventData eventData;
            if (SimpleEventWithId.TryGetSimpleEventData(e, CashSlotState.Events.CLOSE_MACHINE_POPUP_EVENT, out eventData))
            {
                if (eventData.Value == CashSlotConstants.ShowWelcomeCoinGrabPopupEventId)
                {
                    SetActualState(1);
                }
                else if (eventData.Value == CashSlotConstants.ShowWinCoinGrabPopupEventId)
                {
                    SetActualState(0);
                }
            }

            // Every event is still forwarded to the base handler, so other handling is unaffected.
            return base.HandleEvent(e);
        }

        /// <summary>
        /// The id is formatted into the event name, so 1 gives "gamefield_1", which is posted to
        /// the node's state machine.
        /// </summary>
        private void SetActualState(int id)
        {
            var eventId = new StringBuilder().AppendFormat("gamefield_{0}", id).ToString();
            _rootSceneObject.PostStateMachineEvent(eventId);
        }
    }
}
