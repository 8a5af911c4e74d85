/*
 * Popup telling the player that something was already collected. InitializeComponents finds the
 * buttons and texts, and the constructor wires the close and OK buttons to close the popup with
 * Unit.Nothing and labels the OK button. The As* and WithText methods set the message line and
 * return the popup, so a call can be chained onto creation. When several setters are called, the
 * last one decides the text; the title text is found but never set here.
 */
using JetBrains.Annotations;
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.Gifts.View
{
	[UsedImplicitly]
	[SceneResource("Popups/LobbyPopups/sceneAlreadyCollectedPopup@.object")]
	public class AlreadyCollectedPopup : Popup<Unit>
	{
		protected Button _okBtn;
		protected TextSceneObject _line1Txt;
		protected TextSceneObject _titleTxt;
		protected Button _closeBtn;
		protected TextSceneObject _btnName;

		/// <summary>
		/// Relies on _closeBtn, _okBtn and _btnName already being found by InitializeComponents
		/// when this body runs.
		/// </summary>
		public AlreadyCollectedPopup([NotNull] SceneObject rootSceneObject)
			: base(rootSceneObject)
		{
			this.HandleCloseButton(_closeBtn);

			this._okBtn.Clicked += () => base.DoClose(Unit.Nothing);
			_btnName.Text = Resources.AppResources.Popups_btnName_Ok;
		}

		public AlreadyCollectedPopup AsGift()
		{
			this._line1Txt.Text = Resources.AppResources.Popups_line1Txt_sceneAlreadyCollectedPopup_GiftAlreadyCollected;
			return this;
		}

		public AlreadyCollectedPopup AsBonus()
		{
			this._line1Txt.Text = Resources.AppResources.Popups_sceneAlreadyCollectedPopup_line1Txt_BonusAlreadyCollected;
			return this;
		}

		public AlreadyCollectedPopup AsMegaBonus()
		{
			this._line1Txt.Text = Resources.AppResources.Popups_sceneAlreadyCollectedPopup_line1Txt_MegaBonusAlreadyCollected;
			return this;
		}

		public AlreadyCollectedPopup AsLottoBonus()
		{
			this._line1Txt.Text = Resources.AppResources.Popups_sceneAlreadyCollectedPopup_line1Txt_LotoBonusAlreadyCollected;
			return this;
		}

		public AlreadyCollectedPopup AsLuckySpin()
		{
			this._line1Txt.Text = Resources.AppResources.Popups_sceneAlreadyCollected_LuckySpin;
			return this;
		}

		public AlreadyCollectedPopup AsDrinksOnUs()
		{
			this._line1Txt.Text = BRITEVEX.TextResources.AppResources.Popups_sceneAlreadyCollected_DrinksOnUs;
			return this;
		}

	    public AlreadyCollectedPopup AsCoupons()
	    {
	        this._line1Txt.Text = Resources.AppResources.Popups_sceneAlreadyCollected_Coupons;
	        return this;
	    }

		/// <summary>
		/// Sets any message text, for cases without a preset resource string.
		/// </summary>
		public AlreadyCollectedPopup WithText(string text)
		{
			this._line1Txt.Text = text;
			return this;
		}

		protected override void InitializeComponents()
		{
			this._okBtn = _sceneObject.FindById<Button>(FastString.Make("OkBtn"));
			this._line1Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line1Txt"));
			this._titleTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("TitleTxt"));
			this._closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
			// Searched inside the OK button, so _okBtn must be assigned before this line.
			this._btnName = _okBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));

			base.InitializeComponents();
		}
	}
}
