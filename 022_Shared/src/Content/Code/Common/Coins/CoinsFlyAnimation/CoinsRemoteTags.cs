/*
 * Tag string for the remote asset holding the premade coins fly animation.
 */
namespace BRITEVEX.CoinsFlyAnimation.Api
{
    public class CoinsRemoteAssetsTag
    {
        public const string PremadeFlyAnimation = "coins_premade_fly_animation";
    }
}
