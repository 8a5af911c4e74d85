/*
 * Login modes with three implicit values, None 0, Standalone 1 and SocialNetwork 2; every other
 * name aliases 1 or 2 except OneConnect, fixed at 3.
 */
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
        Facebook = SocialNetwork,
        FB = SocialNetwork,
        Social = SocialNetwork,
        Registered = SocialNetwork,
        // value chosen: no file of the sources gives it
        UserAccount = Standalone,
        GameCenter = Standalone,
        /// <summary>
        /// StandAlone differs from Standalone only in letter case; both are 1.
        /// </summary>
        StandAlone = Standalone,
        OneConnect = 3
    }
}
