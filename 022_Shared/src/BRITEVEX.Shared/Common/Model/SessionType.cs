/*
 * Integer codes for the two session kinds: regular is 0 and guest is 1.
 */
namespace BRITEVEX.Shared.Common.Model
{
    public static class SessionType
    {
        public const int Regular = 0;
        public const int Guest = 1;
    }
}
