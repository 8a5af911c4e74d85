namespace BRITEVEX.TimeBonuses.API.Service.LottoBonus.Info
{
}
