/*
 * Recovery popup that sets its line and button texts from AppResources, registers the claim button
 * through HandleCloseButton, and exposes methods that send named hover and up events to that
 * button's state machine.
 */
using Evtero;
using Evtero.Content;
using Evtero.Events;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.TextResources;

namespace BRITEVEX.Shared.DrinksOnUs.Views
{
	[SceneResource( "Popups/DrinkOnUs/sceneRecoveryPopup@.object" )]
	public class DrinksOnUsRecoveryPopup : PopupV3<Unit>
	{
		public ButtonNode _claimNowBtn;
		public MultilineBitmapTextNode _line1Txt;
		public BitmapTextNode _btnName;

		public DrinksOnUsRecoveryPopup( ContainerNode node, IHierarchicContentManager contentManager ) : base( node, contentManager )
		{
			// The constructor body reads fields filled in InitializeComponents, so it relies on
			// them being set once the base constructor returns.
			_btnName.TextLineRenderer.Text = AppResources.Popup_DrinksOnUs_button_ClaimNow;
			_line1Txt.TextBlockRenderer.Text = AppResources.Popup_DrinksOnUs_LooksLikeWeHad;
			
			HandleCloseButton( _claimNowBtn );
		}

		public void ClaimNowBtn_NoSoundHover()
		{
			_claimNowBtn.StateMachine.SendEvent( new ParamEvent<string>( "noSoundHover" ) );
		}

		public void ClaimNowBtn_YesSoundHover()
		{
			_claimNowBtn.StateMachine.SendEvent( new ParamEvent<string>( "yesSoundHover" ) );
		}

		public void ClaimNowBtn_Up()
		{
			_claimNowBtn.StateMachine.SendEvent( new ParamEvent<string>( "up" ) );
		}

		protected override void InitializeComponents()
		{
			_claimNowBtn = _sceneObject.FindById<ButtonNode>( "ClaimNowBtn" );
			_line1Txt = _sceneObject.FindById<MultilineBitmapTextNode>( "Line1Txt" );
			// Searched inside the claim button, so the button must be found first.
			_btnName = _claimNowBtn.FindById<BitmapTextNode>( "BtnName" );

			base.InitializeComponents();
		}
	}
}
