/*
 * Drives the multiply-win card popup: a large picked card, a row of six history slots, and a
 * winner overlay. The constructor caches these scene objects and sizes each render target's
 * coordinate system to its own width and height. OnShow fills the history from the initial
 * response. Each win, lose or collect choice returns a sequence of actions: reveal the card and
 * refresh the history, then either play the winner overlay and re-enable the buttons or fade the
 * popup out.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Graphics;
using Evtero.Impl.Graphics;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using Evtero.Ext;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Shared.Common.Views.Overlays;
using Button = Evtero.SceneV2.Widgets.Button;
using Color = Evtero.Color;

namespace BRITEVEX.Machines.Slots.Games.Game28 {
    internal class FlamingoMultiplyWinPopup : MultiplyWinPopup {
        private const int CardHistoryLength = 6;
        private const string CardPrefix = "card_";
        private readonly SceneObject _card;
        /// <summary>
        /// Slot i holds the scene object "item" + i, whose "anim" state is replayed when its card
        /// changes.
        /// </summary>
        private readonly SceneObject[] _cards = new SceneObject[CardHistoryLength];
        private readonly SceneObject _pickedCard;
        /// <summary>
        /// Slot i holds the first child of render target "cards" + (i + 1), which shows that
        /// history card's face.
        /// </summary>
        private readonly SceneObject[] _pickedCardHistory = new SceneObject[CardHistoryLength];
        private readonly SceneObject _winner;

        public FlamingoMultiplyWinPopup(SceneObject rootSceneObject, MultiplyWinRequestorComponent requestor)
            : base(rootSceneObject, requestor) {
            _card = _sceneObject.BFSearch<SceneObject>("big_card");
            _winner = _sceneObject.BFSearch<SceneObject>("winner_popup");

            RenderTargetSceneObject rt = _sceneObject.BFSearch<RenderTargetSceneObject>("cards_all");
            ApplyRtFix(rt);
            _pickedCard = rt.GetFirstChild<SceneObject>();

            for (int i = 0; i < CardHistoryLength; i++) {
                _cards[i] = _sceneObject.BFSearch<SceneObject>("item" + i);

                rt = _sceneObject.BFSearch<RenderTargetSceneObject>("cards" + (i + 1));
                ApplyRtFix(rt);

                _pickedCardHistory[i] = rt.GetFirstChild<SceneObject>();
            }
        }

        private void ApplyRtFix(RenderTargetSceneObject rtso) {
            rtso.CoordinateSystem = new Rectangle(0, 0, rtso.Width, rtso.Height);
        }

        public override void OnShow() {
            base.OnShow();

            // Only the newest CardHistoryLength cards are shown. For 8 cards, begin is 2 and cards
            // 2..7 fill slots 0..5. With fewer than six cards, the slots after the last card are
            // left as they are.
            int[] cards = InitialResponse.CardsArray;

            int begin = cards.Length > CardHistoryLength ? cards.Length - CardHistoryLength : 0;
            for (int i = begin; i < cards.Length; i++) {
                string cardState = MapCardToState(cards[i]);
                SceneObject pickedCard = _pickedCardHistory[i - begin];
                SceneObject card = _cards[i - begin];

                // Resetting to "default" first lets the card state be posted again even when the
                // slot already shows that card.
                pickedCard.PostStateMachineEvent("default");
                pickedCard.PostStateMachineEvent(cardState);

                card.PostStateMachineEvent("anim");
            }
        }

        #region Implementation of MultiplyWinPopup

        /// <summary>
        /// The winner overlay stays for its own "anim" duration before everything is reset. Buttons
        /// go back to "up" only at the end, having been set to "dis" in PickCardAction.
        /// </summary>
        public override AbstractIntervalAction WinSelectAction(Button button, int buttonIndex, MultiplyWinResponse response) {
            return new SequenceAction(
                PickCardAction(response.CardsArray, response.Balance),
                new FuncAction(delegate { _winner.PostStateMachineEvent("anim"); }),
                new EmptyAction().WithDuration(_winner.FindStateDuration("anim")),
                new FuncAction(delegate { _winner.PostStateMachineEvent("default"); }),
                new FuncAction(delegate { _card.PostStateMachineEvent("default"); }),
                new FuncAction(delegate { PostButtonsState("up"); }));
        }

        /// <summary>
        /// After a 2000-long pause the popup fades out. The buttons are not re-enabled on this
        /// path.
        /// </summary>
        public override AbstractIntervalAction LoseSelectAction(Button button, int buttonIndex, MultiplyWinResponse response) {
            return new SequenceAction(
                PickCardAction(response.CardsArray, response.Balance),
                new EmptyAction().WithDuration(2000),
                ClosePopupAction());
        }

        public override AbstractIntervalAction CollectAction(MultiplyWinResponse response) {
            return new SequenceAction(
                ClosePopupAction());
        }

        /// <summary>
        /// The picked card's face is posted asynchronously while the big card animates. The bank
        /// text and history are updated only after the big card's "anim" duration has elapsed.
        /// </summary>
        private AbstractIntervalAction PickCardAction(int[] cards, double balance) {
            return new SequenceAction(
                new FuncAction(delegate { _pickedCard.PostStateMachineEvent("default"); }),
                new FuncAction(delegate { _pickedCard.PostStateMachineEventAsync(MapCardToState(GetLastCardId(cards))); }),
                new FuncAction(delegate { PostButtonsState("dis"); }),
                new FuncAction(delegate { _card.PostStateMachineEvent("anim"); }),
                new EmptyAction().WithDuration(_card.FindStateDuration("anim")),
                new FuncAction(() => UpdateBetText(balance)),
                UpdateCardHistoryAction(cards)
            );
        }

        /// <summary>
        /// Uses the same last-six window as OnShow. Every slot's steps are put flat into one
        /// parallel action, so the slots refresh together.
        /// </summary>
        private AbstractIntervalAction UpdateCardHistoryAction(int[] cards) {
            int begin = cards.Length > CardHistoryLength ? cards.Length - CardHistoryLength : 0;
            var actions = new List<AbstractIntervalAction>();

            for (int i = begin; i < cards.Length; i++) {
                string cardState = MapCardToState(cards[i]);
                SceneObject pickedCard = _pickedCardHistory[i - begin];
                SceneObject card = _cards[i - begin];

                actions.Add(new FuncAction(delegate { pickedCard.PostStateMachineEvent("default"); }));
                actions.Add(new FuncAction(delegate { pickedCard.PostStateMachineEvent(cardState); }));
                actions.Add(new FuncAction(delegate { card.PostStateMachineEvent("default"); }));
                actions.Add(new FuncAction(delegate { card.PostStateMachineEvent("anim"); }));
                actions.Add(new EmptyAction().WithDuration(card.FindStateDuration("anim")));
            }

            return new ParallelAction(actions);
        }

        private AbstractIntervalAction ClosePopupAction() {
            // The color modulation effect is installed when this method is called, which is while
            // the calling sequence is being built, not when the fade starts.
            _sceneObject.Effect = new ColorModulation(_sceneObject.RenderSupport);
            // Interpolates opacity from 255 to 0 over 1000, with each step written through
            // FadeOutInterpolation.
            return new InterpolateAction<byte>().WithParameters(1000, 255, 0, FadeOutInterpolation);
        }

        private byte FadeOutInterpolation(byte value1, byte value2, float amount) {
            // For example, at amount 0.5 from 255 to 0 the value is 127.5, which is cast to 127.
            var opacity = (byte)(value1 + (value2 - value1) * amount);

            Color c = _sceneObject.Model.Color;
            // Only the alpha changes; the model color's RGB is kept.
            _sceneObject.Model.Color = new Color(c.R, c.G, c.B, opacity);

            return opacity;
        }

        private int GetLastCardId(int[] cards) {
            // Expects at least one card; with an empty array the index is -1 and the access
            // throws.
            return cards[cards.Length - 1];
        }

        private string MapCardToState(int card) {
            // Card numbers are one-based and states are zero-based, so card 1 maps to "card_0".
            return CardPrefix + (card - 1);
        }

        /// <summary>
        /// The same state is applied to every choice button and the collect button.
        /// </summary>
        private void PostButtonsState(string state) {
            foreach (Button button in Buttons) {
                button.PostStateMachineEvent(state);
            }

            CollectButton.PostStateMachineEvent(state);
        }

        private void UpdateBetText(double balance) {
            SetBankText(balance);
            // For example, a balance of 50 with a Multiplier of 2 shows 100 as the multiply-to
            // amount.
            SetMultiplyToText(balance * Multiplier);
        }

        #endregion
    }
}
