namespace BRITEVEX.Shared.Controllers.Scenes.CoinGame { }
