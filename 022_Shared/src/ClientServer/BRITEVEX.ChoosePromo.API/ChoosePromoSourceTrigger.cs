namespace BRITEVEX.ChoosePromo.API
{
    public enum ChoosePromoSourceTrigger
    {
	    Default,

        Straight,

        Banner,

        Closed,

        // the in-app trigger the trivia teaser posts its poll answer with (TriviaTeaserRootController);
        // value chosen: no file of the first commit gives it (the next free one)
        INAPP = 4
    }
}
