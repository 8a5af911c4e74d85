/*
 * Holds three flags for the slot session: facelift, game API stub and external bonus. They are set
 * once through the constructor and are read-only afterwards.
 */
namespace BRITEVEX.Machines.Slots.Components.Infra
{
    public class SlotContext
    {
        public readonly bool IsFaceliftActive;

        public readonly bool IsGameApiStubEnabled;

        public readonly bool HasExternalBonus;

        public SlotContext(bool isFaceliftActive, bool isGameApiStubEnabled, bool hasExternalBonus)
        {
            IsFaceliftActive = isFaceliftActive;
            IsGameApiStubEnabled = isGameApiStubEnabled;
            HasExternalBonus = hasExternalBonus;
        }
    }
}
