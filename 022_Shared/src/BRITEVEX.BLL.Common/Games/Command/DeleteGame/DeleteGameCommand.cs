/*
 * Immutable parameter pair for deleting a game: the game model and a root tag string, both set
 * once in the constructor.
 */
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Games.API.Command.DeleteGame
{
    public class DeleteGameCommandParams
    {
        public readonly GameModel GameModel;
        public readonly string RootTag;

        public DeleteGameCommandParams(GameModel gameModel, string rootTag)
        {
            GameModel = gameModel;
            RootTag = rootTag;
        }
    }
}
