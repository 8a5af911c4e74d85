/*
 * Contract for optimising anticipator background and border scene objects, each passed as its own
 * sequence.
 */
using System.Collections.Generic;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.ReferenceAnticipators
{
    public interface IAnticipatorOptimizer
    {
        void OptimizeAnticipatorBackgrounds(IEnumerable<SceneObject> objects);

        void OptimizeAnticipatorBorders(IEnumerable<SceneObject> objects);
    }
}
