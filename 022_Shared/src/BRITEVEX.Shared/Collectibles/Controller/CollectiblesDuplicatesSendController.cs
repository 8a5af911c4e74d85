/*
 * Lets the player choose up to five duplicate cards to send. On start it loads the given albums,
 * collects tradable cards held more than once, and cancels if there are none. It preselects the
 * requested card if it is one of them, then shows a popup whose clicks toggle selection. The
 * controller completes with the chosen cards only if the popup completes with at least one
 * selected. After each await it stops when the controller is no longer alive.
 */
using System.Collections.Generic;
using System.Linq;
using SYDENOR.Common.View;
using BRITEVEX.Shared.Collectibles.UI.Duplicates;
using BRITEVEX.Shared.Collectibles.ViewModel;
using BRITEVEX.SlotoCards.API.Model;
using BRITEVEX.SlotoCards.API.Service;

namespace BRITEVEX.Shared.Collectibles.Controller
{
    public class CollectiblesDuplicatesSendController : SYDENOR.Common.Controllers.Infra.UIControllerWithResultBase<CardModel[]>
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger(nameof(CollectiblesDuplicatesSendController));

        /// <summary>
        /// Cap on the selection list. A click beyond it shows a tooltip instead of selecting.
        /// </summary>
        private const int MaxSelectedCards = 5;

        private readonly Parameters _parameters;
        private readonly ICollectiblesAlbumService _albumService;
        private readonly List<CardModel> _selectedCards = new List<CardModel>();
        private CollectiblesDuplicatesSendPopup _popup;

        public CollectiblesDuplicatesSendController(Parameters parameters, ICollectiblesAlbumService albumService,
            IUIFactory uiFactory, IOverlayFactory overlayFactory)
            : base(uiFactory, overlayFactory)
        {
            _parameters = parameters;
            _albumService = albumService;
        }

        public class Parameters
        {
            public readonly int[] AlbumIds;
            public readonly int SelectedCardId;

            public Parameters(int[] albumIds, int selectedCardId)
            {
                // Null album ids become an empty array, so later logging and loading never see
                // null.
                AlbumIds = albumIds ?? new int[0];
                SelectedCardId = selectedCardId;
            }
        }

        protected override void OnInitialize()
        {
        }

        protected override async void OnStart()
        {
            var albums = await _albumService.GetAlbumsWithCache(_parameters.AlbumIds, SlotoCardModelFullness.Full);
            // The controller may have been stopped while albums loaded. Going on would touch a
            // dead UI.
            if (!IsControllerAlive)
            {
                return;
            }

            // Null albums are skipped. A card counts as a duplicate only when it is tradable and
            // its count is above 1.
            var duplicates = (albums ?? new AlbumModel[0])
                .Where(album => album != null)
                .SelectMany(album => album.Sets)
                .SelectMany(set => set.Cards)
                .Where(card => card.IsTradable && card.Count > 1)
                .ToList();
            if (duplicates.Count == 0)
            {
                Log.Info("No duplicate cards to send in albums " + string.Join(",", _parameters.AlbumIds));
                Cancel();
                return;
            }

            // The requested card is preselected only if it is one of the duplicates. An id of a
            // single or untradable card selects nothing.
            var preselectedCard = duplicates.FirstOrDefault(card => card.Id == _parameters.SelectedCardId);
            if (preselectedCard != null)
            {
                _selectedCards.Add(preselectedCard);
            }

            _popup = await UIFactory.CreateAndInitializeAsync<CollectiblesDuplicatesSendPopup>(StopToken);
            if (!IsControllerAlive)
            {
                // A popup created after the controller died is disposed here, because nothing else
                // would show or own it.
                _popup?.Dispose();
                return;
            }

            _popup.WithCards(duplicates, preselectedCard);
            // The send button starts enabled only when a card was preselected.
            _popup.UpdateSendButtonState(_selectedCards.Count > 0);
            _popup.CardClicked += OnCardClicked;

            var result = await ShowPopup(_popup);
            if (!IsControllerAlive)
            {
                return;
            }

            // Closing the popup in any non-completed way cancels, even with cards selected.
            if (result.IsCompleted && _selectedCards.Count > 0)
            {
                Complete(_selectedCards.ToArray());
            }
            else
            {
                Cancel();
            }
        }

        private void OnCardClicked(CardCheckViewModel card)
        {
            if (card.IsSelected)
            {
                card.IsSelected = false;
                // Removal is by card id, so every list entry with that id is removed.
                _selectedCards.RemoveAll(selected => selected.Id == card.Model.Id);
                _popup.RemoveCardFromSelection(card);
            }
            else if (_selectedCards.Count >= MaxSelectedCards)
            {
                // At five selected, a sixth click changes nothing. It returns before the scroll
                // refresh and the button update.
                _popup.ShowLimitTooltip();
                return;
            }
            else
            {
                card.IsSelected = true;
                _selectedCards.Add(card.Model);
                _popup.AppendCardToSelection(card);
            }

            _popup.RefreshScroll();
            _popup.UpdateSendButtonState(_selectedCards.Count > 0);
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            // The popup may be null if the controller stopped before it was created.
            if (_popup != null)
            {
                _popup.CardClicked -= OnCardClicked;
            }
        }
    }
}
