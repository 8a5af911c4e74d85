/*
 * Closes by itself once the "default" state's enter action finishes, or earlier when an optional
 * "skip" button is touched. Disposing it also unloads its content manager.
 */
namespace BRITEVEX.Machines.UI.Popups
{
	using Evtero;
	using Evtero.Input;
	using Evtero.Scene;
	using Evtero.States;
	using SYDENOR.Common.UI;
	using BRITEVEX.Machines;
	
	[MachinesSceneResource( "popups/start-slot/scene.object" )]
	public class StartSlotPopup:Popup<Unit>
	{
		public StartSlotPopup( SceneObject rootSceneObject ) : base( rootSceneObject )
		{
			var state = _sceneObject.StateMachine.FindStateById<State>( "default" );
			state.EnterAction.Done += EnterAction_Done;
			var skipButton = _sceneObject.FindById<Evtero.SceneV2.Widgets.Button>( "skip" );
			// The scene may lack a skip button, and then only the enter action closes the popup.
			if( skipButton != null )
			{
				skipButton.TouchUp += ( SceneObject obj, Touch arg1, Touch arg2 ) => EnterAction_Done();
			}
		}
		
		private void EnterAction_Done()
		{
			DoClose( Unit.Nothing );
		}
		
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
			
			// Content is unloaded only on explicit disposal, after the base class has cleaned up.
			if( disposing )
			{
				ContentManager.UnLoad();
			}
		}
	}
}
