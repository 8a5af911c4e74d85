// Namespace of the time bonuses that a first-commit file (LottoBonusModelBuilder) imports from another version
// although nothing it uses comes from it: declared so the import stays valid.
namespace BRITEVEX.TimeBonuses.API.Service.LottoBonus.Info
{
}
