namespace BRITEVEX.AnimationActions.StateMachine
{
    // The state names the scenes' state machines share, as the action sources name them
    // (RoamingStickyWildWithMultipliersActionSource: a node's resting state, its show and a sound's play).
    public static class VisualStates
    {
        public const string Default = "default";
        public const string Show = "show";
        public const string Play = "play";
    }
}
