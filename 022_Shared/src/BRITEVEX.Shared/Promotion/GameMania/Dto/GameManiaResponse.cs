/*
 * Game-mania message payload: opened and closed lists plus a reset flag.
 */
namespace BRITEVEX.Shared.Promotion.GameMania.Dto
{
    public class GameManiaAsyncResponse
    {
        public bool resetState;
        public GameManiaModel[] opened;
        public GameManiaModel[] closed;
    }
}
