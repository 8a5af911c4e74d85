/*
 * Single-method contract whose AutoClosePopup takes no arguments and returns nothing.
 */
namespace BRITEVEX.Shared.LevelUp
{
    public interface IAutoСlose
    {
        void AutoClosePopup();
    }
}
