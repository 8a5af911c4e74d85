namespace BRITEVEX.Shared.API.Model.Lobby
{
    // The engine a machine's game runs on: BestApps for game_engine 3, otherwise the official one.
    public enum ApiType
    {
        Official,
        BestApps,
        // The machines' composition module keys the game API and bet manager by engine: ORE (the official
        // request engine) and NRE (the new one, BestApps' game_engine 3), the same engines under their API names.
        Ore = Official,
        Nre = BestApps
    }
}
