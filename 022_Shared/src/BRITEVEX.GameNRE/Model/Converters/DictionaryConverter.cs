/*
 * Exposes the shared GameNRE DictionaryConverter under this namespace without adding behaviour.
 */
namespace BRITEVEX.GameNRE.Model.Converters
{
    public class DictionaryConverter : BRITEVEX.Shared.API.Model.GameNRE.Converters.DictionaryConverter
    {
    }
}
