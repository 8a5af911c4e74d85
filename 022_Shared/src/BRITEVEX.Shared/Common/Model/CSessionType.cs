namespace BRITEVEX.Shared.Common.Model
{
    public static class CSessionType
    {
        // value chosen: the welcome-bonus session's type, as TrsSessionState reads it
        public const int NEW_USER = 1;
    }
}
