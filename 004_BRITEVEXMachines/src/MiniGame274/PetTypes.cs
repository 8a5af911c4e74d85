namespace BRITEVEX.Machines.MiniGames.MiniGame274
{
    /// <summary>What a picked pet hides, as the server's zIcons number it: an aquarium (lose), points, or a golden fish.</summary>
    public enum PetTypes
    {
        Lose,
        Points,
        GoldenFish
    }
}
