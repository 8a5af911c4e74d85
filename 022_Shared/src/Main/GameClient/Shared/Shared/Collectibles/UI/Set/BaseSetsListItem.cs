/*
 * Builds list entries for a collectibles set album. The abstract base puts a web image node into
 * the container the subclass supplies and hooks the icon click to the stored view model. On
 * SetData it refreshes the image, the card count text and the indication from a SetViewModel.
 * PuzzleSetsListItem finds its nodes by id in a scene object and sends hover and up states to the
 * icon's state machine.
 */
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI.ModelView.V3;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI.Controls.V3.WebImageCachedNode;
using BRITEVEX.Shared.Collectibles.ViewModel;
using SceneResource = SYDENOR.Common.UI.SceneResourceAttribute;

namespace BRITEVEX.Shared.Collectibles.UI.Set
{
    public abstract class BaseSetsListItem : ScrollItemNode, SYDENOR.Common.UI.ModelView.IDataView<SetViewModel>
    {
        protected SetViewModel SetViewModel { get; private set; }
        public abstract ButtonNode SetIcon { get; }
        public abstract ColorCorrectionNode SetContainer { get; }
        public abstract BitmapTextNode CardNumbers { get; }
        private readonly WebImageLoader _webImageLoader;
        private readonly SlotoCardsUrlResolver _slotoCardsUrlResolver;
        private readonly WebImageCachedNode _webImageControl;

        /// <summary>
        /// SetContainer and SetIcon are read in this body, before any derived constructor body
        /// runs, so the nodes behind these properties must already exist at this point.
        /// </summary>
        protected BaseSetsListItem(AbstractNode node, IHierarchicContentManager contentManager, WebImageLoader webImageLoader, 
            SlotoCardsUrlResolver slotoCardsUrlResolver) : base(node, contentManager)
        {
            _webImageLoader = webImageLoader;
            _slotoCardsUrlResolver = slotoCardsUrlResolver;

            // The list item's own image is created with loadInQueue false, unlike the default of
            // true in CreateImageNode.
            _webImageControl = CreateImageNode(node.Game, false);
            SetContainer.AddChild(_webImageControl);
            SetIcon.Clicked += OnSetIconClicked;
        }
          
		public virtual void SetData(SetViewModel model, int tag) 
		{
			// Stored before the updates so that OnSetIconClicked forwards clicks to the most
			// recently bound model.
			SetViewModel = model;
			UpdateImage(model);
			UpdateCardNumbers(model);
			UpdateIndication(model);
		}

        protected void UpdateImage(SetViewModel model)
        {
	        // The URL comes from the model's image template, passed through the resolver with its
	        // mobile postfix.
	        var imagePath = _slotoCardsUrlResolver.GetImageUrlWithMobileUrlPostfix(model.Model.ImageUrlTemplate);
            _webImageControl.LoadAsync(imagePath, "SetsListItem");
        }

        protected void UpdateCardNumbers(SetViewModel model)
        {
            // Shows available cards over the set size; for example 3 available cards in a 9-card
            // set reads "3/9".
            CardNumbers.TextLineRenderer.Text = string.Format("{0}/{1}", model.Model.CardsAvailableCount, model.Model.Cards.Length);
        }

        /// <summary>
        /// Each subclass decides how the set's indication is shown.
        /// </summary>
        protected abstract void UpdateIndication(SetViewModel model);

        protected void OnSetIconClicked()
        {
            SetViewModel.Clicked();
        }

        protected WebImageCachedNode CreateImageNode(Evtero.Game game, bool loadInQueue = true)
        {
            return new WebImageCachedNode(game, _webImageLoader, loadInQueue);
        }
    }

    /// <summary>
    /// Names the scene object file this item is built from.
    /// </summary>
    [SceneResource("SlotoCards/Album/scenePuzzleCardsAlbumItem.object")]
    public class PuzzleSetsListItem : BaseSetsListItem
    {
        public ButtonNode _setIconPuzzle;
        public BitmapTextNode _testCounterPuzzle;
        public ControlNode _cardNumberPuzzle;
        public ControlNode _puzzleIndication;
        public ColorCorrectionNode _setContainer;
        public BitmapTextNode _cardNumbers;

        public override ButtonNode SetIcon => _setIconPuzzle;
        public override ColorCorrectionNode SetContainer => _setContainer;
        public override BitmapTextNode CardNumbers => _cardNumbers;

        public PuzzleSetsListItem(AbstractNode sceneObject, IHierarchicContentManager contentManager, 
            WebImageLoader webImageLoader, SlotoCardsUrlResolver slotoCardsUrlResolver) 
            : base(sceneObject, contentManager, webImageLoader, slotoCardsUrlResolver) { }

        protected override void UpdateIndication(SetViewModel model)
        {
            // Shown whatever the model holds.
            _puzzleIndication.Hidden = false;
        }

        /// <summary>
        /// The three methods below send string events to the icon button's state machine.
        /// </summary>
        public void SetIconPuzzle_NoSoundHover()
        {
            _setIconPuzzle.StateMachine.SendEvent(new Evtero.Events.ParamEvent<string>("noSoundHover"));
        }

        public void SetIconPuzzle_YesSoundHover()
        {
            _setIconPuzzle.StateMachine.SendEvent(new Evtero.Events.ParamEvent<string>("yesSoundHover"));
        }

        public void SetIconPuzzle_Up()
        {
            _setIconPuzzle.StateMachine.SendEvent(new Evtero.Events.ParamEvent<string>("up"));
        }

        protected override void InitializeComponents()
        {
            _setIconPuzzle = _sceneObject.FindById<ButtonNode>("SetIconPuzzle");
            _testCounterPuzzle = _sceneObject.FindById<BitmapTextNode>("testCounterPuzzle");
            _cardNumberPuzzle = _sceneObject.FindById<ControlNode>("CardNumberPuzzle");
            _puzzleIndication = _sceneObject.FindById<ControlNode>("PuzzleIndication");
            // SetContainer is looked up under the icon node and CardNumbers under the
            // CardNumberPuzzle node, so those parent lookups must come first.
            _setContainer = _setIconPuzzle.FindById<ColorCorrectionNode>("SetContainer");
            _cardNumbers = _cardNumberPuzzle.FindById<BitmapTextNode>("CardNumbers");

            // Called after every field is assigned.
            base.InitializeComponents();
        }
    }
}
