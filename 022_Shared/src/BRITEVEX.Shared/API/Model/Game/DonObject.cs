/*
 * State object carried by DonStartResponse and StartGameResponse in their don_object field.
 */
namespace BRITEVEX.Shared.API.Model.Game
{
    public class DonObject
    {
        public int[] cards_array;
        public double don_balance;
        public int[] don_game_multiplayers;
        public int don_game_type;
    }
}
