/*
 * Drives the bet-selection indicator panel and its popup button. OnInitialize finds the "plank"
 * panel in the root scene and its "btn_popup" button, and OnStart/OnStop attach and detach the
 * touch and slot-state handlers. The button is posted "dis" when a reels action starts. It is
 * posted "up" when free spins stop, or when autospins stop or an "EnableInfoButtonId" event
 * arrives, but only if the next spin is not a free spin and autospins are not running.
 * IsBtnPopupActive mirrors the button state, so each state is posted only on a real change. A
 * release on the active button dispatches "ShowStartBetChoosePopupEvent". The panel itself
 * switches to "fs" when general free spins start and back to "default" when they stop.
 */
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.SlotEventDispatcher;
using ButtonNode = Evtero.Scene.V3.Widgets.ButtonNode;

namespace BRITEVEX.Machines.Slots.Games.Common.BetSelection
{
    internal class BetSelectionIndicatorComponent : SlotComponentBase
    {
        private ButtonNode _buttonPopup;
        protected ControlNode BetSelectionIndicatorPanel;
        /// <summary>
        /// Mirrors the button's enabled state: EnableButtonPopup and DisableButtonPopup post only
        /// when it differs, and click handlers, including derived ones, check it before acting.
        /// </summary>
        protected bool IsBtnPopupActive;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Starts true, so the first "up" is never posted; the first post is the "dis" sent
            // when a reels action starts.
            IsBtnPopupActive = true;
            // Both nodes are found here so they exist before OnStart subscribes to the button's
            // TouchEvent.
            BetSelectionIndicatorPanel = GameEnvironment.RootScene.BfSearch<ControlNode>("plank");
            _buttonPopup = BetSelectionIndicatorPanel.FindById<ButtonNode>("btn_popup");
        }

        protected override void OnStart()
        {
            base.OnStart();
            _buttonPopup.TouchEvent += OnPopupButtonClicked;

            GameEnvironment.SlotState.StopFreeSpins += EnableBtnPopupOnOnStopFreeSpins;
            GameEnvironment.SlotState.StartGeneralFreeSpins += OnStartFreeSpins;
            GameEnvironment.SlotState.StopGeneralFreeSpins += OnStopFreeSpins;
            GameEnvironment.SlotState.StopAutospins += EnableBtnPopupOnStopRegularReels;
        }

        /// <summary>
        /// Detaches exactly the handlers OnStart attached, before base.OnStop runs.
        /// </summary>
        protected override void OnStop()
        {
            _buttonPopup.TouchEvent -= OnPopupButtonClicked;
            GameEnvironment.SlotState.StopFreeSpins -= EnableBtnPopupOnOnStopFreeSpins;
            GameEnvironment.SlotState.StartGeneralFreeSpins -= OnStartFreeSpins;
            GameEnvironment.SlotState.StopGeneralFreeSpins -= OnStopFreeSpins;
            GameEnvironment.SlotState.StopAutospins -= EnableBtnPopupOnStopRegularReels;

            base.OnStop();
        }

        /// <summary>
        /// Shared by the StopAutospins subscription and the "EnableInfoButtonId" event. It reads
        /// the last spin response, so while a free spin or autospins follow, the button stays
        /// disabled.
        /// </summary>
        protected void EnableBtnPopupOnStopRegularReels()
        {
            if (!CurrentResponse.Spin.NextSpinWillBeFreeSpin && !GameEnvironment.SlotState.IsAutospins)
            {
                EnableButtonPopup();
            }
        }

        /// <summary>
        /// Unlike the regular-reels path, this re-enables without checking autospins or the next
        /// spin.
        /// </summary>
        private void EnableBtnPopupOnOnStopFreeSpins(Machines.Networking.Model.SpinResponseEx spinResponseEx)
        {
            EnableButtonPopup();
        }

        private void EnableButtonPopup()
        {
            if (!IsBtnPopupActive)
            {
                _buttonPopup.PostStateMachineEvent("up");
                IsBtnPopupActive = true;
            }
        }
        
        private void DisableButtonPopup()
        {
            if (IsBtnPopupActive)
            {
                _buttonPopup.PostStateMachineEvent("dis");
                IsBtnPopupActive = false;
            }
        }

        /// <summary>
        /// Only UpEvent counts, so the popup opens once per tap, on release, and never while the
        /// button is disabled.
        /// </summary>
        protected virtual void OnPopupButtonClicked(WidgetNode button, Evtero.Events.AbstractTouchEvent e)
        {
            if (e is Evtero.Events.UpEvent && IsBtnPopupActive)
            {
                new DispatchEventCommand(GameEnvironment.SlotEventDispatcher, new SimpleEventWithId("ShowStartBetChoosePopupEvent")).Execute();
            }
        }

        private void OnStartFreeSpins(Machines.Networking.Model.SpinResponseEx obj)
        {
            BetSelectionIndicatorPanel.PostStateMachineEvent("fs");
        }

        private void OnStopFreeSpins(Machines.Networking.Model.SpinResponseEx obj)
        {
            BetSelectionIndicatorPanel.PostStateMachineEvent("default");
        }

        /// <summary>
        /// The two handled events return false directly and skip base.HandleEvent; all other events
        /// go to the base.
        /// </summary>
        protected override bool HandleEvent(Core.Controllers.Infra.Events.IEvent e)
        {
            if (SimpleEventWithId.IsSimpleEvent(e, "EnableInfoButtonId"))
            {
                EnableBtnPopupOnStopRegularReels();
                return false;
            }
            
            if (e is ReelActions.ReelsActionStartEvent)
            {
                DisableButtonPopup();
                return false;
            }

            return base.HandleEvent(e);
        }
    }
}
