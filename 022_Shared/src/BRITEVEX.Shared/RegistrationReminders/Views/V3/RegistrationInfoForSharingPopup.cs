/*
 * Registration-info popup on the shared sceneRegistrationInfo2Popup scene; after base
 * initialization it switches the title container to its first title.
 */
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.RegistrationReminders.Views.V3
{
    /// <summary>
    /// Uses the same scene resource as RegistrationInfoForReminderPopup; the two classes differ
    /// only in the title event they post.
    /// </summary>
    [SceneResource("Popups/Reminders/sceneRegistrationInfo2Popup@.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    public class RegistrationInfoForSharingPopup : RegistrationInfoPopup
    {
        public RegistrationInfoForSharingPopup(ContainerNode rootNode, IHierarchicContentManager contentManager, UIFactory uiFactory)
            : base(rootNode, contentManager, uiFactory)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            TitleContainer_ShowTitle1();
        }
    }
}
