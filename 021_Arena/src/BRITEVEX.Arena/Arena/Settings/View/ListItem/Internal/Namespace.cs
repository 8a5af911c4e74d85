namespace BRITEVEX.Arena.Arena.Settings.View.ListItem.Internal
{
}
