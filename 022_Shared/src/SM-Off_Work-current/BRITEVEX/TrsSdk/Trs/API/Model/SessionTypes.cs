/*
 * Session type codes are distinct powers of two: 1, 2 and 4.
 */
namespace BRITEVEX.Trs.API.Model
{
    public static class SessionTypes
    {
        public const int Welcome = 1;
        public const int Introduction = 2;
        public const int Regular = 4;
    }
}
