// Imported by ActionResult.cs, which takes no type from it: its ActionResultType is the one of its own
// namespace, BRITEVEX.Shared.UserMessages, as the user actions that set it import.
namespace App.UserMessages.Shared
{
}
