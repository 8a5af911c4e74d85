// Namespaces that 021's lotto bonus controllers import from other versions although nothing they use comes from them:
// declared so those imports stay valid.

// LottoBonusFreeController imports this from another version; nothing it uses comes from it.
namespace BRITEVEX.Contracts.Settings.GameSettings
{
}
