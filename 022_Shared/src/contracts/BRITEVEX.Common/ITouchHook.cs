/*
 * Describes a touch hook over scene nodes that grows by adding nodes with a chosen exclusivity,
 * can ignore nodes, and is removed, cancelled with a Canceled event, or disposed.
 */
using System;
using Evtero.Scene.V3;
using SYDENOR.Common;

namespace BRITEVEX.Contracts.Common
{
    public interface ITouchHook 
    {
        event Action Canceled; 

        void Add(params AbstractNode[] extraObjects);

        void AddCumulative(params AbstractNode[] extraObjects);

        /// <summary>
        /// Node-only arguments bind to the params-only overload; to set exclusivity, pass it first,
        /// before the nodes.
        /// </summary>
        void AddCumulative(
            ExclusivityState exclusive = ExclusivityState.Exclusive,
            params AbstractNode[] extraObjects);

        void Add(
            ExclusivityState exclusive = ExclusivityState.Exclusive,
            params AbstractNode[] extraObjects);

        void Remove();

        void Cancel();

        /// <summary>
        /// ITouchHook does not extend IDisposable, so a using statement on a variable of this type
        /// will not compile.
        /// </summary>
        void Dispose();

        void AddIgnoredObjects(params AbstractNode[] ignoredObjects);
    }
}
