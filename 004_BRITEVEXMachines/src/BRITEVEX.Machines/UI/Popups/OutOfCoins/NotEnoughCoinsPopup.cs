/*
 * Popup shown when the balance cannot cover the bet. It offers to buy coins or to close. The buy
 * button closes the popup with BuyCoins, and the close button goes through the base class's
 * HandleCloseButton. Both title lines and the button label are set once, in the constructor.
 */
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Machines.UI.Popups.OutOfCoins
{
	[SceneResource("Popups/SlotPopups/sceneNotEnoughCoinsPopup@.object", ScreenConstructor.SimpleControl)]
	public class NotEnoughCoinsPopup : Popup<OutOfCoinsResult>
	{
		#region Fields
		protected TextSceneObject _title1Txt;

		protected TextSceneObject _title2Txt;

		protected TextSceneObject _line2Txt;

		protected Button _buyCoinsBtn;

		protected SceneObject _ring;

		protected Button _closeBtn;

		protected TextSceneObject _btnName;

		#endregion
		#region Constructors
		public NotEnoughCoinsPopup(SceneObject rootSceneObject) : base(rootSceneObject)
		{
			// These assignments read fields that are set only in InitializeComponents, so those
			// lookups must already have run.
			HandleCloseButton(_closeBtn);
			_buyCoinsBtn.Clicked += () => DoClose(OutOfCoinsResult.BuyCoins);
			// The button label reuses the string resource keyed under the out-of-coins popup.
			_btnName.Text = AppResources.Popups_sceneOutOfCoinsPopup_btnName_BuyCoins;
			_title1Txt.Text = AppResources.Popups_sceneNotEnoughCoinsPopup__title1Txt_YouDontHaveEnough;
			_title2Txt.Text = AppResources.Popups_sceneNotEnoughCoinsPopup__title2Txt_CoinsForThisBet;

		}

		#endregion

		protected override void InitializeComponents()
		{
			_title1Txt = _sceneObject.FindById<TextSceneObject>("Title1Txt");
			_title2Txt = _sceneObject.FindById<TextSceneObject>("Title2Txt");
			_line2Txt = _sceneObject.FindById<TextSceneObject>("Line2Txt");
			_buyCoinsBtn = _sceneObject.FindById<Button>("BuyCoinsBtn");
			_ring = _sceneObject.FindById<SceneObject>("ring");
			_closeBtn = _sceneObject.FindById<Button>("CloseBtn");
			// BtnName is searched inside the buy button, not under the root scene.
			_btnName = _buyCoinsBtn.FindById<TextSceneObject>("BtnName");
			base.InitializeComponents();
		}
	}
}
