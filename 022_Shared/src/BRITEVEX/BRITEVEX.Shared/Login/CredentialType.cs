/*
 * Credential kinds with fixed numbers that have gaps (0, 3, 9, then 13 to 19). Casting an unlisted
 * number such as 4 gives a value with no name.
 */
namespace BRITEVEX.Shared.Login
{
    public enum CredentialType
    {
        Standalone = 0,
        SocialNetwork = 3,
        OneConnect = 9,
        YahooJapan = 13,
        Mailru = 14,
        Odnoklassniki= 15,
        Vkontakte = 16,
        SpilGames = 17,
        AppleId = 18,
        GoogleId = 19,
    }
}
