/*
 * Carries what a contact-support command needs: the view context and optional popup text, which
 * stays null when the caller omits it.
 */
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;

namespace BRITEVEX.EventBusExtensions.Params {
    public class ContactSupportBusCommandParams {
        public readonly PopupTextDescriptor PopupTextDescriptor;
        public readonly IViewContext ViewContext;

        public ContactSupportBusCommandParams(IViewContext viewContext, PopupTextDescriptor popupTextDescriptor = null) {
            PopupTextDescriptor = popupTextDescriptor;
            ViewContext = viewContext;
        }
    }
}
