/*
 * Poster actions 0 to 2, with OpenStore aliasing 0 and Update aliasing 2.
 */
namespace BRITEVEX.Shared.BannerInLobby.Model
{
    public enum PosterActionType
    {
        OpenPaymentPage = 0, 
        
        LaunchGame = 1,
        
        OpenMarketplace = 2,
        OpenStore = OpenPaymentPage,
        Update = OpenMarketplace,
    }
}
