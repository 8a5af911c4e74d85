namespace BRITEVEX.Machines.Slots.Games.Game289
{
    internal partial class EnchantedOzActionPlans
    {
        public partial class Spin
        {
        }
    }
}
