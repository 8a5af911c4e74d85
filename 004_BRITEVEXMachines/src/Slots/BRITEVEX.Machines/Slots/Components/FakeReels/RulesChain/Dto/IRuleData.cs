/*
 * String-keyed object bag with get, set, a membership test and clear.
 */
namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto
{
    public interface IRuleData
    {
        object GetDataValue(string key);

        void SetDataValue(string key, object value);

        bool Contains(string key);

        void Clear();
    }
}
