namespace BRITEVEX.Shared.Common.Model
{
    // The kinds of session the login answers (GameSession.SessionType, the login's session_type): a regular one, or a guest's.
    public static class SessionType
    {
        public const int Regular = 0;
        public const int Guest = 1;
    }
}
