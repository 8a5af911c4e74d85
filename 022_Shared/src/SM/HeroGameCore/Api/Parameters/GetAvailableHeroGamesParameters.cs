namespace SM.HeroGameCore.Api.Parameters
{
    // Request of "HeroGameGetAvailableHeroes" on topic "SM.HeroGameCore" (answered with HeroGameInfo[]).
    // The flag's name is a reading: the lobby icon passes false, i.e. the module's current list is enough
    // and it need not ask its server again.
    public class GetAvailableHeroGamesParameters
    {
        public GetAvailableHeroGamesParameters(bool forceRefresh)
        {
            ForceRefresh = forceRefresh;
        }

        public bool ForceRefresh { get; }
    }
}
