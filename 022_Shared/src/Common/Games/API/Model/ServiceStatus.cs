/*
 * Integer service status codes from 0 to 4, held as constants instead of an enum.
 */
namespace BRITEVEX.Games.API.Model {
    public static class ServiceStatus {
        public const int Active = 0;
        public const int Disabled = 1;
        public const int DeveloperMode = 2;
        public const int Maintenance = 3;
        public const int Upcoming = 4;
    }
}
