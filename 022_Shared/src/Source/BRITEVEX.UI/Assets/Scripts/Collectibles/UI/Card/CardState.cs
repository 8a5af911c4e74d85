/*
 * Four card states with default values: Up 0, Down 1, Shadow 2, ShadowWithoutPoint 3.
 */
namespace BRITEVEX.Shared.Collectibles.UI.Card
{
    public enum CardState
    {
        Up,
        Down,
        Shadow,
        ShadowWithoutPoint
    }
}
