/*
 * Top panel indication kinds; None at 0 is the unset default.
 */
namespace BRITEVEX.Promotions.Model
{
    public enum TopPanelIndication
    {
        None,
        SR,
        Sale,
        LevelRush,
        Piggy,
        Level,
        LevelRushRally
    }
}
