namespace BRITEVEX.Shared.Common.Model
{
    public enum LoginMode
    {
        None,
        
        Standalone,

        Anonymous = Standalone,
        Guest = Standalone,

        SocialNetwork,
        FullMode = SocialNetwork,
        OneConnect = 3
    }
}
