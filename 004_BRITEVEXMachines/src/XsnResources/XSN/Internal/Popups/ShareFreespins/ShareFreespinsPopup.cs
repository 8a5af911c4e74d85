/*
 * Offers to share a free-spins win. The share button closes the popup with CloseAndShare, and the
 * close button is handed to the shared close handling. InitializeComponents resolves the scene
 * nodes by id, and the constructor then sets the title, sets the button label and wires the
 * buttons.
 */
namespace BRITEVEX.Machines.UI.Popups.ShareFreespins
{
	using Evtero;
	using Evtero.Scene;
	using Evtero.SceneV2.Widgets;
	using SYDENOR.Common.UI;
	using BRITEVEX.Machines;
	using BRITEVEX.Shared.Resources;
	using BRITEVEX.Shared.Tournamania.Views;
	
	[SceneResource( "Popups/SlotPopups/sceneFreeSpinsPopup@.object", ScreenConstructor.SceneObject )]
	public class ShareFreespinsPopup:Popup<SharingPopupResult>
	{
		protected TextSceneObject _t2;
		protected TextSceneObject _t1;
		protected TextSceneObject _titleTxt;
		protected Button _shareBtn;
		protected Button _closeBtn;
		protected TextSceneObject _btnName;
		
		public ShareFreespinsPopup( SceneObject rootSceneObject ) : base( rootSceneObject )
		{
			HandleCloseButton( _closeBtn );
			
			_titleTxt.Text = AppResources.Popups_title_ShareYourLuck;
			_btnName.Text = AppResources.Popups_btnName_ShareFreeSpins;
			// This button only supplies the close result; acting on CloseAndShare is left to
			// whoever awaits the popup.
			_shareBtn.Clicked += () => base.DoClose( SharingPopupResult.CloseAndShare );
		}
		
		protected override void InitializeComponents()
		{
			_t2 = _sceneObject.FindById<TextSceneObject>( "t2" );
			_t1 = _sceneObject.FindById<TextSceneObject>( "t1" );
			_titleTxt = _sceneObject.FindById<TextSceneObject>( "TitleTxt" );
			_shareBtn = _sceneObject.FindById<Button>( "ShareBtn" );
			_closeBtn = _sceneObject.FindById<Button>( "CloseBtn" );
			// The label lives inside the share button, so this lookup depends on _shareBtn already
			// being found.
			_btnName = _shareBtn.FindById<TextSceneObject>( "BtnName" );
			
			base.InitializeComponents();
		}
	}
}
