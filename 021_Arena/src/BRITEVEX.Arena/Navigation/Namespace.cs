// BRITEVEX.Arena.Navigation: SettingsPopupController imports it but takes no type from it (its navigation events are
// BRITEVEX.Shared.Navigation.Events'). Declared so that import resolves.
namespace BRITEVEX.Arena.Navigation { }
