/*
 * Defines two fixed carrier strings, one for WiFi and one "N/A".
 */
namespace BRITEVEX.Shared.API.Model.Auth
{
    public class IdentificationCarrierStatus
    {
        public const string WiFi = "WiFi";
        public const string Na = "N/A";
    }
}
