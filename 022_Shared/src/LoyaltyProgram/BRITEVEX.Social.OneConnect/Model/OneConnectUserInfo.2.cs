namespace BRITEVEX.Social.OneConnect.Model
{
    public partial class OneConnectUserInfo
    {
        // The same user as BRITEVEX.Shared.OneConnect.Model's copy holds it (IOneConnectProfileProvider gives that one,
        // OneConnectSettings keeps this one): only the token.
        public static implicit operator OneConnectUserInfo(global::BRITEVEX.Shared.OneConnect.Model.OneConnectUserInfo userInfo)
        {
            return userInfo == null ? null : new OneConnectUserInfo(userInfo.Token);
        }
    }
}
