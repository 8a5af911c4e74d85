/*
 * Drives a row of free-spin mode buttons that also act as bet-range shortcuts. A click redraws the
 * row and lowers the total bet to the bet for that button. Bet-range index events also redraw the
 * row, but show the server's free spin mode while the next spin is free. The _interactable flag
 * gates both the row and the info button, which sends the event that opens the bet-choice popup.
 * The flag is cleared when a spin, autospins or free spins start, and set again on a stop unless
 * free spins or autospins continue.
 */
using Core.Controllers.Infra.Events;
using Linq.Extras;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Utils;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.AnimationPlayer.Contracts;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.SlotEventDispatcher.EventData;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Components.FreeSpinMode
{
    internal class FreeSpinModeBetSelectionComponent : SlotComponentBase
    {
        #region private
        private readonly IChannelControllable _animationPlayer;
        private readonly IBetRange _betRange;
        private readonly IBalanceProvider _balanceProvider;
        private readonly BetCalculator _betCalculator;
        private Evtero.Scene.V3.Widgets.WidgetNode[] _buttons;
        private ControlNode _freeSpinModePanel;
        private ButtonNode _betPopupButton;
        private SoundPlayerNode _pickSound;
        /// <summary>
        /// The last bet range index received by event. OnStopFreeSpins restores it once free spins
        /// end.
        /// </summary>
        private int _betRangeSelectedIndex;
        /// <summary>
        /// The index the row currently shows. Starting at -1 makes the first
        /// UpdateFreeSpinModePanel call always draw.
        /// </summary>
        private int _previousSelectedIndex = -1;
        private bool _interactable = true;
        #endregion

        #region IComponent implementation ... 
        public FreeSpinModeBetSelectionComponent(IBetRange betRange, IBalanceProvider balanceProvider,
            BetCalculator betCalculator, AnimationPlayerComponent animationPlayerComponent)
        {
            _betRange = betRange;
            _balanceProvider = balanceProvider;
            _betCalculator = betCalculator;
            _animationPlayer = animationPlayerComponent.AnimationPlayer;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _betPopupButton = GameEnvironment.RootScene.BfSearch<ButtonNode>("btn_info");
            _freeSpinModePanel = GameEnvironment.RootScene.BfSearch<ControlNode>("fs_mode_panel");
            // Takes the first SoundPlayerNode under sound_pick. First throws if there is none.
            _pickSound = GameEnvironment.RootScene.FindById<AbstractNode>("sound_pick").FindByType<SoundPlayerNode>().First();
            _buttons = GameEnvironment.RootScene.GetAllChildByPattern<Evtero.Scene.V3.Widgets.WidgetNode>("fs_mode_{0}").ToArrayOrSelf();
            // Click handlers are attached once, at initialization. The other handlers are attached
            // in OnStart and detached in OnStop.
            _buttons.SubscribeAllButtonsOnClick(OnClick);
        }

        protected override void OnStart()
        {
            base.OnStart();
            _betPopupButton.TouchEvent += OnPopupButtonClicked;
            // The start of a spin request and the start of autospins share OnStartSpin. The reel
            // stop and the end of autospins share OnStopSpin.
            StateMachine.BeginMakeRequest.Entering += OnStartSpin;
            StateMachine.Stop.Exited += OnStopSpin;
            GameEnvironment.SlotState.StartFreeSpins += OnStartFreeSpins;
            GameEnvironment.SlotState.StopFreeSpins += OnStopFreeSpins;
            GameEnvironment.SlotState.StartAutospins += OnStartSpin;
            GameEnvironment.SlotState.StopAutospins += OnStopSpin;
        }

        protected override void OnStop()
        {
            _betPopupButton.TouchEvent -= OnPopupButtonClicked;
            StateMachine.BeginMakeRequest.Entering -= OnStartSpin;
            StateMachine.Stop.Exited -= OnStopSpin;
            GameEnvironment.SlotState.StartFreeSpins -= OnStartFreeSpins;
            GameEnvironment.SlotState.StopFreeSpins -= OnStopFreeSpins;
            GameEnvironment.SlotState.StartAutospins -= OnStartSpin;
            GameEnvironment.SlotState.StopAutospins -= OnStopSpin;
            base.OnStop();
        }
        #endregion

        #region EventBusEventHandler ... 
        protected override bool HandleEvent(IEvent e)
        {
            if (e.IsMatch(new SimpleEventWithId(Events.InitBetRangeSelectedIndexEvent)) ||
                e.IsMatch(new SimpleEventWithId(Events.BetRangeSelectedIndexChangedEvent)))
            {
                var changedEvent = (SimpleEventWithId)e;
                // Both event kinds are cast on the assumption that they carry an IntEventData
                // holding the bet range index.
                _betRangeSelectedIndex = ((IntEventData)changedEvent.Data).Value;
                // While a free spin is pending, the row shows FreeSpinModeId. The range index is
                // still stored for OnStopFreeSpins.
                UpdateFreeSpinModePanel(
                    CurrentResponse.Spin.NextSpinWillBeFreeSpin ?
                        CurrentResponse.FreeSpinModeId : _betRangeSelectedIndex);
                // Returns false without calling base.HandleEvent.
                return false;
            }

            return base.HandleEvent(e);
        }

        #endregion

        #region Event handlers ...
        private void OnPopupButtonClicked(WidgetNode button, Evtero.Events.AbstractTouchEvent e)
        {
            // Reacts only to UpEvent, so the event is sent on release.
            // ShowStartBetChoosePopupEvent is the id that the popup component's HandleEvent
            // answers.
            if (e is Evtero.Events.UpEvent && _interactable)
            {
                new DispatchEventCommand(
                    GameEnvironment.SlotEventDispatcher,
                    new SimpleEventWithId("ShowStartBetChoosePopupEvent")).Execute();
            }
        }

        private void OnStartSpin()
        {
            _interactable = false;
            _animationPlayer.PlayInTemporaryChannel(new ParallelInterval(
                new ChangeStateAction("dis", () => _freeSpinModePanel.StateMachine),
                new ChangeStateAction("dis", () => _betPopupButton.StateMachine)));
        }

        private void OnStopSpin()
        {
            // Input stays disabled while the next spin is free or autospins continue. A later stop
            // brings it back.
            if (CurrentResponse.Spin.NextSpinWillBeFreeSpin || GameEnvironment.SlotState.IsAutospins)
            {
                return;
            }

            _interactable = true;
            _animationPlayer.PlayInTemporaryChannel(new ParallelInterval(
                new ChangeStateAction("default", () => _freeSpinModePanel.StateMachine),
                new ChangeStateAction("up", () => _betPopupButton.StateMachine)));
        }

        private void OnStartFreeSpins(SpinResponseEx response)
        {
            OnStartSpin();
        }

        private void OnStopFreeSpins(SpinResponseEx response)
        {
            // After free spins, the row may still show the free spin mode. It is redrawn only when
            // the stored bet index differs from what is on screen.
            if (_betRangeSelectedIndex != _previousSelectedIndex)
            {
                UpdateFreeSpinModePanel(_betRangeSelectedIndex);
            }
            OnStopSpin();
        }

        private void OnClick(WidgetNode button, Evtero.Events.AbstractTouchEvent e)
        {
            // Mode buttons react to TouchEvent, while the info button reacts to UpEvent.
            if (e is Evtero.Events.TouchEvent && _interactable)
            {
                var buttonIndex = _buttons.IndexOf(button);
                UpdateFreeSpinModePanel(buttonIndex, true);
                _betCalculator.ChangeTotalBetLowerOrEqualThen(
                    GetTotalBet(buttonIndex), true);
            }
        }
        #endregion

        #region Service Methods ...
        private double GetTotalBet(int selectedButtonIndex)
        {
            // Button 0 with a balance below the range minimum uses a bet derived from the balance.
            // Every other case indexes BetRangeInfos by button position, so it needs at least as
            // many entries as there are buttons.
            if (selectedButtonIndex == 0
                && _balanceProvider.Balance.DisplayBalance < _betRange.MinBetRange)
            {
                return _betCalculator.GetLowerOrEqualTotalBetThen(
                    _balanceProvider.Balance.DisplayBalance);
            }
            return _betRange.BetRangeInfos[selectedButtonIndex];
        }

        private void UpdateFreeSpinModePanel(int index, bool playSound = false)
        {
            // Example with five buttons and index 2: all buttons get "up", buttons 0 and 1 get
            // "on", and button 2 gets "show". Calling again with the same index returns here, so
            // the sound does not replay.
            if (_previousSelectedIndex == index)
            {
                return;
            }

            _previousSelectedIndex = index;
            var animBuilder = ParallelActionBuilder.CreateActionBuilder();
            foreach (var button in _buttons)
            {
                animBuilder.Add(new ChangeStateAction("up", () => button.StateMachine));
            }

            for (var buttonIndex = 0; buttonIndex < index;  buttonIndex ++)
            {
                // A for-loop variable is shared across the lambdas, so each one needs its own
                // copy. A foreach variable is fresh on every iteration, so button above needs no
                // copy.
                var buttonIndexCopy = buttonIndex;
                animBuilder.Add(new ChangeStateAction("on", () => _buttons[buttonIndexCopy].StateMachine));
            }
            animBuilder.Add(new ChangeStateAction("show", () => _buttons[index].StateMachine));

            if (playSound)
            {
                // The stop action is queued before the play action, so a repeated pick starts the
                // sound again.
                animBuilder.Add(new StopSoundAction(_pickSound));
                animBuilder.Add(new PlaySoundAction(_pickSound));
            }

            _animationPlayer.PlayInTemporaryChannel(animBuilder.Build());
        }
        #endregion
    }
}
