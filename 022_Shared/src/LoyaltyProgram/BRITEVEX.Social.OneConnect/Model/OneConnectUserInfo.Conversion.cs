/*
 * Implicitly converts the shared OneConnect user info to this type, carrying only its token. Null
 * stays null.
 */
namespace BRITEVEX.Social.OneConnect.Model
{
    public partial class OneConnectUserInfo
    {
        public static implicit operator OneConnectUserInfo(global::BRITEVEX.Shared.OneConnect.Model.OneConnectUserInfo userInfo)
        {
            return userInfo == null ? null : new OneConnectUserInfo(userInfo.Token);
        }
    }
}
