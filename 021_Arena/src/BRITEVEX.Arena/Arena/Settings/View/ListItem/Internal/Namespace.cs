// UserInfoListItem imports this namespace and uses no type of it; no source holds a type of it.
namespace BRITEVEX.Arena.Arena.Settings.View.ListItem.Internal
{
}
