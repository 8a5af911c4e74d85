/*
 * Identifies a game feature by id; Empty is one shared instance whose id is the empty string.
 */
namespace BRITEVEX.FeaturesManagement.API.Model
{
    public class GameFeatureModel
    {
        public static readonly GameFeatureModel Empty = new GameFeatureModel(string.Empty);

        public readonly string Id;

        public GameFeatureModel(string id)
        {
            Id = id;
        }
    }
}
