/*
 * Bundles a parent controller, a view context and an overlay factory into one object. All three
 * are read-only fields set in the constructor, so a command receives them together and cannot
 * reassign them.
 */
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.MysteryGift.API.Model;

namespace BRITEVEX.MysteryGift.API.CommandParam
{
    public class MysteryGiftCommandParams
    {
        public readonly ControllerBase ParentController;

        public readonly IViewContext ViewContext;
        public readonly IOverlayFactory OverlayFactory;

        public MysteryGiftCommandParams(
            ControllerBase parentController,
            IViewContext viewContext,
            IOverlayFactory overlayFactory)
        {
            ParentController = parentController;
            ViewContext = viewContext;
            OverlayFactory = overlayFactory;
        }
    }
}
