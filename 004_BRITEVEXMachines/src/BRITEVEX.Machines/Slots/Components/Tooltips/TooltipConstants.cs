/*
 * String keys for tooltips: two event names, and the state names show, hide, default, idle and
 * static.
 */
namespace BRITEVEX.Machines.Slots.Components.Tooltips
{
    public static class TooltipConstants
    {
        public const string StartGameEvent = "START_GAME_EVENT";
        public const string SpinEvent = "SPIN_EVENT";
        
        public const string ShowState = "show";
        public const string HideState = "hide";
        public const string DefaultState = "default";
        public const string IdleState = "idle";
        public const string StaticState = "static";
    }
}
