/*
 * Panel settings for this game: point flies travel along, the required state id is 0, and the base
 * receives 16 and 1.
 */
using ReelsEngine.ReelViewOld;

namespace BRITEVEX.Machines.Slots.Components.ProgressPanel.Obsolete
{
    class DespicableWolfProgressPanelConstants : ProgressPanelConstants
    {
        public override bool PointFlyAlong
        {
            get { return true; }
        }

        public override int RequiredStateId
        {
            get { return 0; }
        }

        public DespicableWolfProgressPanelConstants() : base(16, 1)
        {
        }
    }
}
