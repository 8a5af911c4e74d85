/*
 * Checkpoint info that pairs an integer coordinate with an id.
 */
namespace BRITEVEX.GameNRE.Model {
	public class NreCheckpointInfo
    {
        public int coordinate;
        public int id;
    }
}
