/*
 * Shared base for tooltip contents bound to a scene node named by the resource id. Subclasses
 * decide when that node is found, and the base exposes its bounds, its state-machine animations
 * and its text filling. Initialize stores the canvas that subclasses search, so it has to run
 * before Tooltip, Size or SetInfo are used.
 */
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.Slots.Components.Tooltips.Contracts;
using BRITEVEX.Machines.Slots.Components.Tooltips.Types;

namespace BRITEVEX.Machines.Slots.Components.Tooltips.Implementations.Resource {
    public abstract class TooltipContentBase : ITooltipContent {
        protected readonly string ResourceId;
        protected AbstractNode Canvas;
        protected ControlNode TooltipContent;
        
        protected virtual ControlNode Tooltip {
            get { return TooltipContent; }
            set { TooltipContent = value; }
        }

        public Rectangle Size {
            get { return Tooltip.BoundingRect; }
        }

        protected TooltipContentBase(string resourceId) {
            ResourceId = resourceId;
        }

        public virtual void Initialize(TooltipInitializeContext initializeContext) {
            Canvas = initializeContext.Canvas;
        }

        public AbstractIntervalAction GetWaitStateAnimation(string state) {
            // The lambda reads Tooltip when the action runs rather than when it is created, so the
            // action can be built before the node is resolved.
            return new WaitStateAction(state, new StateMachineSource(() => Tooltip.StateMachine));
        }

        public AbstractIntervalAction GetChangeStateAnimation(string state) {
            return new ChangeStateAction(state, () => Tooltip.StateMachine);
        }

        public void SetInfo(ITooltipDto dto) {
            if (dto.Texts == null || !dto.Texts.Any()) return;

            // Numbered children pair with texts by index up to the shorter count: with three items
            // and two texts, item_0 and item_1 are updated and item_2 is left untouched.
            var items = Tooltip.GetAllChildByPattern<ContainerNode>("item_{0}", 0);

            if (items.Count > 0) {
                for (var i = 0; i < items.Count && i < dto.Texts.Count(); i++) {
                    items[i].ChangeText(dto.Texts[i]);
                }

                return;
            }

            // With no numbered children, only the first text is used, and it goes on the tooltip
            // node itself.
            Tooltip.ChangeText(dto.Texts[0]);
        }

        public Task Load() {
            return Task.FromResult(true);
        }

        public void Dispose() {
            
        }
    }

}
