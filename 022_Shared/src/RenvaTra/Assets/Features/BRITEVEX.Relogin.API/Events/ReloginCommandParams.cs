/*
 * Payload for a relogin command, naming its source as a string.
 */
namespace BRITEVEX.Relogin.API.Events
{
    public class ReloginCommandParams
    {
        public string Source;
    }
}
