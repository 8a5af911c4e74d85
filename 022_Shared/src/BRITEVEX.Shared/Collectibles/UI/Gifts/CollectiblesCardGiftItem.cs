/*
 * Renders one collectible-card gift row in a scrolling gift list and turns its three buttons into
 * actions on the bound model. The constructor wires the button clicks. InitializeComponents binds
 * the scene nodes. SetData stores the model and picks a button layout and text from its collect
 * state. Each click handler passes a GiftButtonRole to the model through FireProcess, and the two
 * collect handlers first mark the model collected.
 */
using ContentSystem.Scenes;

using Messaging.Microservices.GameCenter.Model.CollectibleCardSets;

using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.MVC;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Utils;

using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using SYDENOR.Common.UI.ModelView.V3;

using BRITEVEX.CommonViews.Scroll;
using BRITEVEX.Shared.Collectibles.Model;
using BRITEVEX.Shared.Gifts.Model.ListItems;

using BRITEVEX.TextResources;

namespace BRITEVEX.Shared.Collectibles.UI.Gifts
{
	[SceneResource("Popups/GiftsFriends/sceneCollectCards.object", ScreenConstructor.SharedCM, SceneVersion.Hd)]
	public class CollectiblesCardGiftItem : ScrollItemNode, IDataView<CollectiblesCardGiftModel>
	{
		/// <summary>
		/// Subscribes to button fields that InitializeComponents assigns, so those fields must
		/// already be set when this body runs after base construction.
		/// </summary>
		public CollectiblesCardGiftItem(AbstractNode rootNode, IHierarchicContentManager contentManager)
			: base(rootNode, contentManager)
		{
			_addToAlbumBtn.Clicked += CollectClicked;
			_showMeBtn.Clicked += ShowMeClicked;
			_goToAlbumBtn.Clicked += GoToAlbumClicked;
		}

		/// <summary>
		/// Keeps the model for the click handlers, which read _model, so SetData has to run before
		/// any button is pressed. A count above 1 selects the plural string and 1 or 0 selects the
		/// singular one. For example, CardsCount 3 gives the Several or ReceivedSeveral text
		/// formatted with 3.
		/// </summary>
		public void SetData(CollectiblesCardGiftModel model, int tag)
		{
			_model = model;
			if (model.CollectedState == FriendGiftCollectState.Collected)
			{
				// Collected gifts show only the show-me layout and the card total; the sender name
				// and received text are left as they were.
				Buttons_ShowMeOnly();
				_cardsAmountTxt.TextLineRenderer.Text = string.Format(_model.CardsCount > 1 ? AppResources.GCP_CollectCards_Several : AppResources.GCP_CollectCards_Single, _model.CardsCount);
			}
			else
			{
				Buttons_Default();
				_userNameTxt.SetTrimmedText(model.SenderName);
				_sendCardsTxt.TextBlockRenderer.Text = string.Format(_model.CardsCount > 1 ? AppResources.GCP_CollectCards_ReceivedSeveral : AppResources.GCP_CollectCards_ReceivedSingle, _model.CardsCount);
			}
		}

		/// <summary>
		/// The state is set before FireProcess, so whatever handles the Collect role already sees
		/// the gift as collected.
		/// </summary>
		private void CollectClicked()
		{
			_model.CollectedState = FriendGiftCollectState.Collected;
			_model.FireProcess(GiftButtonRole.Collect);
		}

		private void ShowMeClicked()
		{
			_model.CollectedState = FriendGiftCollectState.Collected;
			_model.FireProcess(GiftButtonRole.CollectAndShow);
		}

		/// <summary>
		/// Leaves CollectedState unchanged, unlike the two collect handlers.
		/// </summary>
		private void GoToAlbumClicked()
		{
			_model.FireProcess(GiftButtonRole.GoToAlbum);
		}

		#region Components
		public ControlNode _buttons;
		public ButtonNode _addToAlbumBtn;
		public TtfTextNode _userNameTxt;
		public MultilineBitmapTextNode _sendCardsTxt;
		public ButtonNode _showMeBtn;
		public ButtonNode _goToAlbumBtn;
		public BitmapTextNode _cardsAmountTxt;

		/// <summary>
		/// Layout changes are named state-machine events posted to the buttons node, and each event
		/// name must match a state in the scene.
		/// </summary>
		public void Buttons_Default()
		{
			_buttons.PostStateMachineEvent("default");
		}

		public void Buttons_ShowMeOnly()
		{
			_buttons.PostStateMachineEvent("ShowMeOnly");
		}

		public void AddToAlbumBtn_NoSoundHover()
		{
			_addToAlbumBtn.PostStateMachineEvent("noSoundHover");
		}

		public void AddToAlbumBtn_YesSoundHover()
		{
			_addToAlbumBtn.PostStateMachineEvent("yesSoundHover");
		}

		public void AddToAlbumBtn_Up()
		{
			_addToAlbumBtn.PostStateMachineEvent("up");
		}

		public void ShowMeBtn_NoSoundHover()
		{
			_showMeBtn.PostStateMachineEvent("noSoundHover");
		}

		public void ShowMeBtn_YesSoundHover()
		{
			_showMeBtn.PostStateMachineEvent("yesSoundHover");
		}

		public void ShowMeBtn_Up()
		{
			_showMeBtn.PostStateMachineEvent("up");
		}

		public void GoToAlbumBtn_NoSoundHover()
		{
			_goToAlbumBtn.PostStateMachineEvent("noSoundHover");
		}

		public void GoToAlbumBtn_YesSoundHover()
		{
			_goToAlbumBtn.PostStateMachineEvent("yesSoundHover");
		}

		public void GoToAlbumBtn_Up()
		{
			_goToAlbumBtn.PostStateMachineEvent("up");
		}

		/// <summary>
		/// Every control is looked up under the buttons node, so that node is found first;
		/// base.InitializeComponents runs only after all fields are set.
		/// </summary>
		protected override void InitializeComponents()
		{
			_buttons = _sceneObject.FindById<ControlNode>("buttons");
			_addToAlbumBtn = _buttons.FindById<ButtonNode>("AddToAlbumBtn");
			_userNameTxt = _buttons.FindById<TtfTextNode>("UserNameTxt");
			_sendCardsTxt = _buttons.FindById<MultilineBitmapTextNode>("SendCardsTxt");
			_showMeBtn = _buttons.FindById<ButtonNode>("ShowMeBtn");
			_goToAlbumBtn = _buttons.FindById<ButtonNode>("GoToAlbumBtn");
			_cardsAmountTxt = _buttons.FindById<BitmapTextNode>("CardsAmountTxt");

			base.InitializeComponents();
		}
		#endregion

		#region Private members

		private CollectiblesCardGiftModel _model;
		#endregion
	}
}
