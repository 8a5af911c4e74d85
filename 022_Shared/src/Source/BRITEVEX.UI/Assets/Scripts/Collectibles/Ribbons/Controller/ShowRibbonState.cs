/*
 * Two ribbon show modes: Static is the zero default and Appearance is 1.
 */
namespace BRITEVEX.Shared.Collectibles.Ribbons.Controller
{
    public enum ShowRibbonState
    {
        Static,
        Appearance
    }
}
