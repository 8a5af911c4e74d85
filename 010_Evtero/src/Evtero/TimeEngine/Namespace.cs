// Imported (with `using`) by BRITEVEX.Machines' StickyIconsAnimator and BRITEVEX.Shared's BuyBreakPiggyBankPopup,
// which take no type from them: declared so the imports resolve.
namespace Evtero.TimeEngine { }
namespace Evtero.States.Transitions { }
