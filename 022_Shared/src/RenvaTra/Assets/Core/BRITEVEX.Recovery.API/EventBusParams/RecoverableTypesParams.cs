/*
 * Carries an array of recoverable type names as an event bus payload.
 */
namespace BRITEVEX.Recovery.Api.EventBusParams
{
    public class RecoverableTypesParams
    {
        public string[] RecoverableTypes;
    }
}
