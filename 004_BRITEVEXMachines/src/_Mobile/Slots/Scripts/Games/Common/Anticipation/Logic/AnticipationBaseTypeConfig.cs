/*
 * Plain settings for one anticipation type: which icon ids count, possible counts per reel, target
 * game field, thresholds, anticipator id and priority, and timing values that the convertor copies
 * into states.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic
{
    public class AnticipationBaseTypeConfig
    {
        public List<int> TargetIconIds;
        public List<int> PossibleIconsAmountPerReels;
        public int GameFieldId;
        public int IconsNumForWin;
        public int IconsMinNumForAnticipation;
        public int AnticipatorId;
        public int Priority;
        public int SpinSpeed;
        public int AdditionalTimeInContinuous;
        public int AnticipationAccelerateTime;

        public AnticipationBaseTypeConfig()
        {
        }
    }
}
