/*
 * Declares a parameterless delegate type that produces an IMgpService.
 */
namespace BRITEVEX.Mgp.Api.Service
{
    public class MgpServiceFactory
    {
        public delegate IMgpService Factory();
    }
}
