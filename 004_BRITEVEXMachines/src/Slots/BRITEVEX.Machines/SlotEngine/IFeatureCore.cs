/*
 * Feature initialisation from a string-keyed object dictionary.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.SlotEngine
{
    public interface IFeatureCore
    {
        void InitData(Dictionary<string, object> data);
    }
}
