namespace BRITEVEX.Shared.Common.Model
{
    public enum LoginMode
    {
        None,
        
        Standalone,

        // The player without a social login, as the in-game tournamania player icon names it.
        Anonymous = Standalone,

        // the name MegaBonusController gives the same player (no social network permissions to ask)
        Guest = Standalone,

        SocialNetwork,

        // the name AboutPopupController gives a player logged in by a social network (its "social network mode")
        FullMode = SocialNetwork,
        Facebook = SocialNetwork,
        FB = SocialNetwork,
        Social = SocialNetwork,
        Registered = SocialNetwork,
        // value chosen: no file of the sources gives it
        UserAccount = Standalone,
        GameCenter = Standalone,
        StandAlone = Standalone,

        // A OneConnect account (LoginWithOneConnect): the sources' login controllers and relogin tell it from the
        // guest and from Facebook (Contracts.Session's OneConnect); like the guest it has no social profile.
        OneConnect = 3
    }
}
