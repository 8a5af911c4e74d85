/*
 * Base of each request type shown here, holding the game sub type id and the protocol version.
 */
namespace BRITEVEX.GameNRE.Model.Game
{
    public class NreRequestObject
    {
        public int gameSubTypeId;
        public string protocolVersion;
    }
}
