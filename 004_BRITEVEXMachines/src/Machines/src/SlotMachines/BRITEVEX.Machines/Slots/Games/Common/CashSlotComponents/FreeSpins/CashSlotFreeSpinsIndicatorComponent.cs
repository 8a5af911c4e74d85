/*
 * Drives the free-spin counter shown on the scene's messenger node. It shows the node once, then
 * switches a nested container between single and plural states and writes the count into a text
 * node. _isIndicatorShown records whether the messenger was sent to its free-spin state, so
 * repeated updates don't replay that transition and hiding only happens once. Updates come from
 * spin responses during free spins and from a ShowFreeSpinsIndicator event. The indicator hides
 * when respins are about to begin, and when free spins end the messenger moves to its show state.
 */
using System;
using System.Linq;
using Evtero.Scene.V3;
using BRITEVEX.Machines.UI.Indicators;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Events;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.FreeSpins
{
    public class CashSlotFreeSpinsIndicatorComponent : FreeSpinsIndicatorComponent
    {
        private ControlNode _freeSpinsIndicator;
        private ControlNode _freeSpinsContainer;
        private AbstractNode _txtFreeSpinsIndicator;
        private bool _isIndicatorShown;

        public CashSlotFreeSpinsIndicatorComponent()
            : base(null)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _isIndicatorShown = false;
            // The three nodes are found by name with breadth-first search, each inside the
            // previous one, so they must already be in the scene when initialization runs.
            _freeSpinsIndicator = GameEnvironment.RootScene.BfSearch<ControlNode>("messenger");
            _freeSpinsContainer = _freeSpinsIndicator.BfSearch<ControlNode>("free_spin");
            _txtFreeSpinsIndicator = _freeSpinsContainer.BfSearch<AbstractNode>("numm_fs");
        }

        protected override void OnStart()
        {
            base.OnStart();

            ((ExtendedRespinGameStateMachine<SpinResponseEx>)StateMachine).StopToBeginRespins.Triggered += StopToBeginRespinsOnTriggered;
            StateMachine.EndOfFreeSpins.Exited += EndOfFreeSpins_Exited;
        }

        protected override void OnStop()
        {
            StateMachine.EndOfFreeSpins.Exited -= EndOfFreeSpins_Exited;
            ((ExtendedRespinGameStateMachine<SpinResponseEx>)StateMachine).StopToBeginRespins.Triggered -= StopToBeginRespinsOnTriggered;
            base.OnStop();
        }

        protected override bool HandleEvent(Core.Controllers.Infra.Events.IEvent e)
        {
            if (SimpleEventWithId.IsSimpleEvent(e, "ShowFreeSpinsIndicator"))
            {
                // The count comes from the current response of the request state rather than from
                // the event, and the event is not passed on to the base handler.
                UpdateIndicatorInternal(StateMachine.MakeRequest.CurrentResponse.FreeSpins.Count);
                return false;
            }

            return base.HandleEvent(e);
        }

        protected override void UpdateIndicator(SpinResponseEx response)
        {
            if (GameEnvironment.SlotState.IsFreespins)
            {
                UpdateIndicatorInternal(response.FreeSpins.Count);
            }
        }

        protected override void HideIndicator()
        {
            if (_isIndicatorShown)
            {
                _isIndicatorShown = false;
                _freeSpinsIndicator.ToState("default");
            }
        }

        private void StopToBeginRespinsOnTriggered(Event @event)
        {
            HideIndicator();
        }

        private void UpdateIndicatorInternal(int freeSpinsCount)
        {
            if (!_isIndicatorShown)
            {
                _freeSpinsIndicator.ToState("showFS");
                _isIndicatorShown = true;
            }

            // Example: a count of 1 selects fs_one, while 0 or 5 selects fs_many; the text always
            // shows the number as given.
            _freeSpinsContainer.ToState(freeSpinsCount == 1 ? "fs_one" : "fs_many");
            _txtFreeSpinsIndicator.ChangeText(freeSpinsCount.ToString());
        }

        private void EndOfFreeSpins_Exited()
        {
            // _isIndicatorShown is left as it is, so a later update skips the showFS transition
            // and only changes the container state and text.
            _freeSpinsIndicator.ToState("show");
        }
    }
}
