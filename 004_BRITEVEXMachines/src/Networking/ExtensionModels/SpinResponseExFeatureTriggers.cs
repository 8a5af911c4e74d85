/*
 * Extension that searches the spin response's feature triggers in order and returns the first
 * value of type T found among triggers the predicate accepts.
 */
using System;
using BRITEVEX.GameNRE.Model;
using Newtonsoft.Json.Linq;

namespace BRITEVEX.Machines.Networking.Model
{
    public static class SpinResponseExFeatureTriggers
    {
        public static bool TryGetFirstFeatureTriggerValue<T>(this SpinResponseEx response, Func<NreFeaturesTrigger, bool> predicate, out T value)
        {
            // Out value stays at its default whenever the method returns false.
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
                    // A value that is already a T is returned directly; JSON tokens are converted
                    // with ToObject instead.
                    if (triggerValue is T typed)
                    {
                        value = typed;
                        return true;
                    }

                    var json = triggerValue as JToken;
                    // JSON null tokens are skipped, and a failed conversion is swallowed so the
                    // search moves on. Example: for T int with values "abc" then 5, converting
                    // "abc" throws and 5 is returned.
                    if (json != null && json.Type != JTokenType.Null)
                    {
                        try
                        {
                            value = json.ToObject<T>();
                            return true;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            return false;
        }
    }
}
