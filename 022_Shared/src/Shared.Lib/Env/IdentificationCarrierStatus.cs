/*
 * String constants for carrier status: a Wi-Fi marker and "N/A".
 */
namespace SYDENOR.Common.Env
{
    public class IdentificationCarrierStatus
    {
        public const string WiFi = "WiFi";
        public const string Na = "N/A";
    }
}
