/*
 * Default through Closed take 0 to 3; INAPP is 4, Inapp aliases it, and InGame is 5.
 */
namespace BRITEVEX.ChoosePromo.API
{
    public enum ChoosePromoSourceTrigger
    {
	    Default,

        Straight,

        Banner,

        Closed,

        // value chosen
        INAPP = 4,

        // value chosen
        Inapp = INAPP,
        InGame = 5
    }
}
