namespace Evtero.Scene.AnimationUtils.NState
{
    // Imported by BRITEVEX.Shared.DrinksOnUs.Views.DrinkOnUsPresenter, which uses no type of it.
}
