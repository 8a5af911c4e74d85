/*
 * Builds a SlotContext. Callers that omit the argument get hasExternalBonus set to false.
 */
namespace BRITEVEX.Machines.Slots.Components.Infra
{
    public interface ISlotContextInitializer
    {
        SlotContext Create(bool hasExternalBonus = false);
    }
}
