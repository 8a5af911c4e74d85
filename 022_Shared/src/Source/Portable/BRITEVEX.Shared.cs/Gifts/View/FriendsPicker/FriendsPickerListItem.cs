/*
 * Renders one friend row in a scrollable picker: web-loaded avatar, first and last name, a
 * selection checkbox and an over-limit tooltip. SetData binds a FriendsPickerListModel, and clicks
 * push the checkbox state back to that model.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Graphics;
using Evtero.MVC;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls;
using SYDENOR.Common.UI.ModelView;
using BRITEVEX.Shared.Gifts.Model;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Shared.Gifts.View.FriendsPicker
{
	[SceneResource("Popups/sceneFriendPickerItem.object")]
	public class FriendsPickerListItem : ScrollSceneItem, IDataView<FriendsPickerListModel>
	{
		private readonly WebImageSceneObject _webImageControl;
		private FriendsPickerListModel _data;

		protected SceneObject _tooltip;
		protected SceneObject _textWidthHelper;
		protected TTFSceneObject _nameText1;
		protected TTFSceneObject _nameText2;
		protected CheckBox _addFriendCheckbox;
		protected SceneObject _userAva;
		protected MultilineTextSceneObject _tooltipTxt;
		protected SceneObject _defaultIcon;

		public FriendsPickerListItem(SceneObject sceneObject, WebImageLoader webImageLoader) : base(sceneObject)
		{
			// The constructor reads _userAva, the name texts and the checkbox directly, so
			// InitializeComponents must have found them first.
			var effect = MvcUtils.CreateMaskAndGlowEffect(sceneObject.ContentManager, sceneObject.Game);

			_webImageControl = new WebImageSceneObject(sceneObject.Game, webImageLoader)
			{
				Effect = effect
			};

			_webImageControl.Loaded += WebImageControlOnLoaded;

			_userAva.AddChild(_webImageControl);

			_nameText1.Text = string.Empty;
			_nameText2.Text = string.Empty;

			_addFriendCheckbox.Clicked += OnCheckboxClicked;
		}

		private void WebImageControlOnLoaded(bool isSuccess)
		{
			// A successful load hides the default icon, and a failed one shows it.
			_defaultIcon.Hidden = isSuccess;
		}

		void OnCheckboxClicked()
		{
			// Down holds the checkbox state after the click, which the bound model receives.
			_data.FireChecked(_addFriendCheckbox.Down);
		}

		public void SetData(FriendsPickerListModel model, int tag)
		{
			_data = model;
			var uri = model.GetAvatarUri(_userAva.Model.Size);
			// On rebind, the default icon is shown again when the avatar URL changes or no image
			// is loaded yet, until Loaded reports success.
			if (uri != _webImageControl.Url || _webImageControl.SpriteFrameSheet == null)
				_defaultIcon.Hidden = false;

			// Only over-limit rows hand their tooltip to the model; other rows set it to null, so
			// an earlier binding's tooltip is not left behind.
			if (model.IsOverLimit)
			{
				Tooltip_ShowElement();
				_data.TooltipUi = _tooltip;
			}
			else
			{
				Tooltip_HideElement();
				_data.TooltipUi = null;
			}

			_addFriendCheckbox.Down = model.IsChecked;

			// This runs after the check above, which compares against the previous URL.
			_webImageControl.Url = model.GetAvatarUri(_userAva.Model.Size);

			_nameText1.SetTrimmedText(model.FirstName);
			_nameText2.SetTrimmedText(model.LastName);
		}

		public void Tooltip_ShowElement()
		{
			_tooltip.StateMachine.PostEvent(new Evtero.Events.ParamEvent<FastString>("ShowElement"));
		}

		public void Tooltip_HideElement()
		{
			_tooltip.StateMachine.PostEvent(new Evtero.Events.ParamEvent<FastString>("HideElement"));
		}

		public void DefaultIcon_ShowWomanIcon()
		{
			_defaultIcon.StateMachine.PostEvent(new Evtero.Events.ParamEvent<FastString>("ShowWomanIcon"));
		}

		public void DefaultIcon_ShowManIcon()
		{
			_defaultIcon.StateMachine.PostEvent(new Evtero.Events.ParamEvent<FastString>("ShowManIcon"));
		}

		/// <summary>
		/// TooltipTxt is searched under Tooltip and DefaultIcon under UserAva, so those parents
		/// must be found first.
		/// </summary>
		protected override void InitializeComponents()
		{
			_tooltip = _sceneObject.FindById<SceneObject>("Tooltip");
			_textWidthHelper = _sceneObject.FindById<SceneObject>("TextWidthHelper");
			_nameText1 = _sceneObject.FindById<TTFSceneObject>("NameText1");
			_nameText2 = _sceneObject.FindById<TTFSceneObject>("NameText2");
			_addFriendCheckbox = _sceneObject.FindById<CheckBox>("AddFriendCheckbox");
			_userAva = _sceneObject.FindById<SceneObject>("UserAva");
			_tooltipTxt = _tooltip.FindById<MultilineTextSceneObject>("TooltipTxt");
			_defaultIcon = _userAva.FindById<SceneObject>("DefaultIcon");

			base.InitializeComponents();
		}
	}
}
