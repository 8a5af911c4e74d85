/*
 * Tells the player they are out of coins. Buy closes the popup with BuyCoins, and the close button
 * uses the shared close handling. InitializeComponents finds the scene nodes by id before the
 * constructor sets the title, sets the button label and wires the buy button.
 */
namespace BRITEVEX.Machines.UI.Popups.OutOfCoins
{
	using Evtero;
	using Evtero.Scene;
	using Evtero.SceneV2.Widgets;
	using SYDENOR.Common.UI;
	using BRITEVEX.Machines;
	using BRITEVEX.Shared.Resources;
	
	[SceneResource( "Popups/SlotPopups/sceneOutOfCoinsPopup@.object", ScreenConstructor.SceneObject )]
	public class OutOfCoinsPopup:Popup<OutOfCoinsResult>
	{
		protected TextSceneObject _line2Txt;
		protected TextSceneObject _line1Txt;
		protected TextSceneObject _titleTxt;
		protected Button _buyCoinsBtn;
		protected Button _closeBtn;
		protected TextSceneObject _btnName;
		
		public OutOfCoinsPopup( SceneObject rootSceneObject ) : base( rootSceneObject )
		{
			HandleCloseButton( _closeBtn );
			// Only the buy path sets a result here; the result from the close button comes from
			// HandleCloseButton.
			_buyCoinsBtn.Clicked += () => base.DoClose( OutOfCoinsResult.BuyCoins );
			
			_btnName.Text = AppResources.Popups_sceneOutOfCoinsPopup_btnName_BuyCoins;
			_titleTxt.Text = AppResources.Popups_sceneOutOfCoinsPopup_titleTxt_YouAreOutOfCoins;
		}
		
		protected override void InitializeComponents()
		{
			_line2Txt = _sceneObject.FindById<TextSceneObject>( "Line2Txt" );
			_line1Txt = _sceneObject.FindById<TextSceneObject>( "Line1Txt" );
			_titleTxt = _sceneObject.FindById<TextSceneObject>( "TitleTxt" );
			_buyCoinsBtn = _sceneObject.FindById<Button>( "BuyCoinsBtn" );
			_closeBtn = _sceneObject.FindById<Button>( "CloseBtn" );
			// Looked up under the buy button, so it relies on _buyCoinsBtn being resolved one line
			// earlier.
			_btnName = _buyCoinsBtn.FindById<TextSceneObject>( "BtnName" );
			
			base.InitializeComponents();
		}
	}
}
