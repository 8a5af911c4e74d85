/*
 * A variant of the V3 reminder popup used for the FiveInRow trigger and loaded from its own scene
 * resource. It replaces the first title text and can be closed automatically.
 */
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;

namespace BRITEVEX.Shared.RegistrationReminders.Views
{
	[SceneResource("Popups/Reminders/sceneRegistrationInfo2Popup@.object", ScreenConstructor.SharedCM, SceneVersion.Q1_2021)]
	public class AfterFiveInRowRegistrationInfoForReminderPopup : V3.RegistrationInfoForReminderPopup, IAutoClosable
	{
		public AfterFiveInRowRegistrationInfoForReminderPopup(ContainerNode rootNode, IHierarchicContentManager contentManager, UIFactory uiFactory) :
			base(rootNode, contentManager, uiFactory)
		{
			_title1Txt.TextBlockRenderer.Text = Title1TxtBragAboutYourWinText;
		}

		/// <summary>
		/// Auto-closing goes through Cancel rather than through a popup result.
		/// </summary>
		public void AutoClose()
		{
			Cancel();
		}
	}
}
