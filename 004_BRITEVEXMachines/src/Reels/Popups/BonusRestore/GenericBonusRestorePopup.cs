/*
 * Bonus-restore variant of the generic popup, built on the generic popup scene, in which both the
 * close button and the back button close the popup with GenericPopupResult.Skip.
 */
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Popups;

namespace BRITEVEX.Machines.UI.Popups.BonusRestore
{
    [SceneResource(@"Popups/sceneGenericPopup@.object", ScreenConstructor.Scrolling, SceneVersion.Scene3Ortho)]
    public class GenericBonusRestorePopup : GenericPopup
    {
        public GenericBonusRestorePopup(ContainerNode node, IHierarchicContentManager contentManager)
            : base(node, contentManager)
        {
        }

        protected override void SubscribeToBackButton()
        {
            HandleCloseButton(_closeBtn, GenericPopupResult.Skip);
        }

        protected override void OnBackButton()
        {
            DoClose(GenericPopupResult.Skip);
        }
    }
}
