/*
 * Carries a callback that takes a UIControlV3, plus an optional view context.
 */
using System;
using SYDENOR.Common.UI;

namespace BRITEVEX.EventBusExtensions.Params.MachineBottomPanel {
    public class GetBottomPanelPlaceHolderContentRequest {
        public readonly Action<UIControlV3> ResponseHandler;

        public readonly IViewContext ViewContext;

        /// <summary>
        /// ViewContext stays null with this constructor; the two-argument constructor chains here
        /// and then sets it.
        /// </summary>
        public GetBottomPanelPlaceHolderContentRequest(Action<UIControlV3> responseHandler) {
            ResponseHandler = responseHandler;
        }

        public GetBottomPanelPlaceHolderContentRequest(IViewContext viewContext, Action<UIControlV3> responseHandler) : this(responseHandler) {
            ViewContext = viewContext;
        }
    }
}
