// Imported (with `using`) by PaytablePresenter and CelticShoresPaytablePresenter, which take no type from it: declared so the import resolves.
namespace BRITEVEX.Shared.Controllers.Scenes.CoinGame { }
