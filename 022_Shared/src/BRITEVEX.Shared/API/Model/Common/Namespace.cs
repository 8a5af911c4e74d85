// The arena's BottomPanelController imports this namespace of the API model but uses none of its types in
// this version (its gifts and promotions come from API.Model.Gifts / API.Model.Lobby); declared for the using directive.
namespace BRITEVEX.Shared.API.Model.Common
{
}
