namespace BRITEVEX.ChoosePromo.API
{
    public enum ChoosePromoSourceTrigger
    {
	    Default,

        Straight,

        Banner,

        Closed,

        // the in-app trigger the trivia teaser posts its poll answer with (TriviaTeaserRootController);
        // value chosen: no file of the sources gives it (the next free one)
        INAPP = 4,

        // ChooseYourPromoInAppController's names: the poll shown from an in-app message (the in-app trigger above), and
        // the poll shown inside a machine. value chosen: no file of the sources gives it (the next free one)
        Inapp = INAPP,
        InGame = 5
    }
}
