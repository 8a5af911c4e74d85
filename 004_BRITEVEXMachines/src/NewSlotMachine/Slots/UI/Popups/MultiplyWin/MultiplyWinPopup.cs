/*
 * Shows a bank and the win it would become under a multiplier, and lets the player pick a choice
 * button or collect. Every pick or collect goes through the requestor and then plays an
 * overridable action before the popup updates or closes. A pick whose returned balance is below
 * 0.01 is a loss and closes with 0. A collect closes with the current Bank. Actions run one at a
 * time on a single ActionActivator and are awaited through a task that CloseToken can cancel.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;

namespace BRITEVEX.Machines.UI.Popups
{
    [MachinesSceneResource("popups/double/scene.object")]
    public class MultiplyWinPopup : SYDENOR.Common.UI.Popup<double>
    {
        private readonly TextSceneObject _bankText;
        private readonly TextSceneObject _multiplyToText;
        /// <summary>
        /// Holds the activator of the action currently playing. ActivatorTask replaces it and
        /// Dispose ends it.
        /// </summary>
        private ActionActivator _activator;

        public MultiplyWinRequestorComponent Requestor { get; private set; }
        public MultiplyWinResponse InitialResponse { get; private set; }
        public Button CollectButton { get; private set; }
        public Button[] Buttons { get; private set; }
        public double Bank { get; protected set; }
        public int Multiplier { get; protected set; }

        public MultiplyWinPopup(SceneObject rootSceneObject, MultiplyWinRequestorComponent requestor) : base(rootSceneObject)
        {
            Requestor = requestor;
            CollectButton = _sceneObject.BFSearch<Button>("collect_btn");
            CollectButton.Clicked += CollectButtonClicked;

            _bankText = _sceneObject.BFSearch<TextSceneObject>("bank_txt");
            _multiplyToText = _sceneObject.BFSearch<TextSceneObject>("totalwin_txt");

            // Scans btn_0, btn_1 and so on, stopping at the first name not found. With btn_0 to
            // btn_2 present and btn_3 absent, three buttons are used, and any later button after a
            // gap is ignored.
            var buttonCounter = 0;

            var buttons = new List<Button>();

            while (true)
            {
                // buttonIndex is declared inside the loop, so each click lambda captures its own
                // index rather than the shared counter.
                var buttonIndex = buttonCounter++;
                var button = _sceneObject.BFSearch<Button>("btn_" + buttonIndex);

                if (button == null)
                {
                    break;
                }

                button.Clicked += () => MultiplySelectionClicked(button, buttonIndex);

                buttons.Add(button);
            }

            Buttons = buttons.ToArray();
        }

        public override void OnShow()
        {
            SetBankText(Bank);
            // With a bank of 50 and a multiplier of 2, the second text shows 100.
            SetMultiplyToText(Bank * Multiplier);
        }

        public virtual MultiplyWinPopup SetInitialResponse(MultiplyWinResponse response)
        {
            InitialResponse = response;
            return this;
        }

        public virtual MultiplyWinPopup SetBank(double bank)
        {
            Bank = bank;
            return this;
        }

        public virtual MultiplyWinPopup SetMultiplier(int multiplier)
        {
            Multiplier = multiplier;
            return this;
        }

        protected virtual int GetUserSelection(int buttonIndex)
        {
            // The selection sent to the server is 1-based: btn_0 sends 1 and btn_2 sends 3.
            return buttonIndex + 1;
        }

        private async void MultiplySelectionClicked(Button button, int buttonIndex)
        {
            var userSelection = GetUserSelection(buttonIndex);

            // A null response leaves the bank and the buttons as they were, so the player can pick
            // again.
            var response = await Requestor.DoNextRequest(userSelection);

            if (response == null)
            {
                return;
            }

            // A balance under 0.01 counts as a loss, so tiny leftover amounts do not keep the game
            // going.
            if (response.Balance < 0.01)
            {
                DisableButtons();

                try
                {
                    // The popup closes with 0 only after the lose action finishes. If the popup
                    // closes first, the cancellation is swallowed and DoClose is skipped.
                    await ActivatorTask(LoseSelectAction(button, buttonIndex, response))
                   .WithCancellation(CloseToken);
                    DoClose(0);
                    return;
                }
                catch (OperationCanceledException)
                {
                    // ignored
                    return;
                }
            }

            // Bank is updated before the win action so that WinSelectAction shows the new amount.
            // The buttons stay touchable on this path.
            Bank = response.Balance;

            try
            {
                await ActivatorTask(WinSelectAction(button, buttonIndex, response))
                    .WithCancellation(CloseToken);
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
        }

        private Task<Unit> ActivatorTask(AbstractIntervalAction action)
        {
            // Ends any running activator first so that two actions never drive the scene at once.
            StopActionActivator();

            _activator = new ActionActivator(_sceneObject.FramePulse);
            var completionSource = new TaskCompletionSource<Unit>();

            // The FuncAction runs after the given action inside the sequence, so the returned task
            // completes only when that action has finished.
            _activator.Action = new SequenceAction(action, new FuncAction(() => completionSource.SetResult(Unit.Nothing), true));
            _activator.Start();

            return completionSource.Task;
        }

        protected virtual void SetBankText(double bank)
        {
            _bankText.Text = bank.ToCommaSeparatedStringWithFractional();
        }

        protected virtual void SetMultiplyToText(double balance)
        {
            _multiplyToText.Text = balance.ToCommaSeparatedStringWithFractional();
        }

        protected override void OnBackButton()
        {
            // The back button does not close the popup itself. It bubbles a BackToArenaEvent from
            // the requestor.
            Requestor.DispatchBubblingEvent(BackToArenaEvent.Default);
        }

        /// <summary>
        /// The base versions return EmptyAction, so the sequence and its task complete at once.
        /// Overrides can return animations to be awaited.
        /// </summary>
        public virtual AbstractIntervalAction WinSelectAction(Button button, int buttonIndex, MultiplyWinResponse response)
        {
            SetBankText(Bank);
            SetMultiplyToText(Bank * Multiplier);
            return new EmptyAction();
        }

        public virtual AbstractIntervalAction LoseSelectAction(Button button, int buttonIndex, MultiplyWinResponse response)
        {
            return new EmptyAction();
        }

        public virtual AbstractIntervalAction CollectAction(MultiplyWinResponse response)
        {
            return new EmptyAction();
        }

        private async void CollectButtonClicked()
        {
            // All buttons are disabled while the collect request runs, and they are re-enabled
            // only if it returns null.
            DisableButtons();
            var response = await Requestor.DoCollectRequest();

            if (response == null)
            {
                EnableButtons();
                return;
            }

            try
            {
                await ActivatorTask(CollectAction(response))
                    .WithCancellation(CloseToken);
                // Closes with the current Bank, which the popup component dispatches as the win
                // amount.
                DoClose(Bank);
            }
            catch (OperationCanceledException)
            {
                // ignore
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The activator is ended before the base dispose so that no action keeps running on a
            // disposed scene.
            StopActionActivator();
            base.Dispose(disposing);

            if (disposing)
            {
                ContentManager.UnLoad();
            }
        }

        private void StopActionActivator()
        {
            if (_activator != null && _activator.Action != null)
            {
                _activator.End();
            }
        }

        private void DisableButtons()
        {
            foreach (var bts in Buttons)
            {
                bts.IsTouchable = false;
            }

            CollectButton.IsTouchable = false;
        }

        private void EnableButtons()
        {
            foreach (var bts in Buttons)
            {
                bts.IsTouchable = true;
            }

            CollectButton.IsTouchable = true;
        }
    }
}
