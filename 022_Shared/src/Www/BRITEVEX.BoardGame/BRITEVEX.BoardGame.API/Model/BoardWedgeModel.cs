/*
 * An immutable pair of a wedge id and its integer value, held in BoardState.Wedges.
 */
namespace BRITEVEX.BoardGame.API.Model {

    public class BoardWedgeModel {
        public readonly int Id;
        public readonly int Value;

        public BoardWedgeModel(int id, int value) {
            Id = id;
            Value = value;
        }
    }
}
