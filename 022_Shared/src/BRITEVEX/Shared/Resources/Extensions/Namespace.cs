// Imported by PiggyBankInfoPopup (022_Shared/src/BRITEVEX/Shared/PiggyBank/View), which takes no type from it:
// its ToCommaSeparatedString is Evtero.Ext's. Declared for the using directive.
namespace BRITEVEX.Shared.Resources.Extensions
{
}
