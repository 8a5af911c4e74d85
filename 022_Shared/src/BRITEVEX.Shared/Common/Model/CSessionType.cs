namespace BRITEVEX.Shared.Common.Model
{
    public static class CSessionType
    {
        public const int NEW_USER = SessionType.Regular;
    }
}
