/*
 * Builds a named touch hook; the subject container defaults to null and ignored nodes follow it as
 * params.
 */
using Evtero.Scene.V3;

namespace BRITEVEX.Contracts.Common
{
    public interface ITouchHookBuilder
    {
        ITouchHook Build(string name, ContainerNode subject = null, params AbstractNode[] ignoredObjects);
    }
}
