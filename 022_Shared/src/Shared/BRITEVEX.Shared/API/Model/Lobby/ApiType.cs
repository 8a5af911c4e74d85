namespace BRITEVEX.Shared.API.Model.Lobby
{
    // The engine a machine's game runs on: BestApps for game_engine 3, otherwise the official one.
    public enum ApiType
    {
        Official,
        BestApps
    }
}
