/*
 * Shows a screen-lock notice whose close and OK buttons both dismiss it. OK closes with no result
 * value. InitializeComponents looks up the named scene nodes, and the constructor then wires them
 * and sets the button label.
 */
namespace BRITEVEX.Machines.UI.Popups.ScreenLock
{
	using Evtero;
	using Evtero.Scene;
	using Evtero.SceneV2.Widgets;
	using SYDENOR.Common.UI;
	using BRITEVEX.Machines;
	using BRITEVEX.Shared.Resources;
	
	[SceneResource( "Popups/SlotPopups/sceneScreenLockPopup@.object", ScreenConstructor.SceneObject )]
	public class ScreenLockPopup:Popup<Unit>
	{
		protected Button _closeBtn;
		protected Button _okButton;
		protected TextSceneObject _line3Txt;
		protected TextSceneObject _line2Txt;
		protected TextSceneObject _line1Txt;
		protected TextSceneObject _btnName;
		
		/// <summary>
		/// The constructor body uses fields that only InitializeComponents assigns, so those
		/// lookups must have run by the time the body starts.
		/// </summary>
		public ScreenLockPopup( SceneObject rootSceneObject ) : base( rootSceneObject )
		{
			HandleCloseButton( _closeBtn );
			_okButton.Clicked += () => base.DoClose( Unit.Nothing );
			
			_btnName.Text = AppResources.Popups_btnName_Ok;
		}
		
		protected override void InitializeComponents()
		{
			_closeBtn = _sceneObject.FindById<Button>( "CloseBtn" );
			_okButton = _sceneObject.FindById<Button>( "OkButton" );
			_line3Txt = _sceneObject.FindById<TextSceneObject>( "Line3Txt" );
			_line2Txt = _sceneObject.FindById<TextSceneObject>( "Line2Txt" );
			_line1Txt = _sceneObject.FindById<TextSceneObject>( "Line1Txt" );
			// The label is searched under the OK button rather than the root, so _okButton must be
			// assigned first.
			_btnName = _okButton.FindById<TextSceneObject>( "BtnName" );
			
			base.InitializeComponents();
		}
	}
}
