/*
 * Reports whether a feature pay table is available and supplies the path of the pay table.
 */
namespace BRITEVEX.Machines.Slots.Components.PayTable.PayTableAssistant
{
    public interface IPayTableAssistant
    {
        bool IsFeaturePayTableAvailable();
        string GetPayTablePath();
    }
}
