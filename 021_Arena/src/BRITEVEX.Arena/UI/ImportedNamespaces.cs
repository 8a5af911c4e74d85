// BottomPanelPromotionController imports this namespace of another version but takes no type from it: declared so that
// import resolves.
namespace BRITEVEX.Arena.UI.Navs.LobbyNav.NotificationEngines.PromoPopups.Controllers { }
