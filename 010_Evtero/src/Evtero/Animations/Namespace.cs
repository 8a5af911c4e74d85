// Evtero.Animations: 022's TypeExtensions and BuyBreakPiggyBankPopup import it but take no type from it. Declared so that import resolves.
namespace Evtero.Animations { }
