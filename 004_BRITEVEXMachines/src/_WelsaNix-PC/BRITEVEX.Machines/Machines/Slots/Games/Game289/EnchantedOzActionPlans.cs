namespace BRITEVEX.Machines.Slots.Games.Game289
{
    internal class EnchantedOzActionPlans
    {
        public class Spin
        {
        }
    }
}
