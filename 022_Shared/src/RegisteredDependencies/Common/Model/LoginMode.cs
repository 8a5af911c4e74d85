namespace BRITEVEX.Shared.Common.Model
{
    public enum LoginMode
    {
        None,
        
        Standalone,

        SocialNetwork
    }
}
