namespace BRITEVEX.Arena.UI.Navs.LobbyNav.NotificationEngines.PromoPopups.Controllers { }
