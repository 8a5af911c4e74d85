/*
 * Holds a OneConnect token; the parameterless constructor leaves Token null until it is assigned.
 */
namespace BRITEVEX.Social.OneConnect.Model
{
    public partial class OneConnectUserInfo
    {
        public string Token;
        
        public OneConnectUserInfo() { }
        
        public OneConnectUserInfo(string token) => Token = token;
    }
}
