namespace BRITEVEX.Shared.Common.Model
{
    // The session kinds under the names WelcomeBonusSettings gives them: a new user's first session is a regular one
    // (its registration state says it is new, as HandleWelcomeScreenCommand checks with GameSession.EntryType.RENVATRA).
    public static class CSessionType
    {
        public const int NEW_USER = SessionType.Regular;
    }
}
