namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.SpecialBonus.Settings
{
    // the server sends "name" and "value"; Newtonsoft matches names without regard to case
    public class SpecialBonusMultiplierInfoDto
    {
        public string Name;
        public double value;
    }
}
