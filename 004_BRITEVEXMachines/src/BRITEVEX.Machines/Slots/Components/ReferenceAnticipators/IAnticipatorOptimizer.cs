using System.Collections.Generic;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.ReferenceAnticipators
{
    // Thins out the anticipator scenes ReferenceAnticipatorsActivatorComponent loads (e.g. shares their decoders).
    public interface IAnticipatorOptimizer
    {
        void OptimizeAnticipatorBackgrounds(IEnumerable<SceneObject> objects);

        void OptimizeAnticipatorBorders(IEnumerable<SceneObject> objects);
    }
}
