// The balance check controllers of another version (BalanceCheckClassicController, BalanceCheckOnlyPiggyController)
// import this; nothing they name comes from it.
namespace BRITEVEX.Contracts.Boosters
{
}
