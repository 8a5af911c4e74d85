/*
 * Shows one collectible set as a scroll-list item, with its image, an owned-of-total card count,
 * an ace marker and, for branded sets in later albums, a badge image. InitializeComponents
 * resolves the scene children by id. The constructor then attaches a web image under the set
 * container and wires the icon click. SetData fills the view from a SetViewModel and keeps that
 * model so clicks can be forwarded to it. The SetIcon_ methods push named events into the icon
 * button's state machine.
 */
using System;
using System.Linq;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.UI.ModelView;
using SYDENOR.Common.UI.ModelView.V3;
using BRITEVEX.Shared.Collectibles.ViewModel;
using BRITEVEX.SlotoCards.API.Model;
using Evtero.Components;
using Evtero.Content;
using Evtero.Events;
using Evtero.MVC;
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;

namespace BRITEVEX.Shared.Collectibles.UI.Set  
{
    using Event = Evtero.Events.Event;

    [SceneResource("SlotoCards/Album/sceneSlotoCardsAlbumItem.object")]
    public class SetsListItem : ScrollItemNode, IDataView<SetViewModel>
    {
        private readonly WebImageNode _webImageControl;
        private readonly WebImageLoader _webImageLoader;
        private readonly SlotoCardsUrlResolver _slotoCardsUrlResolver;
      
        private WebImageNode _brandedBadgeImage;
        private SetViewModel _setViewModel;
        private string _brandedBadgeUrl;
        
        #region Designer generated fields

        public ButtonNode _setIcon;  //Generator: Fallback_fields
        public BitmapTextNode _testCounter;  //Generator: Fallback_fields
        public ControlNode _aceIndication;  //Generator: Fallback_fields
        public ControlNode _cardNumber;  //Generator: Fallback_fields
        public ControlNode _wildIndication;  //Generator: Fallback_fields
        public ColorCorrectionNode _setContainer;  //Generator: Fallback_fields
        public BitmapTextNode _cardNumbers;  //Generator: Fallback_fields
        #endregion

        /// <summary>
        /// The body uses _setContainer and _setIcon, so InitializeComponents must have assigned
        /// them before the body runs.
        /// </summary>
        public SetsListItem(AbstractNode sceneObject, IHierarchicContentManager contentManager, WebImageLoader webImageLoader, SlotoCardsUrlResolver slotoCardsUrlResolver) : base(sceneObject, contentManager)
        {
            _webImageLoader = webImageLoader;
            _slotoCardsUrlResolver = slotoCardsUrlResolver;
            _webImageControl = new WebImageNode(sceneObject.Game, webImageLoader);
            _setContainer.AddChild(_webImageControl);
            _setIcon.Clicked += new Action(this.OnSetIconClicked);
        }
        
        /// <summary>
        /// Forwards the click to the view model stored by the most recent SetData call.
        /// </summary>
        private void OnSetIconClicked()
        {
            _setViewModel.Clicked();
        }

        public void SetData(SetViewModel setViewModel, int tag)
        {
            var setModel = setViewModel.Model;
            // Shows owned over total: a CardsAvailableCount of 3 with 9 cards gives "3/9".
            _cardNumbers.TextLineRenderer.Text = string.Format("{0}/{1}", setModel.CardsAvailableCount, setModel.Cards.Length);
            _webImageControl.Url = _slotoCardsUrlResolver.GetImageUrlWithMobileUrlPostfix(setModel.ImageUrlTemplate);
            // The ace marker is visible only if at least one card in the set reports
            // IsAvailableAceWithGames.
            _aceIndication.Hidden = !setViewModel.Model.Cards.Any<CardModel>((Func<CardModel, bool>) (card => card.IsAvailableAceWithGames));
            // The badge URL must be stored before UpdateBranded runs, because UpdateBranded reads
            // it from _brandedBadgeUrl and not from the model.
            UpdateBrandedBadge(setModel.BrandedBadgeUrl);
            UpdateBranded(setViewModel);
            _setViewModel = setViewModel;
        }

        /// <summary>
        /// Only records the URL; nothing is displayed until UpdateBranded copies it onto the badge
        /// image.
        /// </summary>
        public void UpdateBrandedBadge(string url)
        {
            _brandedBadgeUrl = url;
        }

        private void UpdateBranded(SetViewModel setViewModel)
        {
            // The badge shows only for branded sets whose AlbumId is at least
            // FirstCollection.SecondAlbumId. For example, if SecondAlbumId were 2, a branded set
            // in album 1 would keep the indicator hidden.
            if (!setViewModel.Model.IsBranded || setViewModel.Model.AlbumId < CollectiblesSettings.FirstCollection.SecondAlbumId)
            {
                _wildIndication.Hidden = true;
                return;
            }
            _wildIndication.Hidden = false;
            CreateBrandedBadge();
            _brandedBadgeImage.Url = _brandedBadgeUrl;
        }

        /// <summary>
        /// Creates the badge image the first time it is needed and reuses it afterwards, so
        /// repeated SetData calls do not add more children to the wild indication node.
        /// </summary>
        private void CreateBrandedBadge()
        {
            if (_brandedBadgeImage != null)
            {
                return;
            }
            _brandedBadgeImage = new WebImageNode((_wildIndication.Game), _webImageLoader, isRounded: true);
            _wildIndication.AddChild(_brandedBadgeImage);
        }

        public void SetIcon_NoSoundHover()
        {
            _setIcon.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }

        public void SetIcon_YesSoundHover()
        {
            _setIcon.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }

        public void SetIcon_Up()
        {
            _setIcon.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        protected override void InitializeComponents()
        {
            _setIcon = _sceneObject.FindById<ButtonNode>("SetIcon");
            _testCounter = _sceneObject.FindById<BitmapTextNode>("testCounter");
            _aceIndication = _sceneObject.FindById<ControlNode>("AceIndication");
            _cardNumber = _sceneObject.FindById<ControlNode>("CardNumber");
            _wildIndication = _sceneObject.FindById<ControlNode>("wildIndication");
            // SetContainer and CardNumbers are searched under their parent nodes, so those parents
            // must be assigned first, which the order here ensures.
            _setContainer = _setIcon.FindById<ColorCorrectionNode>("SetContainer");
            _cardNumbers = _cardNumber.FindById<BitmapTextNode>("CardNumbers");
            base.InitializeComponents();
        }
    }
}
