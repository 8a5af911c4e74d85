/*
 * Outcome of the first-pass flow: continue normally or force a relogin.
 */
namespace BRITEVEX.Arena.Init
{
    public enum FirstpassFlowResult
    {
        Normal,

        ForceRelogin,
    }
}
