/*
 * Integer codes for the kinds of game validation, numbered 1 to 4.
 */
namespace BRITEVEX.Games.API.Model
{
    public static class ValidationType
    {
        public const int ServiceStatus = 1;
        public const int ClientVersion = 2;
        public const int OpenToAll = 3;
        public const int Level = 4;

    }
}
