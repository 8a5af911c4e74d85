/*
 * Binds the level-up registration popup with devices to its scene resource and inherits all of its
 * behaviour from the devices popup base class.
 */
namespace BRITEVEX.Machines.UI.Popups.RegistrationInfo
{
	using Evtero;
	using Evtero.Scene;
	using SYDENOR.Common.UI;
	using BRITEVEX.Machines;
	using BRITEVEX.Shared.RegistrationReminders.Views;
	
	[SceneResource( "Popups/Reminders/sceneRegistrationInfo3Popup@.object", ScreenConstructor.SceneObject )]
	public class AfterLevelUpRegistrationInfoWithDevicesPopup:RegistrationInfoWithDevicesPopup
	{
		public AfterLevelUpRegistrationInfoWithDevicesPopup( SceneObject rootSceneObject ) : base( rootSceneObject )
		{
		}
	}
}
