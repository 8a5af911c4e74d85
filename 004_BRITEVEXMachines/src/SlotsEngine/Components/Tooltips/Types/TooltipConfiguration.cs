/*
 * Holds one tooltip's timeout, close behaviour and the animation state names Tooltip uses for
 * show, idle and hide, with defaults such as "show", "idle" and "hide". TimeOut is stored as an
 * int.
 */
namespace BRITEVEX.Machines.Slots.Components.Tooltips.Types
{
    public class TooltipConfiguration
    {
        public readonly int TimeOut;
        public readonly TooltipCloseBehaviourType CloseBehaviourType;
        public readonly bool HasIdleState;
        public readonly string DefaultState;
        public readonly string ShowState;
        public readonly string StaticState;
        public readonly string IdleState;
        public readonly string HideState;

        public TooltipConfiguration(uint timeOut = 0,
            TooltipCloseBehaviourType closeBehaviourType = TooltipCloseBehaviourType.None,
            bool hasIdleState = false,
            string defaultState = "default",
            string showState = "show",
            string staticState = "static",
            string idleState = "idle",
            string hideState = "hide")
        {
            CloseBehaviourType = closeBehaviourType;
            // In the default unchecked context, a value above int.MaxValue wraps to a negative
            // TimeOut, which Tooltip treats as having no timeout.
            TimeOut = (int) timeOut;
            HasIdleState = hasIdleState;
            DefaultState = defaultState;
            ShowState = showState;
            StaticState = staticState;
            IdleState = idleState;
            HideState = hideState;
        }
    }
}
