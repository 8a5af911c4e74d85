/*
 * Reports whether a notch is enabled and gives the notch's left width as an int.
 */
namespace SYDENOR.Common.Screen.Notch
{
    public interface IScreenNotch
    {
        bool IsNotchEnabled();
        int GetNotchLeftWidth();
    }
}
