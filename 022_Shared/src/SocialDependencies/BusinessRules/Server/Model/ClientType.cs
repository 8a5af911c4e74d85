/*
 * Client type ids declared out of numeric order; for example, AndroidAmazon 6 follows
 * iPhoneStandalone 29, and WindowsPhoneStandalone 103 follows WindowsPhone 104.
 */
namespace BRITEVEX.Shared.Server.Model
{
    public enum ClientType
    {
        iPad = 1,
        iPhone3 = 2,
        iPhone = 3,
        iPadStandalone = 27,
        iPhone3Standalone = 28,
        iPhoneStandalone = 29,
        AndroidAmazon = 6,
        AndroidGoogle = 7,
        AndroidAmazonStandalone = 35,
        AndroidGoogleStandalone = 36,
		WindowsPhone				= 104,
		WindowsPhoneStandalone		= 103,
    }
}
