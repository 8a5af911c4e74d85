using System;
using BRITEVEX.GameNRE.Model;
using Newtonsoft.Json.Linq;

namespace BRITEVEX.Machines.Networking.Model
{
    // The value a feature trigger of the response carries (LucyOnReelsPromotionIconInjectComponent: the RANDOM_REEL_STRIPS
    // trigger's reel strips): of the triggers the predicate accepts, the first value that is a T or reads as one (a value
    // left as JSON is read into a T).
    public static class SpinResponseExFeatureTriggers
    {
        public static bool TryGetFirstFeatureTriggerValue<T>(this SpinResponseEx response, Func<NreFeaturesTrigger, bool> predicate, out T value)
        {
            value = default(T);
            if (response == null || response.FeaturesTrigger == null)
            {
                return false;
            }

            foreach (var trigger in response.FeaturesTrigger)
            {
                if (trigger == null || trigger.Values == null || !predicate(trigger))
                {
                    continue;
                }

                foreach (var triggerValue in trigger.Values)
                {
                    if (triggerValue is T typed)
                    {
                        value = typed;
                        return true;
                    }

                    var json = triggerValue as JToken;
                    if (json != null && json.Type != JTokenType.Null)
                    {
                        try
                        {
                            value = json.ToObject<T>();
                            return true;
                        }
                        catch (Exception)
                        {
                            // not a T: the next value may be
                        }
                    }
                }
            }
            return false;
        }
    }
}
