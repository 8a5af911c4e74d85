using System;
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Networking.Model
{
    public static partial class ModelExtensions
    {
        public static T GetFeatureStateValue<T>(this NreFeatureState featureState, string name, Func<object, T> convert)
        {
            if (featureState.Values == null)
                return default(T);

            foreach (var item in featureState.Values)
            {
                if (item != null && item.name == name)
                    return convert(item.value);
            }

            return default(T);
        }
    }
}
