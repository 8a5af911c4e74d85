/*
 * A name paired with an untyped value, so any object may be stored there.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BRITEVEX.GameNRE.Model.Converters;

namespace BRITEVEX.GameNRE.Model
{
    public class NreNameValueItem
    {
        public string name;
        public object value;
    }
}
