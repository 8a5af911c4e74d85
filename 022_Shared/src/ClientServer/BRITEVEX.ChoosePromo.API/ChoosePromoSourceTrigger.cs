namespace BRITEVEX.ChoosePromo.API
{
    public enum ChoosePromoSourceTrigger
    {
	    Default,

        Straight,

        Banner,

        Closed
    }
}
