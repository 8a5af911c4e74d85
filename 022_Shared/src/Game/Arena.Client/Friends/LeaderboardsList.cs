/*
 * Binds one leaderboard row to a LeaderboardListItemModel. InitializeComponents finds the child
 * scene objects by id, the constructor attaches a masked web image to the avatar holder, and
 * SetData fills in the name, level, avatar URL and place each time the row gets a model. Visual
 * states are switched by posting named events to each scene object's state machine, so the event
 * strings must match states defined in the scene resource. The default avatar icon is shown on
 * every SetData call and is hidden again only when the web image reports a successful load.
 */
using JetBrains.Annotations;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.MVC;
using Evtero.Scene;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls;
using SYDENOR.Common.UI.ModelView;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Friends
{
	[UsedImplicitly]
	[SceneResource("Popups/GiftsFriends/scene.Friends.Leader.Item.object")]
	public class LeadersListItem : ScrollSceneItem, IDataView<LeaderboardListItemModel>, IScrollItem
	{
		/// <summary>
		/// Avatar image placed under _userAva; its Loaded callback decides whether the default icon
		/// stays visible.
		/// </summary>
		private readonly WebImageSceneObject _webImageControl;
		protected SceneObject _textWidthHelper;
		protected TTFSceneObject _nameText;
		protected TextSceneObject _levelText;
		protected SceneObject _placeNumber;
		protected SceneObject _userAva;
		protected SceneObject _selectionBg;
		protected SceneObject _line;
		protected TextSceneObject _numberText;
		protected TextSceneObject _placeNumberText;
		protected SceneObject _defaultIcon;
		/// <summary>
		/// The body uses _userAva, so InitializeComponents must already have set that field when
		/// the body runs; with a null holder, AddChild would throw.
		/// </summary>
		public LeadersListItem([NotNull] SceneObject sceneObject, WebImageLoader webImageLoader) : base(sceneObject)
		{
			var effect = MvcUtils.CreateMaskAndGlowEffect(sceneObject.ContentManager, sceneObject.Game);
			this._webImageControl = new WebImageSceneObject(sceneObject.Game, webImageLoader, true);
			this._webImageControl.Effect = effect;
			this._userAva.AddChild(this._webImageControl);
			this._webImageControl.Loaded += WebImageControlOnLoaded;
		}

		/// <summary>
		/// On a failed load the default icon stays visible, because SetData unhid it before
		/// changing the URL.
		/// </summary>
		private void WebImageControlOnLoaded(bool isSuccess)
		{
			this._defaultIcon.Hidden = isSuccess;
		}

		public void SetData([NotNull] LeaderboardListItemModel model, int tag)
		{
			// Reset before the URL is set, so an icon hidden by an earlier successful load shows
			// again until the new image loads.
			_defaultIcon.Hidden = false;

			// Requests the avatar at the size of the holder's model.
			_webImageControl.Url = model.GetAvatarUri(_userAva.Model.Size);

			_nameText.SetTrimmedText(model.FirstName);
			_levelText.Text = string.Format(BRITEVEX.Shared.Resources.AppResources.Popups_Gift_scene_Friends_Leader_Item__levelText_Level, model.Level);


			if (model.IsMe)
			{
				SelectionBg_ShowElement();
			}
			else
			{
				SelectionBg_HideElement();
			}

			// Places 1 to 3 use dedicated states. Any other value, including 0 or a negative
			// number, shows the text instead; for example, place 7 gives "7.".
			switch (model.Place)
			{
				case 1:
					PlaceNumber_ShowFirstPlace();
					break;

				case 2:
					PlaceNumber_ShowSecondPlace();
					break;

				case 3:
					PlaceNumber_ShowThirdPlace();
					break;

				default:
					PlaceNumber_ShowPlaceNumberText();
					_placeNumberText.Text = model.Place + ".";
					break;
			}


			// The divider is hidden only under the row flagged as the last place.
			if (!model.IsLastPlace)
			{
				Line_Show();
			}
			else
			{
				Line_Hide();
			}
		}

		public void PlaceNumber_ShowThirdPlace()
		{
			this._placeNumber.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowThirdPlace"));
		}

		public void PlaceNumber_ShowFirstPlace()
		{
			this._placeNumber.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowFirstPlace"));
		}

		public void PlaceNumber_ShowAnotherPlace()
		{
			this._placeNumber.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowAnotherPlace"));
		}

		public void PlaceNumber_ShowPlaceNumberText()
		{
			this._placeNumber.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowPlaceNumberText"));
		}

		public void PlaceNumber_ShowSecondPlace()
		{
			this._placeNumber.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowSecondPlace"));
		}

		public void DefaultIcon_ShowWomanIcon()
		{
			this._defaultIcon.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowWomanIcon"));
		}

		public void DefaultIcon_ShowManIcon()
		{
			this._defaultIcon.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowManIcon"));
		}

		public void SelectionBg_ShowElement()
		{
			this._selectionBg.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowElement"));
		}

		public void SelectionBg_HideElement()
		{
			this._selectionBg.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"HideElement"));
		}

		public void Line_Hide()
		{
			this._line.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"hide"));
		}

		public void Line_Show()
		{
			this._line.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"show"));
		}

		/// <summary>
		/// Children of _placeNumber and _userAva are searched inside those objects, so the parents
		/// must be found first; base.InitializeComponents runs last, after every field is set.
		/// </summary>
		protected override void InitializeComponents()
		{
			this._textWidthHelper = this._sceneObject.FindById<SceneObject>(FastString.Make("TextWidthHelper"));
			this._nameText = this._sceneObject.FindById<TTFSceneObject>(FastString.Make("NameText"));
			this._levelText = this._sceneObject.FindById<TextSceneObject>(FastString.Make("LevelText"));
			this._placeNumber = this._sceneObject.FindById<SceneObject>(FastString.Make("PlaceNumber"));
			this._userAva = this._sceneObject.FindById<SceneObject>(FastString.Make("UserAva"));
			this._selectionBg = this._sceneObject.FindById<SceneObject>(FastString.Make("SelectionBg"));
			this._line = this._sceneObject.FindById<SceneObject>(FastString.Make("Line"));

			this._numberText = this._placeNumber.FindById<TextSceneObject>(FastString.Make("NumberText"));
			this._placeNumberText = this._placeNumber.FindById<TextSceneObject>(FastString.Make("PlaceNumberText"));

			this._defaultIcon = this._userAva.FindById<SceneObject>(FastString.Make("DefaultIcon"));

			base.InitializeComponents();
		}
	}
}
