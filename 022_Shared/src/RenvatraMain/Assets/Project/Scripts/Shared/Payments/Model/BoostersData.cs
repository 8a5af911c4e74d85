/*
 * Adds Format, which serializes BoostersData to a JSON string with default Newtonsoft settings.
 */
using Newtonsoft.Json;

namespace BRITEVEX.Shared.Payments.Model
{
    public static class BoostersDataExt
    {
        public static string Format(this BoostersData bd)
        {
            return JsonConvert.SerializeObject(bd);
        }
    }
}
