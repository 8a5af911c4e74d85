/*
 * Start-game config entry: ids, a feature type, and untyped values and sub-configs.
 */
namespace BRITEVEX.GameNRE.Model
{
    public class NreStartGameConfig
    {
        public int id;
        public int featureId;
        public string featureType;
        public object values;
        public object subConfigs;
    }
}
