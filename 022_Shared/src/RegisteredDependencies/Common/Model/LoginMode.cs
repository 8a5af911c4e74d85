namespace BRITEVEX.Shared.Common.Model
{
    public enum LoginMode
    {
        None,
        
        Standalone,

        SocialNetwork,

        // the name AboutPopupController gives a player logged in by a social network (its "social network mode")
        FullMode = SocialNetwork
    }
}
