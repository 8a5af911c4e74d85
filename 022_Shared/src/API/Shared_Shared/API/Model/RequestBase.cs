/*
 * Abstract root for API requests; the protected constructor means only subclasses can be created.
 */
namespace BRITEVEX.Shared.API.Model
{
    public abstract class RequestBase
    {
        protected RequestBase() { }
    }
}
