/*
 * View contract that shows a wand amount and a time, both passed as ready-made strings.
 */
using BRITEVEX.Presenters.Presenter;

namespace BRITEVEX.ShinyWand.View.Indication
{
    public interface IShinyWandIndication : IPresenterView
    {
        void SetAmount(string count);
        void SetTime(string time);
    }
}
