// Imported (with `using`) by the machines' EndSpinCompositeEventHandlerComponent, which takes no type from it
// (no file of the first commit declares it): declared so the import resolves.
namespace BRITEVEX.Shared.Slots.Components.Configs { }
// Imported by BuyBreakPiggyBankPopup (behind the machines' PiggyBankComponent), which takes no type from it.
namespace BRITEVEX.Shared.Popups.OkPopup { }
