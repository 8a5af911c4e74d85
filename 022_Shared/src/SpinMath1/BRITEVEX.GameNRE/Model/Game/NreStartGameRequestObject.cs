/*
 * Start-game request that adds only an origin id to the base fields.
 */
namespace BRITEVEX.GameNRE.Model.Game
{
    public class NreStartGameRequestObject : NreRequestObject
    {
        public string originId;
    }
}
