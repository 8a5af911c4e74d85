/*
 * Power-up bonus payload with a name and a spins value, both strings.
 */
namespace BRITEVEX.Bonuses.API.Models.PowerUp
{
    public class PowerUpBonusDataInfo : BonusInfoBase
    {
        public string name;
        public string spins;
    }
}
