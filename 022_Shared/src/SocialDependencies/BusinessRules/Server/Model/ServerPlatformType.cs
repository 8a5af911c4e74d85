/*
 * Server platform ids 1 to 3, 6, 7 and 14; AndroidGoogle is 6 here but 7 in ClientType, and
 * AndroidAmazon the reverse.
 */
namespace BRITEVEX.Shared.Server.Model
{
    public enum ServerPlatformType
    {
        IPhone3 = 1,
        IPhone = 2,
        IPad = 3,
        AndroidGoogle = 6,
        AndroidAmazon = 7,
		WindowsPhone = 14,
    }
}
