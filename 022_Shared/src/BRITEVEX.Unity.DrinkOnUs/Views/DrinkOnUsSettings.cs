/*
 * Read-only settings contract with two integers, a string tag and a design flag.
 */
namespace BRITEVEX.Shared.DrinksOnUs.Views
{
    public interface IDrinkOnUsSettings
    {
        int ShakersCount { get; }
        
        int SceneTag { get; }
        
        string AssetTag { get; }

        bool NewDesignEnabled { get; }
    }
}
