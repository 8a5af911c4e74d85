/*
 * Localized strings for personal offers. Every pair has a ...Field getter that returns the key,
 * which equals the property name without the suffix, and a getter that translates that key anew on
 * each read.
 */
namespace BRITEVEX.TextResources
{
  public static partial class AppResources
  {
    /// <summary>
    /// Singular and plural wordings are separate keys, and choosing between them is left to the
    /// caller.
    /// </summary>
    public static string X_blastExtraPicksSingularFirstCapitalField { get { return "X_blastExtraPicksSingularFirstCapital"; } }

    public static string X_blastExtraPicksSingularFirstCapital { get { return TranslateString(X_blastExtraPicksSingularFirstCapitalField); } }

    public static string X_blastExtraPicksPluralFirstCapitalField { get { return "X_blastExtraPicksPluralFirstCapital"; } }

    public static string X_blastExtraPicksPluralFirstCapital { get { return TranslateString(X_blastExtraPicksPluralFirstCapitalField); } }

    /// <summary>
    /// Key and translated text for club points.
    /// </summary>
    public static string ClubPointsTextForClubField { get { return "ClubPointsTextForClub"; } }

    public static string ClubPointsTextForClub { get { return TranslateString(ClubPointsTextForClubField); } }

    /// <summary>
    /// Silver and golden raffle-ticket texts each come as a plural key and a singular key.
    /// </summary>
    public static string RaffleTicketsSilverPersonalOfferPluralField { get { return "RaffleTicketsSilverPersonalOfferPlural"; } }

    public static string RaffleTicketsSilverPersonalOfferPlural { get { return TranslateString(RaffleTicketsSilverPersonalOfferPluralField); } }

    public static string RaffleTicketsSilverPersonalOfferSingularField { get { return "RaffleTicketsSilverPersonalOfferSingular"; } }

    public static string RaffleTicketsSilverPersonalOfferSingular { get { return TranslateString(RaffleTicketsSilverPersonalOfferSingularField); } }

    /// <summary>
    /// The golden variants mirror the silver ones key for key and differ only in the name.
    /// </summary>
    public static string RaffleTicketsGoldenPersonalOfferPluralField { get { return "RaffleTicketsGoldenPersonalOfferPlural"; } }

    public static string RaffleTicketsGoldenPersonalOfferPlural { get { return TranslateString(RaffleTicketsGoldenPersonalOfferPluralField); } }

    public static string RaffleTicketsGoldenPersonalOfferSingularField { get { return "RaffleTicketsGoldenPersonalOfferSingular"; } }

    public static string RaffleTicketsGoldenPersonalOfferSingular { get { return TranslateString(RaffleTicketsGoldenPersonalOfferSingularField); } }

    /// <summary>
    /// Accept-now label for personal offers.
    /// </summary>
    public static string PersonalOffer_AcceptNowField { get { return "PersonalOffer_AcceptNow"; } }

    public static string PersonalOffer_AcceptNow { get { return TranslateString(PersonalOffer_AcceptNowField); } }
  }
}
