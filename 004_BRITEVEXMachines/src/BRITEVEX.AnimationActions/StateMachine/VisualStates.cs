/*
 * String state names shared by code that switches visual states.
 */
namespace BRITEVEX.AnimationActions.StateMachine
{
    public static class VisualStates
    {
        public const string Default = "default";
        public const string Show = "show";
        public const string Play = "play";
    }
}
