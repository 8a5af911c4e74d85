/*
 * Binds the five-in-a-row registration reminder popup to its scene resource and inherits all of
 * its behaviour from the reminder popup base class.
 */
namespace BRITEVEX.Machines.UI.Popups.RegistrationInfo
{
	using Evtero;
	using Evtero.Scene;
	using SYDENOR.Common.UI;
	using BRITEVEX.Machines;
	using BRITEVEX.Shared.RegistrationReminders.Views;
	
	[SceneResource( "Popups/Reminders/sceneRegistrationInfo2Popup@.object", ScreenConstructor.SceneObject )]
	public class AfterFiveInRowRegistrationInfoForReminderPopup:RegistrationInfoForReminderPopup
	{
		public AfterFiveInRowRegistrationInfoForReminderPopup( SceneObject rootSceneObject ) : base( rootSceneObject )
		{
		}
	}
}
