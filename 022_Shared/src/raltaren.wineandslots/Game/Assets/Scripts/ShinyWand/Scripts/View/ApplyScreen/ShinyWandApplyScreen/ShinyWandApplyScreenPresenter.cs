/*
 * Drives the screen where the player applies a wand to cards, showing one set of the current album
 * per page. The constructor builds one child presenter per card view, plus header, wand and
 * indication presenters. SetData stores the album state and picks a starting set only while none
 * is chosen yet. UpdateData pushes that state to the background, the card slots, the child
 * presenters, the page arrows and the close button, and it runs again on every page change. Card
 * Apply events and the view's Opened event are passed on to subscribers as Apply and PopupShown.
 */
using System;
using System.Linq;
using Linq.Extras;
using Evtero.Content.Paths;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.Utils;
using BRITEVEX.Presenters.Presenter;
using BRITEVEX.ShinyWand.Album.Model;
using BRITEVEX.ShinyWand.Api.Model;
using BRITEVEX.ShinyWand.Assets;
using BRITEVEX.ShinyWand.View.ApplyScreen.Card;
using BRITEVEX.ShinyWand.View.ToolTip;
using BRITEVEX.ShinyWand.View.ToolTip.Card;
using BRITEVEX.ShinyWand.View.Transformation;
using BRITEVEX.SlotoCardsV2.API.Card;

namespace BRITEVEX.ShinyWand.View.ApplyScreen
{
    public class ShinyWandApplyScreenPresenter : PresenterBase<IShinyWandApplyScreen>
    {
        /// <summary>
        /// CardsAmount only sets the starting capacity of the presenter list. The real slot count
        /// is the number of card views passed in screenParams.Cards.
        /// </summary>
        public const int CardsAmount = 10;
        public event Action<int>   Apply = (a) => {};
        public event Action PopupShown = () => {};

        private readonly ShinyWandApplyCardViewPresenter[]                     _cardPresenters;
        private readonly Header.ShinyWandApplyScreenHeaderPresenter            _headerPresenter;
        private readonly Wand.ShinyWandViewPresenter                           _wandPresenter;
        private readonly Indication.ShinyWandIndicationPresenter               _iconPresenter;
        private readonly ShinyWandImagesProvider                           _imagesProvider;

        /// <summary>
        /// Empty marks that no set has been chosen yet. SetData compares against it by reference
        /// and picks a starting set only then, so later refreshes keep the page the player is on.
        /// </summary>
        private SetConfig                       _currentSetConfig          = SetConfig.Empty;
        private ShinyWandAlbumsInfoModel       _albumInfo                 = ShinyWandAlbumsInfoModel.Empty;
        private AlbumStateAndConfig               _albumStateAndConfig       = AlbumStateAndConfig.Empty;
        private int[]                             _transformedCards          = new int[0];
        private bool                                _closeButtonDisabled;

        public ShinyWandApplyScreenPresenter(PresenterParameters parameters, ShinyWandApplyScreenParameters screenParams, IPresenterFactory presenterFactory)
            : base(parameters)
        {
            _imagesProvider = screenParams.ImagesProvider;
            _cardPresenters  = CreateCardPresenters(screenParams, presenterFactory);
            _headerPresenter = presenterFactory.CreateWithParam<Header.ShinyWandApplyScreenHeaderPresenter, Header.IShinyWandApplyScreenHeader, ShinyWandImagesProvider>(View, screenParams.ImagesProvider);
            _wandPresenter   = presenterFactory.Create<Wand.ShinyWandViewPresenter, Wand.IShinyWandView>(View);
            _iconPresenter   = presenterFactory.Create<Indication.ShinyWandIndicationPresenter, Indication.IShinyWandIndication>(View);

            View.Opened         += OnOpened;
            View.ChangePage += OnChangePage;
        }

        private ShinyWandAlbumInfoModel CurrentAlbum
        {
            // Matches the album id from the config against the album infos and falls back to the
            // Empty model, so callers never receive null.
            get { return _albumInfo.Albums.FirstOrDefault(a => a.AlbumId == _albumStateAndConfig.Config.AlbumId) ?? ShinyWandAlbumInfoModel.Empty; }
        }

        private ShinyWandApplyCardViewPresenter[] CreateCardPresenters(ShinyWandApplyScreenParameters screenParams, IPresenterFactory presenterFactory)
        {
            int               cardIdx        = 0;
            var presenters = new System.Collections.Generic.List<ShinyWandApplyCardViewPresenter>(CardsAmount);
            foreach (var cardView in screenParams.Cards)
            {
                // Each card presenter's Apply is routed through OnApply. The same running index
                // registers the view, so slot idx in the view matches _cardPresenters[idx] in
                // SetCards.
                var p = presenterFactory.CreateWithParam<ShinyWandApplyCardViewPresenter, ShinyWandApplyCardView, IExternalCardViewManager>(cardView, screenParams.ExternalCardViewManager);
                p.Apply               += OnApply;

                presenters.Add(p);

                View.AddCard(cardIdx, cardView);
                cardIdx++;
            }
            return presenters.ToArray();
        }

        private void OnApply(int cardId)
        {
            Apply.Invoke(cardId);
        }

        private void OnOpened()
        {
            View.ShowFade();
            PopupShown.Invoke();
        }

        private void OnChangePage(ShinyWandPageDirection direction)
        {
            // newIdx stays 0 when the current set is not among the available sets, so a page
            // change then jumps to the first set.
            int newIdx = 0;

            var sets   = GetAvailableSets();
            if (sets.Length == 0)
            {
                return;
            }

            // The index is clamped at both ends, so paging never wraps. With 3 sets and the
            // current one at index 2, Next gives Min(2, 3) = 2 and the page stays put; Prev at
            // index 0 gives Max(0, -1) = 0.
            for (int i = 0; i < sets.Length; i++)
            {
                if (sets[i].SetId == _currentSetConfig.SetId)
                {
                    if (direction == ShinyWandPageDirection.Prev)
                    {
                        newIdx = Math.Max(0, i - 1);
                    }
                    else
                    {
                        newIdx = Math.Min(sets.Length - 1, i + 1);
                    }
                }
            }

            _currentSetConfig = sets[newIdx];
            UpdateData();
        }

        private SetConfig[] GetAvailableSets()
        {
            var album      = CurrentAlbum;
            // When the album lists set ids, only config sets with those ids are offered, in config
            // order. An empty id list makes every set in the config available.
            if (album.SetIds.Length > 0)
            {
                return _albumStateAndConfig.Config.Sets.Where(set => album.SetIds.Contains(set.SetId)).ToArray();
            }
            return _albumStateAndConfig.Config.Sets.ToArray();
        }

        public void SetData(ShinyWandAlbumsInfoModel albumInfo, AlbumStateAndConfig albumStateAndConfig, int[] transformedCards, int setId, bool closeButtonDisabled)
        {
            _albumInfo = albumInfo;
            _albumStateAndConfig = albumStateAndConfig;
            _transformedCards = transformedCards;
            _closeButtonDisabled = closeButtonDisabled;
            // setId is honoured only while no set is chosen. Once a set is chosen, later SetData
            // calls keep the current page and only refresh its contents.
            if (ReferenceEquals(_currentSetConfig, SetConfig.Empty))
            {
                DefineCurrentSet(setId);
            }

            UpdateData();
        }

        private void DefineCurrentSet(int setId)
        {
            var availableSets      = GetAvailableSets();

            // A setId of 0 or less requests no particular set, so the choice is left to the
            // fallback below.
            if (setId > 0)
            {
                _currentSetConfig = availableSets.FirstOrDefault(set => set.SetId == setId) ?? SetConfig.Empty;
            }

            var album            = CurrentAlbum;
            var firstCardAlbum   = _currentSetConfig.Cards.FirstOrDefault(c => album.CardIds.Contains(c.CardId));
            // The requested set is kept only if at least one of its cards is listed in the album.
            // Otherwise the first available set holding such a card is taken, then the first
            // available set, then Empty when there are no sets.
            if (ReferenceEquals(_currentSetConfig,SetConfig.Empty) || firstCardAlbum == null)
            {
                _currentSetConfig = availableSets.FirstOrDefault(set => set.Cards.Any(c => album.CardIds.Contains(c.CardId))) ?? availableSets.FirstOrDefault(SetConfig.Empty);
            }
        }

        private void UpdateData()
        {
            // The arrows and close button are refreshed last, after the current set and the child
            // presenters have their data.
            SetBackground(_currentSetConfig);
            SetCards(_albumInfo, _albumStateAndConfig.Config, _currentSetConfig);

            _headerPresenter.SetData(_albumStateAndConfig, _currentSetConfig);
            _wandPresenter.SetData(_albumInfo);
            _iconPresenter.SetData(_albumInfo);

            UpdateArrowsState();
            UpdateCloseButton();
        }

        private void SetBackground(SetConfig currentSetConfig)
        {
            ImageStreamNode imageStream;
            // When the provider has no image for the set's URL, the previous background stays on
            // screen.
            if (_imagesProvider.TryGet(currentSetConfig.BackgroundUrl, out imageStream))
            {
                View.SetBackground(imageStream);
            }
        }

        private void SetCards(ShinyWandAlbumsInfoModel albumInfo, AlbumConfig albumConfig, SetConfig currentSet)
        {
            for (var idx = 0; idx < _cardPresenters.Length; idx++)
            {
                // Slot idx shows the set's card at the same position, and only slots that have a
                // card get new data.
                var card            = currentSet.Cards.Length > idx ? currentSet.Cards[idx] : null;

                if (card != null)
                {
                    var transformed     = _transformedCards.Contains(card.CardId);
                    var anyFromAlbum    = albumInfo.Albums.Any(a => a.AlbumId == albumConfig.AlbumId && a.CardIds.Contains(card.CardId));

                    // A card is faded only when it is neither transformed nor listed in the
                    // current album. For example, a transformed card that is not in the album is
                    // unfaded, but its button stays disabled, because the button needs an album
                    // card and at least one wand.
                    View.ChangeCardFade(idx, !(transformed || anyFromAlbum));

                    var buttonEnabled     = (anyFromAlbum && albumInfo.HasWands);
                    _cardPresenters[idx].SetData(card, transformed, buttonEnabled);
                }
            }
        }

        private void UpdateArrowsState()
        {
            var sets            = GetAvailableSets();
            // The left arrow is disabled on the first set and the right arrow on the last, so with
            // a single set both are disabled.
            var currentSetIndex = sets.IndexOf(_currentSetConfig);

            View.SetLeftArrowDisableState(currentSetIndex == 0);
            View.SetRightArrowDisableState(currentSetIndex == sets.Length - 1);
        }

        private void UpdateCloseButton()
        {
            View.SetCloseButtonDisableState(_closeButtonDisabled);
        }

        protected override void OnViewDispose()
        {
            View.Opened  -= OnOpened;
            View.ChangePage -= OnChangePage;

            // The card presenters are unhooked as well, matching the Apply subscriptions added in
            // CreateCardPresenters.
            _cardPresenters.Each(p =>
                                 {
                                     p.Apply -= OnApply;
                                 });

            base.OnViewDispose();
        }
    }
}
