/*
 * Lets the player apply to a card by holding it. On touch it minimizes the card and awaits the
 * view's spinner. If the hold was not released or cancelled during the spinner, it raises Apply
 * with the card id once. The _holdSource token source is the state shared by the touch-down and
 * touch-up handlers, so only one hold runs at a time.
 */
using System;
using System.Threading;
using JetBrains.Annotations;
using BRITEVEX.Presenters.Presenter;
using BRITEVEX.ShinyWand.Album.Model;
using BRITEVEX.SlotoCardsV2.API.Card;

namespace BRITEVEX.ShinyWand.View.ApplyScreen.Card
{
    [UsedImplicitly]
    public class ShinyWandApplyCardViewPresenter : PresenterBase<IShinyWandApplyCardView>
    {
        private const string SpecialCardType = "ACE";

        public event Action<int> Apply = a => { };

        private readonly IExternalCardViewManager _cardViewManager;
        private IExternalCardView _cardView;
        private CardConfig _card = CardConfig.Empty;
        private bool _canApply;
        private CancellationTokenSource _holdSource;

        public ShinyWandApplyCardViewPresenter(PresenterParameters parameters, IExternalCardViewManager cardViewManager)
            : base(parameters)
        {
            _cardViewManager = cardViewManager;
            View.Touched += OnTouched;
            View.TouchedUp += OnTouchedUp;
        }

        public void SetData(CardConfig card, bool transformed, bool buttonEnabled)
        {
            // The external card view is rebuilt only on the first call or when the card id
            // changes. Calling SetData again for the same card keeps the existing node.
            if (_cardView == null || _card.CardId != card.CardId)
            {
                _cardView?.Dispose();
                _cardView = _cardViewManager.CreateCardView();
                _cardViewManager.SetupCardView(_cardView, card.CardId, ExternalCardAvailability.Current, true);
                View.AddCardView(_cardView.RootNode);
            }

            _card = card;
            _canApply = buttonEnabled && !transformed;

            // A transformed card always shows as shiny, even if its type is "ace". The type check
            // ignores case.
            if (transformed)
            {
                View.MakeShiny();
            }
            else if (string.Equals(card.Type, SpecialCardType, StringComparison.OrdinalIgnoreCase))
            {
                View.MakeSpecial();
            }
            else
            {
                View.MakeRegular();
            }
        }

        private async void OnTouched()
        {
            if (!_canApply || _holdSource != null)
            {
                return;
            }

            var source = new CancellationTokenSource();
            _holdSource = source;
            View.Minimize();
            try
            {
                await View.RunSpinner(source.Token);
            }
            catch (OperationCanceledException)
            {
            }

            // Resets only if touch-up has not already cleared or replaced this source.
            if (ReferenceEquals(_holdSource, source))
            {
                _holdSource = null;
            }

            // If the hold was released early, or the presenter was disposed or disabled meanwhile,
            // stop without applying. Otherwise _canApply is cleared before Apply so a second hold
            // cannot apply again.
            if (source.IsCancellationRequested || IsDisposed || !_canApply)
            {
                return;
            }

            _canApply = false;
            View.Explode();
            Apply(_card.CardId);
        }

        private void OnTouchedUp()
        {
            var source = _holdSource;
            if (source == null)
            {
                return;
            }

            _holdSource = null;
            source.Cancel();
            View.StopSpinner();
        }

        protected override void OnViewDispose()
        {
            View.Touched -= OnTouched;
            View.TouchedUp -= OnTouchedUp;
            _holdSource?.Cancel();
            _cardView?.Dispose();
            base.OnViewDispose();
        }
    }
}
