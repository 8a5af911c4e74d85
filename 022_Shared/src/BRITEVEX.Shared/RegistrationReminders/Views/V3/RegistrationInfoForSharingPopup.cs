using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.RegistrationReminders.Views.V3
{
    /// <summary>The V3 reminder popup shown when a guest shares: the first title, as the older one shows.</summary>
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
