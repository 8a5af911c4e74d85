/*
 * Start-game payload adding a contest instance id and a command string to the shared fields.
 */
namespace BRITEVEX.Shared.API.Model.GameNRE
{
    public class NreStartGameRequestObject : NreRequestObject
    {
        public long contestInstanceID;
        public string cmd;
    }
}
