/*
 * Shows a popup whose result is a LucyGiftIntroPopupResult. Clicking the collect button closes it
 * with Collect, and the close button goes to HandleCloseButton. WithName fills the greeting and
 * returns the same popup so calls can be chained. InitializeComponents finds the name field, three
 * text fields and both buttons by id; the button label is looked up inside the collect button, so
 * the collect button must be assigned first.
 */
using SYDENOR.Common.UI;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using BRITEVEX.Shared.Resources;
using Evtero;

namespace BRITEVEX.Shared.Gifts.View
{
	[SceneResource("Popups/GiftsFriends/GiftsLucy/sceneLusy@.object")]
	public class LucyGiftIntroPopup : Popup<LucyGiftIntroPopupResult>
	{
		protected TTFSceneObject _nameText;

		protected TextSceneObject _t1;
		protected TextSceneObject _t2;
		protected TextSceneObject _t3;

		protected Button _collectBtn;
		protected Button _closeBtn;
		protected TextSceneObject _btnName;

		public LucyGiftIntroPopup(SceneObject rootSceneObject) : base(rootSceneObject)
		{
			HandleCloseButton(_closeBtn);
            _collectBtn.Clicked += () => DoClose(LucyGiftIntroPopupResult.Collect);
		}

		public LucyGiftIntroPopup WithName(string firstName)
		{
			// A null, empty or whitespace name falls back to the plain greeting; any other value
			// is formatted into the name template.
			if (string.IsNullOrWhiteSpace(firstName))
				_nameText.Text = AppResources.Popups_title_Hi;
			else
				_nameText.Text = string.Format(AppResources.Popups_title_Hi_NameTemplate, firstName);

			return this;
		}

		protected override void InitializeComponents()
		{
			_nameText = _sceneObject.FindById<TTFSceneObject>(FastString.Make("NameText"));
			_t1 = _sceneObject.FindById<TextSceneObject>(FastString.Make("t1"));
			_t2 = _sceneObject.FindById<TextSceneObject>(FastString.Make("t2"));
			_t3 = _sceneObject.FindById<TextSceneObject>(FastString.Make("t3"));

			_collectBtn = _sceneObject.FindById<Button>(FastString.Make("CollectBtn"));
			_closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
			_btnName = _collectBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));

			base.InitializeComponents();
		}
	}
}
