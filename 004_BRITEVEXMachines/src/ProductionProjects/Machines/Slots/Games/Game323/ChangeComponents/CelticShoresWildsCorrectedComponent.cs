/*
 * Runs when the Stop state is entered and copies wild icons from the server response into the
 * stopped entities at rows -1 and -2 of each column. When row 0 of a column in ViewReels is a wild
 * and row 1 is not, both rows -1 and -2 get that wild. Otherwise, if the entity already stopped at
 * row -1 shows a wild, row -2 gets the same one. For example, a column [w, 4, …] with w in
 * WildIcons paints w into rows -1 and -2, while [w, w, …] falls through to the row -1 check. Every
 * column list needs at least two entries.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Entities;
using ReelsEngine.Components;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Events;
using BRITEVEX.Machines.Slots.Interfaces;

namespace BRITEVEX.Machines.Slots.Games.Game323
{
    internal class CelticShoresWildsCorrectedComponent : SlotComponentBase
    {
        protected override void OnStart()
        {
            GameEnvironment.GameStateMachine.Stop.Entered += StopOnEntered;
        }

        protected override void OnStop()
        {
            GameEnvironment.GameStateMachine.Stop.Entered -= StopOnEntered;
        }

        private void StopOnEntered()
        {
            List<List<int>> reels = GameEnvironment.GameStateMachine.Stop.CurrentResponse.ViewReels;
            for (int i = 0; i < reels.Count; i++)
            {
                int bottomValue = reels[i][0];
                if (Params.WildIcons.Contains(bottomValue) && !Params.WildIcons.Contains(reels[i][1]))
                {
                    Entity entity = GameEnvironment.ReelEngine.GetStopedEntity(i, -1);
                    entity.AddComponent(ComponentNames.DrawableIndex, bottomValue);
                    entity = GameEnvironment.ReelEngine.GetStopedEntity(i, -2);
                    entity.AddComponent(ComponentNames.DrawableIndex, bottomValue);
                }
                else
                {
                    int upWildValue = GameEnvironment.ReelEngine.GetStopedIconIndex(i, -1);
                    if(Params.WildIcons.Contains(upWildValue))
                    {
                        Entity entity = GameEnvironment.ReelEngine.GetStopedEntity(i, -2);
                        entity.AddComponent(ComponentNames.DrawableIndex, upWildValue);
                    }
                }
            }
        }
    }
}
