/*
 * Pet outcome kinds for this minigame, numbered implicitly from 0.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame274
{
    public enum PetTypes
    {
        Lose,
        Points,
        GoldenFish
    }
}
