/*
 * Presenter contract taking an integer show duration and a hide-on-tap flag.
 */
namespace BRITEVEX.Shared
{
    public interface IStatusBarPresenter
    {
        void UpdateConfig(int showDuration, bool hideOnTap);
    }
}
