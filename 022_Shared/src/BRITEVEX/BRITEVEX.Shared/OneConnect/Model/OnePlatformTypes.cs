/*
 * Platform kinds, numbered implicitly from Undefined 0 to PRAS 20. These numbers do not match
 * CredentialType's: Odnoklassniki is 9 here and 15 there, so a value cast from one enum to the
 * other gives the wrong member.
 */
namespace BRITEVEX.Shared.OneConnect.Model
{
    public enum OnePlatformTypes
    {
        Undefined,
        Facebook,
        Web,
        Apple,
        Google,
        Amazon,
        Windows8,
        Yahoo,
        VK,
        Odnoklassniki,
        Mobage,
        Spil,
        MailRU,
        Conduit,
        YahooJapan,
        MoyMir,
        GooglePlus,
        Mobogenie,
        Viber,
        Windows10,
        PRAS
    }
}
