namespace BRITEVEX.GameNRE.Model.Converters
{
    // The GameNRE models' name for the same converter.
    public class DictionaryConverter : BRITEVEX.Shared.API.Model.GameNRE.Converters.DictionaryConverter
    {
    }
}
