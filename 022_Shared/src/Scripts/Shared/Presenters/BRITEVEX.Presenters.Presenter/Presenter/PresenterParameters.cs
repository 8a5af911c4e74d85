/*
 * Mutable struct that carries a view; its default value has View set to null.
 */
namespace BRITEVEX.Presenters.Presenter
{
    public struct PresenterParameters
    {
        public IPresenterView View;
    }
}
