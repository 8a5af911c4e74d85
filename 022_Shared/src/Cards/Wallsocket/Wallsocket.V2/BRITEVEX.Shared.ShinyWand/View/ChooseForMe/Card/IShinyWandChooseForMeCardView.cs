/*
 * View contract for one card in the choose-for-me popup, with a holder container, a string id
 * setter and a switch to the shiny look.
 */
using Evtero.Scene.V3;
using BRITEVEX.Presenters.Presenter;

namespace BRITEVEX.ShinyWand.View.ChooseForMe.Card
{
    public interface IShinyWandChooseForMeCardView: IPresenterView
    {
        ContainerNode Holder { get; }
        void SetId(string id);
        void SwitchToShiny();
    }
}
