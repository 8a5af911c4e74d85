/*
 * Describes one game feature: ids, a double value, a type and group names.
 */
namespace BRITEVEX.GameNRE.Model {
	using global::Newtonsoft.Json;

	public class NreGameFeature
    {
        public int id;
        public double value;
        public int levelId;
        public string type;
        public string[] groups;
    }
}
