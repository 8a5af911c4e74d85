/*
 * ButtonState values Buy, SpinAgain and Collect, numbered 0 to 2.
 */
namespace BRITEVEX.Shared.LuckySpin.View
{
    public enum ButtonState
    {
        Buy,
        SpinAgain,
        Collect
    }
}
