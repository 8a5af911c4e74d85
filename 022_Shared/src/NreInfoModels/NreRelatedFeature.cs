/*
 * Refers to another feature by its type string and integer id.
 */
namespace BRITEVEX.GameNRE.Model {
    public class NreRelatedFeature
    {
        public string featureType;
        public int featureId;
    }
}
