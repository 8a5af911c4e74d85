/*
 * Immutable parameter holding a single ForceRefresh flag set at construction.
 */
namespace SM.HeroGameCore.Api.Parameters
{
    public class GetAvailableHeroGamesParameters
    {
        public GetAvailableHeroGamesParameters(bool forceRefresh)
        {
            ForceRefresh = forceRefresh;
        }

        public bool ForceRefresh { get; }
    }
}
