/*
 * Generic popup with no close button and one reload-game button, a title, two body lines and an
 * info line. The info text is shrunk to 96% of its current scale, so a scale of 1.0 becomes 0.96
 * on both axes. CloseWithResult closes it with Result2, which the controller's show loop treats
 * like a cancel and reopens.
 */
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.EventsBus.Events.Popups;
using BRITEVEX.TextResources;

namespace BRITEVEX.Arena.SessionsKilled.View
{
    [SceneResource("Popups/sceneGenericPopup@.object", ScreenConstructor.RootNode)]
    public class SessionsKilledPopup : GenericPopup
    {
        public SessionsKilledPopup(ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
        {
            WithoutCloseButton();
            WithOneButton(
                AppResources.BtnName_ReloadGame,
                AppResources.Popups_title_HeyThere,
                AppResources.Popup_SessionsKiller_line0,
                AppResources.Popup_SessionsKiller_line1
                );
            WithInfoText(AppResources.Popup_SessionsKiller_line2);
            _infoText.TransformModel.Scale = new Evtero.Vector2D(_infoText.TransformModel.Scale.X * 0.96f, _infoText.TransformModel.Scale.Y * 0.96f);
        }

        public void CloseWithResult()
        {
            DoClose(GenericPopupResult.Result2);
        }
    }
}
