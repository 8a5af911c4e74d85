/*
 * Builds a puzzle card display on a PuzzleCardViewContent scene control and fills it from a card
 * view model. The constructor creates the content and places two web-image nodes in it: one in the
 * normal icon container and one in the disabled icon container. SetData chooses a branch from the
 * model's availability. An available card loads the puzzle image URL into the normal node and sets
 * the new badge, and an absent card loads the small absent image into the disabled node; each
 * branch hides the other node. The header flag is kept in a field, so SetData applies it again
 * after every data change.
 */
using System;
using SYDENOR.Common.View;
using Evtero.Components;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;
using BRITEVEX.Shared.Collectibles.ViewModel;
using Evtero.Scene.V3;
using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.Shared.Collectibles.UI.Card
{
    public class PuzzleCardView
    {
        public event Action CardClicked;
        public event Action CardCanceledTouch;
        public bool IsGoldenBonusIndicationEnabled { get; set; }

        private readonly PuzzleCardViewContent _content;
        private readonly SlotoCardsUrlResolver _slotoCardsUrlResolver;
        private readonly WebImageNode _webImageSceneObject;
        private readonly WebImageNode _webImageDisabledSceneObject;
        private UIFactory _uiFactory;

        private bool _backgroundActive;

        /// <summary>
        /// Each web-image node is built with the Game of the container it is added to, so it draws
        /// inside that scene slot.
        /// </summary>
        public PuzzleCardView(UIFactory uiFactory, WebImageLoader webImageLoader, SlotoCardsUrlResolver slotoCardsUrlResolver)
        {
            _uiFactory = uiFactory;
            _slotoCardsUrlResolver = slotoCardsUrlResolver;
            _content = _uiFactory.CreateAndInitialize<PuzzleCardViewContent>();
            _webImageSceneObject = new WebImageNode(_content.IconContainer.Game, webImageLoader, true);
            _webImageDisabledSceneObject = new WebImageNode(_content.IconContainerDisabled.Game, webImageLoader, true);
            _content.IconContainer.AddChild(_webImageSceneObject);
            _content.IconContainerDisabled.AddChild(_webImageDisabledSceneObject);
        }

        public GameComponent View => _content;

        /// <summary>
        /// Stores the flag and applies it at once; SetData applies the stored value again later.
        /// </summary>
        public void SetHeaderActive(bool value)
        {
            _backgroundActive = value;
            UpdateCardBackgroundState();
        }

        public void SetActive(bool active)
        {
            _content.Hidden = !active;
        }

        /// <summary>
        /// The model is unwrapped to its CardModel, and the availability and background steps
        /// always run in this order.
        /// </summary>
        public void SetData(CardViewModel model)
        {
            CardModel cardModel = model != null ? model.Model : null;
            UpdateAvailability(cardModel);
            UpdateCardBackgroundState();
        }

        /// <summary>
        /// True posts the scene's ShowBackground event and false posts HideBackground.
        /// </summary>
        private void UpdateCardBackgroundState()
        {
            _content.ShowBackground(_backgroundActive);
        }

        /// <summary>
        /// Only this branch touches the new badge, so an absent card keeps whatever badge state it
        /// had before.
        /// </summary>
        private void SetAvailableCard(CardModel cardModel)
        {
            UpdateBadgeForAvailableCard(cardModel);

            _webImageSceneObject.Url = _slotoCardsUrlResolver.GetPuzzleImageUrl(cardModel.ImageUrl);
            _webImageSceneObject.Hidden = false;
            _webImageDisabledSceneObject.Hidden = true;
        }

        private void SetAbsentCard(CardModel cardModel)
        {
            _webImageDisabledSceneObject.Url = _slotoCardsUrlResolver.GetSmallAbsentImageUrl(cardModel.ImageUrl);
            _webImageSceneObject.Hidden = true;
            _webImageDisabledSceneObject.Hidden = false;
        }

        /// <summary>
        /// Example: IsAvailable true shows the puzzle image and hides the disabled one. IsAvailable
        /// false does the reverse with the small absent image.
        /// </summary>
        private void UpdateAvailability(CardModel cardModel)
        {
            if (cardModel.IsAvailable)
            {
                SetAvailableCard(cardModel);
                return;
            }

            SetAbsentCard(cardModel);
        }

        /// <summary>
        /// Shows the badge only for a single new copy. Count 1 with IsNew true shows it, while
        /// Count 2 with IsNew true or Count 1 with IsNew false hides it.
        /// </summary>
        private void UpdateBadgeForAvailableCard(CardModel cardModel)
        {
            if (cardModel.Count == 1 && cardModel.IsNew)
            {
                _content.NewBadge_ShowNewBadge();
            }
            else
            {
                _content.NewBadge_HideNewBadge();
            }
        }
    }
}
