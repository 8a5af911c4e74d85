/*
 * Variant of the V3 registration info popup, built from the shared registration info scene, that
 * only swaps the first title text for Title1TxtRegistrationInfoForAskSlotoCardText.
 */
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;

namespace BRITEVEX.Shared.RegistrationReminders.Views
{
    [SceneResource(
        "Popups/Reminders/sceneRegistrationInfo2Popup@.object",
        ScreenConstructor.SharedCM,
        SceneVersion.V3)]
    public class RegistrationInfoForAskSlotoCardsPopup : V3.RegistrationInfoPopup
    {
        public RegistrationInfoForAskSlotoCardsPopup(ContainerNode rootNode, IHierarchicContentManager contentManager, UIFactory uiFactory)
            : base(rootNode, contentManager, uiFactory)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Set after base.OnInitialize so it replaces any title assigned during base
            // initialization.
            _title1Txt.TextBlockRenderer.Text = Title1TxtRegistrationInfoForAskSlotoCardText;
        }
    }
}
