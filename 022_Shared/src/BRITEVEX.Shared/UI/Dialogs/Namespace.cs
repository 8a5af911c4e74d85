namespace BRITEVEX.Shared.UI.Dialogs
{
}
