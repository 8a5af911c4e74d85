/*
 * Finds a control node on a scene by id, defaulting to promo_indicator, and shows it by posting
 * the show state-machine event.
 */
using Evtero.Ext;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Components.Promotions.Common
{
    public class PromoPanelViewBase
    {
        private const string PromoInfoPanelId = "promo_indicator";

        protected readonly ControlNode Panel;

        public bool Valid => Panel != null;

        public PromoPanelViewBase(ContainerNode scene, string panelName = PromoInfoPanelId)
        {
            Panel = scene.FindById<ControlNode>(panelName);
        }

        /// <summary>
        /// Call only when Valid is true, because Panel is null otherwise.
        /// </summary>
        public void Init()
        {
            Panel.PostStateMachineEvent("show");
        }
    }
}
