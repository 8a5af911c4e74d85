/*
 * How the root controller ended: Finish, which is the default, or Restart.
 */
namespace BRITEVEX.Arena.Init
{
    public enum RootControllerResult
    {
        Finish,

        Restart
    }
}
